/*
 * Holds game-wide static settings and the cash balance. isHelpAvailable and GameCash read and
 * write GameDataHandler's GameData, so they need GameDataHandler.Instance to be set. The other
 * fields are plain statics with defaults.
 */
using UnityEngine;

public enum GameCharacters {
	Boy, Girl
}

public class GlobalVariables : MonoBehaviour {

	public static GameCharacters SelectedCharacter;

	public static event CashUpdate CashUpdateEvent;

	public delegate void CashUpdate();

	public static bool isHelpAvailable {
		get {
			return GameDataHandler.Instance.GameData.HelpPref;
		}
		set {
			GameDataHandler.Instance.GameData.HelpPref = value;
		}
	}

	public static int GameCash {
		get {
			return GameDataHandler.Instance.GameData.GameCash;
		}
		set {
			GameDataHandler.Instance.GameData.GameCash = value;
		}
	}

	public static int SelectedBoat = 10;
	public static int SelectedLevel = 1;
	public static int CurrentSeason = 1;
	public static string NextSceneToLoad = string.Empty;
	public static int DiscountPageCount = 2;

	public static int UnlockAllSeasonsPopupCount = 0;
	public static bool OpenSeasonsPage;


	/// <summary>
	/// Ignores zero or negative amounts; otherwise it changes the balance and notifies
	/// CashUpdateEvent subscribers. DeductCash follows the same rule.
	/// </summary>
	public static void AddCoins(int cash, bool showToast = false) {
		if(cash > 0) {
			GameCash += cash;

			if(CashUpdateEvent != null) {
				CashUpdateEvent();
			}

			if(showToast && PluginManager.Instance) {
				PluginManager.Instance.ShowToast(cash + " Cash Added Successfully");
			}
		}
	}

	public static void DeductCash(int cash) {
		if(cash > 0) {
			GameCash -= cash;

			if(CashUpdateEvent != null) {
				CashUpdateEvent();
			}
		}
	}

}
