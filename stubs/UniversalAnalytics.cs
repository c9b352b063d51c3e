// Stand-in for the Universal Analytics plug-in: the service cannot be reached, so each hit is
// only logged.
using UnityEngine;

public static class UniversalAnalytics
{
    public static void LogScreenView(string screenName) { Debug.Log("Analytics screen view: " + screenName); }

    public static void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics event: " + category + " / " + action + " / " + label + " / " + value);
    }
}
