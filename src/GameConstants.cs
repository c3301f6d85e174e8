/*
 * Holds shared strings and numbers used by other scripts: object tags, an Animator parameter name,
 * scene names and placement values.
 */
using UnityEngine;

public static class GameConstants
{
    /// <summary>
    /// Tag strings must match the tags defined in the Unity project exactly, including spelling, or
    /// tag comparisons and lookups fail.
    /// </summary>
    public static string TAG_ROCKET = "rocket";
    public static string TAG_WALL = "wall";
    public static string TAG_FLOOR = "floor";
    public static string TAG_CEALING = "cealing";
    public static string TAG_PLATFORM = "platform";
    public static string TAG_PLATFORM_FINISH = "platform_finish";
    public static string TAG_ASTEROID = "asteroid";
    public static string TAG_SKALA = "skala";
    public static string TAG_FUEL_TEXT = "fuel_text";
    public static string ANIM_IS_DEAD = "isDead";

    /// <summary>
    /// These names are passed to SceneManager.LoadScene, so each must match a scene added to the
    /// build.
    /// </summary>
    public static string SCENE_GAME_PLAY = "SmoothLanding";
    public static string SCENE_MAIN_MENU = "MainMenu";
    public static string SCENE_LEVEL = "LevelScene";
    public static string SCENE_TRANSITION = "TransitionScene";
    public static string SCENE_GAME_OVER = "GameOverScene";
    public static string SCENE_HOW_TO = "HowTo";

    public static float PLATFORM_Y = -8.09f;
    public static float VOLCANO_Y = -7.5f;
    public static int COUNT_BGS = 7;
    public static float SKALA_Y = 7.7f;
}
