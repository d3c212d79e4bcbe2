// Stand-in for the analytics plug-in (its service cannot be had here): the first one to wake is
// the instance and lasts across scene loads; LogScreen prints the screen's name.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;

	void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		gameObject.persistent = true;
	}

	public void LogScreen(string title)
	{
		Engine.Report("analytics: " + title);
	}
}
