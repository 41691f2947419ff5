// Stands in for the EncryptedPlayerPrefs script (a checked wrapper over PlayerPrefs): each value is stored as a string
// "value:check", the check being a SHA-256 over the key name, the value and the current `keys`. A missing value, or one
// whose check does not match, reads as the given default.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    static string Check(string key, string value)
    {
        string all = key + "\n" + value + "\n" + (keys == null ? "" : string.Join("\n", keys));
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(all)));
    }

    static void Set(string key, string value) { PlayerPrefs.SetString(key, value + ":" + Check(key, value)); }

    static string Get(string key)
    {
        string stored = PlayerPrefs.GetString(key, null);
        if (stored == null) return null;
        int i = stored.LastIndexOf(':');
        if (i < 0) return null;
        string value = stored.Substring(0, i);
        return stored.Substring(i + 1) == Check(key, value) ? value : null;
    }

    public static int GetInt(string key) { return GetInt(key, 0); }
    public static int GetInt(string key, int defaultValue)
    {
        int v;
        return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
    }
    public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

    public static float GetFloat(string key, float defaultValue)
    {
        float v;
        return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
    }
    public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

    public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
    public static void SetString(string key, string value) { Set(key, value ?? ""); }
}
