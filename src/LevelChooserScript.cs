/*
 * Lets the player step through levels from 1 up to the highest unlocked one, starting from the
 * saved current level. Go saves the choice and loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelChooserScript : MonoBehaviour
{
    public Text levelText;
    private int choosedLevel;
    // Use this for initialization
    void Awake()
    {
        choosedLevel = GamePreferences.GetCurrentLevel();
        SetLevelText();
    }

    void SetLevelText()
    {
        levelText.text = string.Format("Level: {0}", choosedLevel);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Go()
    {
        GamePreferences.SetCurrentLevel(choosedLevel);
        SceneManager.LoadScene(GameConstants.SCENE_GAME_PLAY);
    }

    public void NextLevel()
    {
        // Example: with a maximum of 3 and level 3 shown, NextLevel does nothing; PrevLevel
        // likewise stops at 1.
        if (choosedLevel < GamePreferences.GetMaxLevel())
        {
            choosedLevel = choosedLevel + 1;
            SetLevelText();
        }
    }

    public void PrevLevel()
    {
        if (choosedLevel > 1)
        {
            choosedLevel = choosedLevel - 1;
            SetLevelText();
        }
    }
}
