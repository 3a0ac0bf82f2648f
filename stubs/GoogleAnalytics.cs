// Stand-in for the Google Analytics plug-in: events are logged instead of sent.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	private void Awake() { instance = this; }
	public void LogEvent(string category, string action) { Debug.Log("Analytics event: " + category + ", " + action); }
}
