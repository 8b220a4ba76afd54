// Stand-in for the analytics plug-in: each page reached is written to the console.
using UnityEngine;

public class AnalyticsHandler_CaltaVo : MonoBehaviour {
	public static AnalyticsHandler_CaltaVo Instance;

	public enum Page { Game_Page }

	void Awake () {
		Instance = this;
	}

	public void SetReachedPage (string page) {
		Debug.Log ("Analytics: reached " + page);
	}
}
