/*
 * Runs a seven-step daily coin reward whose day count and last-claim time live in
 * GameDataHandler's saved data. Start decides which claim button, if any, is available, hides the
 * page, and calls Open three seconds later; Open shows the welcome bonus instead until that has
 * been claimed. Claiming stores the current time and advances the day count, which the next
 * CheckDailyBonus reads back.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPage : MonoBehaviour {
	private static DailyBonusPage _instance;
	public Text[] DailyBonusPriceText;
	public Button[] ClaimButtons;
	public Text[] DayText;
	System.DateTime lasttime;
	public ScrollRect ContentRect;
	public WelcomeBonus WelcomeBonusPage; 
	private bool openThis;
	/// <summary>
	/// Rewards by button index; index 6 is the repeating last day.
	/// </summary>
	int[] DailyCashAmount = new int[]{ 500,1000,1500,2000,2500,3000,3500 };

	public static DailyBonusPage Instance {
		get{
			if(_instance == null){
				_instance = FindObjectOfType<DailyBonusPage>();
			}
			return _instance;
		}
			
	}


	void Start () {
		_instance = this ;
		CheckDailyBonus ();
		// Deactivating here means the later Open reactivates the page and so triggers OnEnable's
		// button animation.
		gameObject.SetActive (false);
		Invoke("Open",3f);
	}

	public void Open(){
		if (GameDataHandler.Instance.GameData.WelcomeBonusPopup == 0) {
			Debug.Log("Daily Bonus");
			WelcomeBonusPage.Open ();
			Close ();
			return;
		} else {
			if (openThis) {
				gameObject.SetActive (true);  
				iTween.ScaleFrom (gameObject, iTween.Hash (
                        "scale", Vector3.zero, "time", 0.75f, "easeType", iTween.EaseType.easeOutBack));
			}
		}
	}

	public void WelcomeBonusClick(){
		GameDataHandler.Instance.GameData.WelcomeBonusPopup = 1; 
		GlobalVariables.AddCoins (1000,false);
	}

	public void Close(){
		gameObject.SetActive (false);
	}

	void OnEnable(){
		AnimateButtons ();

	}

	void AnimateButtons(){
		for (int i = 0; i < ClaimButtons.Length; i++) {
			iTween.ScaleFrom(ClaimButtons[i].gameObject, iTween.Hash(
				"scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.spring));
		}
	}

	void SetDetails(){
		for (int i = 0; i < DailyBonusPriceText.Length; i++) {
			DailyBonusPriceText [i].text = DailyCashAmount [i].ToString ();
		}
		for (int i = 0; i < DayText.Length; i++) {
			// Only the last label gets a plus sign, so with seven labels the last reads "DAY 7+".
			if (i >= DayText.Length-1) {
				DayText [i].text = "DAY " + (i + 1) + "+";
			} else {
				DayText [i].text = "DAY " + (i + 1) ;
			}
		}
	}
	/// <summary>
	/// Leaves exactly one button interactable; index must lie within ClaimButtons.
	/// </summary>
	void SetClaimButton(int index){
		for (int i = 0; i < ClaimButtons.Length; i++) {
			ClaimButtons[i].interactable = false;
		}
		ClaimButtons [index].interactable = true;
		SetDetails ();
	}

	public void StartTimer()
	{
		lasttime = System.DateTime.Now;
		GameDataHandler.Instance.GameData.DailyBonusTime = lasttime.ToString();
	}


	public System.TimeSpan GetFromLastTimer()
	{
		// With no saved time the span stays zero, which CheckDailyBonus treats as a first visit.
		System.TimeSpan td = new System.TimeSpan();
		if (GameDataHandler.Instance.GameData.DailyBonusTime!=string.Empty) {
			Debug.Log (GameDataHandler.Instance.GameData.DailyBonusTime + " :: Time");
			System.DateTime dt = System.DateTime.Parse (GameDataHandler.Instance.GameData.DailyBonusTime);
			td = System.DateTime.Now - dt;
		}else {
			print("Not saved time..");
		}
		return td;

	}

	public void CheckDailyBonus(){
		System.TimeSpan td = GetFromLastTimer ();
			// From count 6 on, each new day offers button 6 (day 7+), and the count goes back to 6.
			if (GameDataHandler.Instance.GameData.DailyBonusDayCount >= 6  && td.Days >= 1) {
				GameDataHandler.Instance.GameData.DailyBonusDayCount = 6;
				SetClaimButton (6);
				openThis = true;
				return;
			}
		// All parts are zero when no time was saved, so a first visit resets the count to 1 and
		// offers button 0.
		if (td.Minutes == 0 && td.Seconds == 0 && td.Hours == 0 && td.Days == 0) {
			GameDataHandler.Instance.GameData.DailyBonusDayCount = 1;
			SetClaimButton (0);
			openThis = true;
			return;
		} else { 
			// After at least a full day, the button at the current count is offered, and claiming
			// it advances the count. For example, count 2 offers 1500 coins and becomes 3.
			if (td.Days >= 1) {
			int index = GameDataHandler.Instance.GameData.DailyBonusDayCount ;
				Debug.Log("Day Index" + index);
				SetClaimButton (index );
				openThis = true;
			}else{
				// Fewer than 24 full hours since the last claim, even across midnight, hides the
				// page and makes Open skip it.
				Close ();
				openThis = false;
				return;
			}
		}

	}

	public void ClaimButtonClick(int index){
		StartTimer ();
		// Saving index + 1 means the next eligible visit offers the following button, up to index
		// 6.
		GameDataHandler.Instance.GameData.DailyBonusDayCount = index + 1;
		GlobalVariables.AddCoins (DailyCashAmount [index],false);
		ClaimButtons [index].interactable = false;
		Close ();
		if (AnalyticsHandler_CaltaVo.Instance) {
			AnalyticsHandler_CaltaVo.Instance.SetReachedPage ("Daily_Bonus_Claim_Button_Day_" + (index + 1));
		}
	}


}
