/*
 * Welcome popup whose buttons pop in one after another each time it becomes active. Claiming adds
 * 1000 coins, closes the popup, and sets a game-data flag and an analytics page.
 */
using UnityEngine;
using System.Collections;

public class WelcomeBonus : MonoBehaviour {

	[SerializeField]
	GameObject[] Buttons;

	public void Open()
	{
		this.gameObject.SetActive (true);
	}

	public void Close()
	{
		this.gameObject.SetActive (false);
	}

	void OnEnable()
	{
		for(int i=0;i<Buttons.Length;i++)
		{
			// Hiding every button first keeps the later ones invisible until the coroutine reaches
			// them.
			Buttons [i].transform.localScale = Vector3.zero;
		}

		StartCoroutine (AnimateButtons());
	}

	IEnumerator AnimateButtons()
	{
		for(int i=0;i<Buttons.Length;i++)
		{
			Buttons [i].transform.localScale = Vector3.one;
			iTween.ScaleFrom(Buttons[i],iTween.Hash("scale",Vector3.zero,"time",0.55f,"easeType",iTween.EaseType.easeOutBack));
			// With the 0.15-second stagger, the third button starts 0.3 seconds after the first.
			yield return new WaitForSeconds (0.15f);
		}
	}

	public void AddBonus()
	{
		GlobalVariables.AddCoins (1000,true);
		Close ();

		if (GameDataHandler.Instance) {
			GameDataHandler.Instance.GameData.WelcomeBonusPopup = 1;
		}

		if (AnalyticsHandler_CaltaVo.Instance) {
			AnalyticsHandler_CaltaVo.Instance.SetReachedPage ("Welcome_Bonus_Claim_Button");
		}
	}
}
