/*
 * Shows the target panel, popping it in from zero scale over 0.75 seconds.
 */
using UnityEngine;

public class TargetPanal : MonoBehaviour {

	public void Open () {
		gameObject.SetActive (true);
		iTween.ScaleFrom (gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.75f, "easeType", iTween.EaseType.easeOutBack));
	}
}
