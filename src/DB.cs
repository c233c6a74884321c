using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's saved key-value store, kept in PlayerPrefs. A string array is saved as one string
/// with its entries joined by '|', so an entry must not hold that character.
/// </summary>
public class DB
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static long GetLong(string key)
    {
        long value;
        return long.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0L;
    }

    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string[] GetStringArray(string key)
    {
        string text = PlayerPrefs.GetString(key);
        return string.IsNullOrEmpty(text) ? new string[0] : text.Split('|');
    }

    public static void SetStringArray(string key, string[] value)
    {
        PlayerPrefs.SetString(key, string.Join("|", value));
    }
}
