// Stand-in for the Google Play Games achievements plug-in: progress is logged and the last report kept per id.
using System.Collections.Generic;
using UnityEngine;

public static class GPGSIds {
	// A placeholder id; the real one comes from the Play Console.
	public const string achievement_the_shifting_expert = "achievement_the_shifting_expert";
}

public class GooglePlayGamesHandler : MonoBehaviour {
	public static GooglePlayGamesHandler Instance;

	public Dictionary<string, double> Progress = new Dictionary<string, double> ();

	void Awake () {
		Instance = this;
	}

	public void ReportProgress (string id, double progress) {
		Progress [id] = progress;
		Debug.Log ("Achievement " + id + ": " + progress);
	}
}
