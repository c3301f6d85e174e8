/*
 * Holds the button handlers for the win screen: replay the level, advance to the next level,
 * toggle sound, or leave the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinScript : MonoBehaviour
{
    public void TryAgain()
    {
        SceneManager.LoadScene(GameConstants.SCENE_GAME_PLAY);
    }

    public void NextLevel()
    {
        // The stored maximum only rises, so replaying an earlier level never lowers the highest
        // level reached.
        int nextLevel = GamePreferences.GetCurrentLevel() + 1;
        if (GamePreferences.GetMaxLevel() < nextLevel)
            GamePreferences.SetMaxLevel(nextLevel);

        GamePreferences.SetCurrentLevel(nextLevel);
        SceneManager.LoadScene(GameConstants.SCENE_GAME_PLAY);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void QuitToMainMenu()
    {
        SceneManager.LoadScene(GameConstants.SCENE_MAIN_MENU);
    }

    public void SoundOn()
    {
        GamePreferences.SetIsSoundOn(true);
    }

    public void SoundOff()
    {
        GamePreferences.SetIsSoundOn(false);
    }
}
