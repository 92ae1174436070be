// Stand-in for the PlayerPrefsX helper (arrays in PlayerPrefs): kept through PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key);
        return s.Length == 0 ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
    }
    public static bool SetIntArray(string key, int[] values)
    {
        // Stored as comma-separated text here, whereas PlayerPrefsX stores an int array as
        // base64-encoded bytes.
        PlayerPrefs.SetString(key, string.Join(",", values));
        return true;
    }
}
