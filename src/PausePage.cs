/*
 * A pause screen that hides itself on wake. Opening it stops game time and closing it restores
 * normal time.
 */
using UnityEngine;

public class PausePage : MonoBehaviour {
	public static PausePage Instance;

	void Awake () {
		Instance = this;
		gameObject.SetActive (false);
	}

	public void Open () {
		gameObject.SetActive (true);
		Time.timeScale = 0;
	}

	public void Close () {
		gameObject.SetActive (false);
		Time.timeScale = 1;
	}
}
