// Stand-in for the two analytics plug-ins: each event is printed instead of sent.
using UnityEngine;

public static class GoogleAnalyticsHelper
{
	// The tracking settings matter only to the real service.
	public static void Settings (string trackingId, string url, string name, string appName) {}

	public static void logEvent (string category, string action, int value)
	{
		Debug.Log("Analytics: " + category + "/" + action + " " + value);
	}
}

public static class GoogleAnalyticsHelper2
{
	public static void Settings (string trackingId, string url, string name, string appName) {}

	public static void logEvent (string category, string action, int value)
	{
		Debug.Log("Analytics2: " + category + "/" + action + " " + value);
	}
}
