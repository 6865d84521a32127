/*
 * Thin wrapper over Unity PlayerPrefs in which each setter writes its value and calls
 * PlayerPrefs.Save immediately, while getters return the PlayerPrefs default for a missing key.
 * Bools are stored as ints 0 or 1. DateTime and TimeSpan values are split into one int entry per
 * component, each keyed by the base key plus a suffix.
 */
using System;
using UnityEngine;

public static class GamePrefs
{
    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static bool GetBool(string key)
    {
        // Any nonzero stored int reads as true, and a missing key reads as false.
        return Convert.ToBoolean(PlayerPrefs.GetInt(key));
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, Convert.ToInt32(value));
        PlayerPrefs.Save();
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes six keys, e.g. base "start" gives "start_y", "start_mth", "start_d", "start_h",
    /// "start_m" and "start_s"; milliseconds and DateTimeKind are not kept.
    /// </summary>
    public static void SaveTimeToPrefs(string key, DateTime time)
    {
        PlayerPrefs.SetInt(key + "_y", time.Year);
        PlayerPrefs.SetInt(key + "_mth", time.Month);
        PlayerPrefs.SetInt(key + "_d", time.Day);
        PlayerPrefs.SetInt(key + "_h", time.Hour);
        PlayerPrefs.SetInt(key + "_m", time.Minute);
        PlayerPrefs.SetInt(key + "_s", time.Second);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// If no date was saved, year, month and day read as 0 and the DateTime constructor throws,
    /// since each must be at least 1.
    /// </summary>
    public static DateTime GetDateTimeFromPrefs(string key)
    {
        int y = PlayerPrefs.GetInt(key + "_y");
        int mth = PlayerPrefs.GetInt(key + "_mth");
        int d = PlayerPrefs.GetInt(key + "_d");
        int h = PlayerPrefs.GetInt(key + "_h");
        int m = PlayerPrefs.GetInt(key + "_m");
        int s = PlayerPrefs.GetInt(key + "_s");

        return new DateTime(y, mth, d, h, m, s);
    }

    /// <summary>
    /// Only reads: it builds a TimeSpan from the "_m", "_s" and "_ms" entries exactly like
    /// GetTimeSpanFromPrefs and writes nothing.
    /// </summary>
    public static TimeSpan SaveTimeSpanToPrefs(string key)
    {
        int minute = PlayerPrefs.GetInt(key + "_m");
        int seconds = PlayerPrefs.GetInt(key + "_s");
        int miliseconds = PlayerPrefs.GetInt(key + "_ms");

        return new TimeSpan(0, 0, minute, seconds, miliseconds);
    }

    /// <summary>
    /// Days and hours are always zero, e.g. stored 1, 5 and 250 give 00:01:05.250; the "_m" and
    /// "_s" suffixes match SaveTimeToPrefs, so one base key should not hold both kinds of value.
    /// </summary>
    public static TimeSpan GetTimeSpanFromPrefs(string key)
    {
        int minute = PlayerPrefs.GetInt(key + "_m");
        int seconds = PlayerPrefs.GetInt(key + "_s");
        int miliseconds = PlayerPrefs.GetInt(key + "_ms");

        return new TimeSpan(0, 0, minute, seconds, miliseconds);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
