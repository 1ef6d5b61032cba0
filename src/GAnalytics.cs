/*
 * Starts a Google Analytics session through a GoogleAnalyticsV3 component on the same GameObject,
 * logs a launch event and login screen for the "login" hit, and stops the session when the
 * application quits.
 */
using UnityEngine;

public class GAnalytics : MonoBehaviour
{
	private GoogleAnalyticsV3 _ga;
	private GameObject gav3;
	private static GAnalytics _instance;

	public static GAnalytics Instance
	{
		get
		{
			if(!_instance)
			{
				_instance = FindObjectOfType(typeof(GAnalytics)) as GAnalytics;
				if(!_instance)
				{
					GameObject go = GameObject.Find("GAv3");
					_instance = go.AddComponent<GAnalytics>();
				}
			}
			return _instance;
		}
	}

	public void StartAnalytics(string str)
	{
		Debug.LogError("구글 분석기 시작..");
		// OnApplicationQuit stops the session through the _ga assigned here.
		_ga = this.GetComponent<GoogleAnalyticsV3>();
		_ga.StartSession();
		EventHit(str);
	}

	// INSTRUMENTATION
	private void EventHit(string str)
	{
	
		// Any other string logs nothing and only flushes the queued hits.
		if(str == "login")
		{
			_ga.LogEvent("Google Analytics","Auto Instrumentation","Game Launch",0);
			_ga.LogScreen("Login Screen");
		}

		_ga.DispatchHits();
	}
	
	private void OnApplicationQuit()
	{
		Debug.LogError("구글 분석기 종료..");
		_ga.StopSession();
	}

}
