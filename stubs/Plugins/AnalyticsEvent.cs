// Stand-in for the analytics service (not rebuilt): each event is written to the console.
using UnityEngine;

public class AnalyticsEvent : MonoBehaviour
{
    public string analyticsKeyWord = "";

    public static void LogEvent(string eventName)
    {
        Debug.Log("Analytics: " + eventName);
    }

    public static void LogEvent(string eventName, string label, string category, int value)
    {
        Debug.Log("Analytics: " + eventName + " | " + label + " | " + category + " | " + value);
    }

    public static void LogItemClickEvent(string item)
    {
        Debug.Log("Analytics: item click " + item);
    }

    public static void LogItemSuccessEvent(string item)
    {
        Debug.Log("Analytics: item success " + item);
    }

    public static void LogUnlockItemClickEvent(string item, string way)
    {
        Debug.Log("Analytics: unlock click " + item + " " + way);
    }

    public static void LogUnlockItemSuccessEvent(string item, string way)
    {
        Debug.Log("Analytics: unlock success " + item + " " + way);
    }
}
