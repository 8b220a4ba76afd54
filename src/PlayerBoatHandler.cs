/*
 * Moves the player boat each frame. Its speed is interpolated from speedValueMin to speedValueMax
 * by a growing tParam, then shifted by changeVal and scaled by forwardMovement. Start shows only
 * the rider of the selected character.
 */
using UnityEngine;

public enum CharacterAnimState {
	Race
}

public class PlayerBoatHandler : MonoBehaviour {
	public static PlayerBoatHandler Instance;
	public float Boatspeed;
	public float currentTimeVal;
	public float speedValueMin;
	public float speedValueMax;
	public float tParam;
	public float changeVal;
	public float forwardMovement;

	/// <summary>
	/// The riders, indexed by GlobalVariables.SelectedCharacter.
	/// </summary>
	[SerializeField]
	Animator[] Characters;

	void Awake () {
		Instance = this;
	}

	void Start () {
		for (int i = 0; i < Characters.Length; i++) {
			Characters [i].gameObject.SetActive (i == (int)GlobalVariables.SelectedCharacter);
		}
	}

	void Update () {
		// tParam grows by currentTimeVal once per frame, not per second. Lerp clamps it, so with a
		// currentTimeVal of 0.01 the speed tops out after 100 frames.
		tParam += currentTimeVal;
		Boatspeed = Mathf.Lerp (speedValueMin, speedValueMax, tParam) + changeVal;
		transform.position += transform.forward * Boatspeed * forwardMovement * Time.deltaTime;
	}

	/// <summary>
	/// The perfect-shift surge: the boat jumps val units forward.
	/// </summary>
	public void ChangeMoveVal (float val) {
		transform.position += transform.forward * val;
	}

	public void ChangeCharacterAnimState (CharacterAnimState state) {
		Characters [(int)GlobalVariables.SelectedCharacter].Play (state.ToString ());
	}
}
