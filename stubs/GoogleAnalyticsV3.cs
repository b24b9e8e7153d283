// Stand-in for GoogleAnalyticsV3 (analytics SDK component): one instance for the whole game, logs what it is asked to send.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public static GoogleAnalyticsV3 instance;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy() { if (instance == this) instance = null; }

	public void LogScreen(string title) { Debug.Log("GoogleAnalytics screen: " + title); }

	public void LogEvent(string category, string action, string label, long value) {
		Debug.Log("GoogleAnalytics event: " + category + "/" + action + "/" + label + "/" + value);
	}
}
