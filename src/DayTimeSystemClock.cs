using System;

using UnityEngine;

/// <summary>
/// The scene's clock that starts the day time system at the local time of day.
/// </summary>
public class DayTimeSystemClock : wSingleton<DayTimeSystemClock>
{
    /// <summary>
    /// The clock in the scene, or null when there is none.
    /// </summary>
    public static DayTimeSystemClock GetSington() { return Instance; }

    /// <summary>
    /// Sets the system to the local time and lights the scene for it.
    /// </summary>
    public void Init(LanvozaDayTimeSystem system)
    {
        system.SetTime(GetNowLocalTime());
    }

    /// <summary>
    /// Hours of the local time of day: 13:30 gives 13.5.
    /// </summary>
    public static float GetNowLocalTime()
    {
        return (float)DateTime.Now.TimeOfDay.TotalHours;
    }
}
