/*
 * Keeps three on/off settings as PlayerPrefs ints, 1 for on and 0 for off. Each getter defaults to
 * 1, so a setting that was never written reads as on.
 */
using UnityEngine;

/// <summary>
/// The player's music, sound and push settings, kept in PlayerPrefs; all on until turned off.
/// </summary>
public static class PlayerPrefsManager
{
    private const string MUSIC_KEY = "SETTING_MUSIC_KEY";
    private const string SFX_KEY = "SETTING_SFX_KEY";
    private const string SERVER_PUSH_KEY = "SETTING_SERVER_PUSH_KEY";

    public static bool IsOnMusic()
    {
        // Only a stored 1 counts as on, so any other stored int reads as off.
        return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
    }

    public static void SetMusicOn(bool on)
    {
        PlayerPrefs.SetInt(MUSIC_KEY, on ? 1 : 0);
    }

    public static bool IsOnSFX()
    {
        return PlayerPrefs.GetInt(SFX_KEY, 1) == 1;
    }

    public static void SetSFXOn(bool on)
    {
        PlayerPrefs.SetInt(SFX_KEY, on ? 1 : 0);
    }

    public static bool IsOnServerPush()
    {
        return PlayerPrefs.GetInt(SERVER_PUSH_KEY, 1) == 1;
    }

    public static void SetServerPush(bool on)
    {
        PlayerPrefs.SetInt(SERVER_PUSH_KEY, on ? 1 : 0);
    }
}
