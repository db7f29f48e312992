/*
 * Static helpers over PlayerPrefs and Application: they read saved keys with a default and tell
 * whether the game is running on a mobile platform.
 */
using UnityEngine;

public static class GlobalConfig
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    // The tutorial is on unless "Tutorial" was saved as something other than 1.
    public static bool Tutorial()
    {
        return PlayerPrefs.GetInt("Tutorial", 1) == 1;
    }

    public static bool IsPc()
    {
        // Every platform that is not mobile, desktop or console, counts as PC here.
        return !Application.isMobilePlatform;
    }
}
