// Stand-in for the Google Analytics v4 plug-in, which can't be had here: it prints each event
// instead of sending it.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public static GoogleAnalyticsV4 instance;

	void Awake()
	{
		instance = this;
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Console.WriteLine("Analytics: " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
	}
}
