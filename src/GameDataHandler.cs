using System.IO;
using UnityEngine;

public class GameDataHandler : MonoBehaviour {
	public static GameDataHandler Instance;
	public GameData GameData;

	string FilePath {
		get {
			return Path.Combine (Application.persistentDataPath, "GameData.json");
		}
	}

	/// <summary>
	/// Loads the saved data, or starts new data on the first run.
	/// </summary>
	void Awake () {
		Instance = this;
		if (File.Exists (FilePath)) {
			GameData = JsonUtility.FromJson<GameData> (File.ReadAllText (FilePath));
		} else {
			GameData = new GameData ();
		}
	}

	/// <summary>
	/// Saves when the scene unloads or the game quits.
	/// </summary>
	void OnDestroy () {
		File.WriteAllText (FilePath, JsonUtility.ToJson (GameData));
	}
}

[System.Serializable]
public class GameData {
	public int GameCash;
	// The first race shows help.
	public bool HelpPref = true;
	public int WelcomeBonusPopup;
	public string DailyBonusTime = string.Empty;
	public int DailyBonusDayCount;
	public int perfectShiftCount;
}
