// Stand-in for Google Analytics V3 for Unity (GoogleAnalyticsV3 component): sends nothing, logs each hit it would send.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	int queued;

	public void StartSession() { Hit("session start"); }

	public void StopSession() { Hit("session stop"); }

	public void LogScreen(string title) { Hit("screen '" + title + "'"); }

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Hit("event '" + eventCategory + "' / '" + eventAction + "' / '" + eventLabel + "' = " + value);
	}

	public void DispatchHits()
	{
		Debug.Log("GoogleAnalyticsV3: would dispatch " + queued + " hit(s)");
		queued = 0;
	}

	void Hit(string what)
	{
		queued++;
		Debug.Log("GoogleAnalyticsV3: would send " + what);
	}
}
