/*
 * Wraps PlayerPrefs to store the highest unlocked level, the current level and the sound setting.
 */
using UnityEngine;

public static class GamePreferences
{
    public static string MaxLevel = "MaxLevel";
    public static string CurrentLevel = "CurrentLevel";
    public static string IsSoundOn = "IsSoundOn";

    public static int GetMaxLevel()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so 0 means unset, and the level getters
        // store and return 1 instead.
        if (PlayerPrefs.GetInt(MaxLevel) == 0)
        {
            SetMaxLevel(1);
        }

        return PlayerPrefs.GetInt(MaxLevel);
    }

    public static void SetMaxLevel(int level)
    {
        PlayerPrefs.SetInt(MaxLevel, level);
    }

    public static int GetCurrentLevel()
    {
        if (PlayerPrefs.GetInt(CurrentLevel) == 0)
        {
            SetCurrentLevel(1);
        }

        return PlayerPrefs.GetInt(CurrentLevel);
    }

    public static void SetCurrentLevel(int level)
    {
        PlayerPrefs.SetInt(CurrentLevel, level);
    }

    public static bool GetIsSoundOn()
    {
        if (PlayerPrefs.GetInt(IsSoundOn) == 0)
        {
            SetIsSoundOn(true);
        }

        // Sound is stored as 2 for on and 1 for off, so that 0 can mean unset; a fresh install
        // therefore writes 2 and reports sound on.
        if (PlayerPrefs.GetInt(IsSoundOn) == 2)
        {
            return true;
        }
        return false;
    }

    public static void SetIsSoundOn(bool isSoundOn)
    {
        if (isSoundOn)
        {
            PlayerPrefs.SetInt(IsSoundOn, 2);
        }
        else
        {
            PlayerPrefs.SetInt(IsSoundOn, 1);
        }
    }
}
