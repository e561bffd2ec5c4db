// Stand-in for the PlayerPrefsX array-prefs library: not the library. Only the int-array calls that
// src/ makes, kept in PlayerPrefs as a comma-separated string.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }

    /// <summary>A missing key gives defSize entries of defVal.</summary>
    public static int[] GetIntArray(string key, int defVal, int defSize)
    {
        if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defVal, defSize).ToArray();
        string saved = PlayerPrefs.GetString(key);
        return saved.Length == 0 ? new int[0] : saved.Split(',').Select(int.Parse).ToArray();
    }
}
