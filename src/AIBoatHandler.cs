/*
 * Moves the opponent boat along its forward direction at a fixed speed, but only after StartAIBoat
 * is called.
 */
using UnityEngine;

public class AIBoatHandler : MonoBehaviour {
	public static AIBoatHandler Instance;

	[SerializeField]
	float speed;

	bool isRacing;

	void Awake () {
		Instance = this;
	}

	public void StartAIBoat () {
		isRacing = true;
	}

	void Update () {
		if (isRacing) {
			transform.position += transform.forward * speed * Time.deltaTime;
		}
	}
}
