/*
 * Shows a menu page whose buttons pop in one after another, and records the chosen character in
 * GlobalVariables.
 */
using UnityEngine;
using System.Collections;

public class CharacterSelection : MonoBehaviour {
	[SerializeField]
	GameObject[] Buttons;

	public void Open(){
		gameObject.SetActive (true);
		if (AnalyticsHandler_CaltaVo.Instance) {
			AnalyticsHandler_CaltaVo.Instance.SetReachedPage ("Showing_Menu_Page");
		}
	}

	public void Close(){
		gameObject.SetActive (false);
	}

	void OnEnable(){
		for (int i = 0; i < Buttons.Length; i++) {
			Buttons [i].transform.localScale = Vector3.zero;
		}
		StartCoroutine (AnimateButtons());
	}

	/// <summary>
	/// Each button is set to full size first so iTween.ScaleFrom can grow it from zero back to that
	/// size; starts are 0.15 s apart, so a fourth button begins at 0.45 s.
	/// </summary>
	IEnumerator AnimateButtons(){
		int i = 0;
		while(i< Buttons.Length){
			Buttons[i].transform.localScale = Vector3.one;
			iTween.ScaleFrom(Buttons[i] , iTween.Hash(
				"scale" , Vector3.zero, "time" , 0.55f, "easeType", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(0.15f);
			i++;
		}		
	}


	/// <summary>
	/// Indexes other than 0 and 1 leave the selection unchanged.
	/// </summary>
	public void SelectCharacter(int index){
		if (index == 0) {
			GlobalVariables.SelectedCharacter = GameCharacters.Boy;
		} else if (index == 1) {
			GlobalVariables.SelectedCharacter = GameCharacters.Girl;
		}

	} 

}
