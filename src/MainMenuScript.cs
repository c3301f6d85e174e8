/*
 * Handles the main menu buttons: scene changes, quitting, and toggling the saved sound setting
 * along with its button label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    public Button soundButton;
    // Use this for initialization
    void Start()
    {
        // Each time the menu opens, the current level is reset to 1, so the level chooser starts
        // there.
        GamePreferences.SetCurrentLevel(1);
    }

    public void GoToHowTo()
    {
        SceneManager.LoadScene(GameConstants.SCENE_HOW_TO);
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene(GameConstants.SCENE_MAIN_MENU);
    }

    public void GoToPlayGame()
    {

        // Once more than one level is unlocked, the player goes through the level chooser.
        // Otherwise, unless the current level exceeds the maximum, play starts directly.
        if (GamePreferences.GetMaxLevel() > 1 || GamePreferences.GetCurrentLevel() > GamePreferences.GetMaxLevel())
        {
            SceneManager.LoadScene(GameConstants.SCENE_LEVEL);
        }
        else
        {
            SceneManager.LoadScene(GameConstants.SCENE_GAME_PLAY);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void SetSound()
    {
        if (GamePreferences.GetIsSoundOn())
        {
            GamePreferences.SetIsSoundOn(false);
            soundButton.GetComponentInChildren<Text>().text = " Sound";
        }
        else
        {

            GamePreferences.SetIsSoundOn(true);
            soundButton.GetComponentInChildren<Text>().text = "V Sound";
        }
    }
}
