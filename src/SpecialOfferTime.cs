using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Writes a remaining time as hours:minutes:seconds, e.g. 3725 seconds as 01:02:05; below zero
/// shows 00:00:00.
/// </summary>
public static class SpecialOfferTime
{
    public static void SetTime(Text text, float seconds)
    {
        int total = seconds > 0 ? (int)seconds : 0;
        text.text = string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
    }

    public static void SetTime(List<Text> texts, float seconds)
    {
        for (int i = 0; i < texts.Count; i++)
            SetTime(texts[i], seconds);
    }
}
