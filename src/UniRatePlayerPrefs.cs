/*
 * Saves DateTime values in PlayerPrefs as tick-count strings and reads them back.
 */
using System;
using UnityEngine;

public class UniRatePlayerPrefs
{
    public static void SetDate(string key, DateTime value)
    {
        long toset = value.Ticks;
        // The value is stored as a decimal string of ticks; DateTime.Ticks does not include Kind,
        // so the Kind is lost.
        PlayerPrefs.SetString(key, toset.ToString());
    }

    public static DateTime GetDate(string key)
    {
        string toparse = PlayerPrefs.GetString(key);
        long ticks = 0;
        if (long.TryParse(toparse, out ticks))
        {
            return new DateTime(ticks);
        }
        // A missing or non-numeric value returns MaxValue instead of throwing.
        return DateTime.MaxValue;
    }
}
