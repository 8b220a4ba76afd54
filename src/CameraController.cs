/*
 * Keeps a camera trailing a target transform with damped yaw and height, and switches target,
 * distance, height and screen filters by game state. Awake registers the shared Instance and
 * applies the Intro setup; other code calls SetCameraAngle, and LateUpdate then eases toward the
 * new target each frame.
 */
using UnityEngine;

public enum CAMERA_State {
	Intro, GamePlay, LevelComplete, LevelFail
}

public class CameraController : MonoBehaviour {

	[SerializeField]
	CameraAngles[] _CameraAngles;

	[SerializeField]
	Transform target;
	[SerializeField]
	private float rotationDamping;
	[SerializeField]
	private float heightDamping;
	public static CameraController Instance;

	[SerializeField]
	private float distance = 10.0f;
	[SerializeField]
	private float height = 5.0f;

	void Awake(){
		Instance = this;
		SetCameraAngle (CAMERA_State.Intro);
	}

	/// <summary>
	/// The state's enum value indexes _CameraAngles directly (Intro 0, GamePlay 1, LevelComplete 2,
	/// LevelFail 3), so the array needs those four entries in that order. Intro leaves the filters
	/// as they are.
	/// </summary>
	public void SetCameraAngle(CAMERA_State state){
		target = _CameraAngles [(int)state].CameraAngle;
		distance = _CameraAngles [(int)state].Distance;
		height = _CameraAngles [(int)state].Height;
		switch (state) {
		case CAMERA_State.GamePlay:
			GetComponent<CameraFilterPack_Blur_Bloom>().enabled = true;
			break;
		case CAMERA_State.LevelComplete:
			GetComponent<CameraFilterPack_Blur_Bloom>().enabled = false;
			GetComponent<CameraFilterPack_TV_80>().enabled = true;

			break;
		case CAMERA_State.LevelFail:
			GetComponent<CameraFilterPack_Blur_Bloom>().enabled = false;
			GetComponent<CameraFilterPack_TV_Old_Movie>().enabled = true;

			break;
		}

	}

	[System.Serializable]
	struct CameraAngles{
		[SerializeField]
		string AngleName;
		public Transform CameraAngle;
		/// <summary>
		/// Distance and Height are ints, so only whole units can be set for them.
		/// </summary>
		public int Distance;
		public int Height;
	}

	void LateUpdate(){
		if (!target)		// if we don't have a target
			return;

		//Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// DAMP value of rotation
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Each frame closes a share of the remaining gap equal to damping times deltaTime;
		// heightDamping 2 at 50 frames per second closes 4 percent.
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);


		// convert the angle into a ROTATION
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle,0);

		//SET the position of the camera
		transform.position = target.position;
		// The camera steps back along the damped yaw rather than the target's own heading, so it
		// swings around gradually; the height is then overwritten with the damped value.
		transform.position -= currentRotation * Vector3.forward * distance;

		//set the HEIGHT of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

		transform.LookAt (target);
	}

}
