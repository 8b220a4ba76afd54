using UnityEngine;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {
	public static GameManager Instance;
	public Text TEXT_GEAR;
	public GameObject[] _UIPanels;
	public Text TEXT_BOAT_NAME;
	public Text TEXT_BOAT_NAME_FAIL;
	public Text TOTAL_COINS_FAIL;
	public Text TextTime;
	public Text TextSpeed;
	[Header("Seasons Assets")]
	[SerializeField]
	SeasonAssets[] seasonAssets;
	public float startTime;
	public float restSeconds;
	public int roundedRestSeconds;
	public int displaySeconds;
	public int displayMinutes;
	public int countDownSeconds;
	public bool isStart;
	public string texta;
	public int CoinsCollected;
	public int perfectShifts;
	public int RewardGained;
	public int TotalRewards;
	public int[] BoatSpeeedUpgradeVal;

	[System.Serializable]
	struct SeasonAssets{
		[SerializeField]
		string SeasonName;
		public GameObject SeasonSet;
		public Material skybox;
	}

	void Awake () {
		Instance = this;
		ActivateCurrentSeason ();
		if (PluginManager.Instance) {
			PluginManager.Instance.SetReachedPage (AnalyticsHandler_CaltaVo.Page.Game_Page);
		}
	}

	void ActivateCurrentSeason(){
		for (int i = 0; i < seasonAssets.Length; i++) {
			seasonAssets [i].SeasonSet.SetActive (false);
		}
		// CurrentSeason is 1-based, so season 1 uses seasonAssets[0]. All sets are disabled first
		// so only one stays active.
		seasonAssets [GlobalVariables.CurrentSeason-1].SeasonSet.SetActive (true);
		// A season without a skybox keeps the current one.
		if (seasonAssets [GlobalVariables.CurrentSeason-1].skybox!=null) {
			RenderSettings.skybox = seasonAssets [GlobalVariables.CurrentSeason-1].skybox;

		}
	}


	// Update is called once per frame
	void Update () {
		// Speed is shown rounded to a whole number.
		TextSpeed.text = string.Empty + Mathf.Round (PlayerBoatHandler.Instance.Boatspeed * 100f / 100f);
		if (GamePlayController.Instance.isAcclOff) {
			// Gear is shown 1-based and updates only while isAcclOff is true.
			TEXT_GEAR.text = string.Empty + (GamePlayController.Instance.gearNumber + 1);
		}

		// While isStart is false, the last formatted time stays on screen.
		if(isStart){
			//Time.time retruns float value in secons..
			float t = Time.time - startTime;

			//By subtracting time from countdown time we will get rest of the second known as restSeconds :)
			restSeconds = countDownSeconds - t;

			//&"Mathf.CeilToInt" you can use this built in function that convert float value of seconds into the integer value.
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);

			//Calculate and store rest seconds
			displaySeconds = Math.Abs( roundedRestSeconds % 60);         

			//Calculate a store minutes value
			displayMinutes = Math.Abs(roundedRestSeconds / 60);  

			// With countDownSeconds 90 and 15.2 s elapsed, restSeconds is 74.8, which rounds up to
			// 75 and shows "01:15". Past zero, Abs makes it count up, so -5 shows "00:05".
			texta = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
		}
		TextTime.text = texta ;

	}


	/// <summary>
	/// The countdown is measured from this moment.
	/// </summary>
	public void ResetTimer(){
		startTime = Time.time;
	}

	public void OnLevelComplete(){
		


	}

	public void OnLevelFailed(){



	}


}
