/*
 * Runs the boat's launch and gear-shift minigame, in which a strike pointer slides across a
 * 467-unit bar and each press is graded by where the pointer stands. Update calls Gear every frame
 * with gearNumber, and that choice sets how the pointer moves and which mark and button colour
 * show. MovePointer takes over between lateCall and the first gear press. Play runs in this order:
 * TestDown (hold accelerate, start the countdown), then BtnAccelerationPressed, then
 * BtnAccelerationOff two seconds later, which grades the launch and starts the race. Each grade
 * rewrites PlayerBoatHandler's speed range, and a boost meter fills for NitrousPressed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CheckStatus sorts every launch and shift into one of these by comparing pointerPosition with a
/// window for each gear. TexShiftStatus uses the same order: 0 early, 1 perfect, 2 late.
/// </summary>
public enum GEAR_SHIFT_STATES {
	EARLY, PERFECT, LATE
}

public enum GEAR_STATES {
	START, FIRST, SECOND, THIRD, FOURTH, FIFTH
}

public class GamePlayController : MonoBehaviour {

	/// <summary>
	/// Assigned in Start rather than Awake, so other scripts see null here until this component's
	/// Start has run.
	/// </summary>
	public static GamePlayController Instance;

	[SerializeField]
	GEAR_SHIFT_STATES currentState;

	[SerializeField]
	GEAR_STATES gearState;

	/// <summary>
	/// BtnAccelerationOff sets this. While it is true and nitro has not been used, Update fills the
	/// boost meter.
	/// </summary>
	public bool isAcclOff;

	/// <summary>
	/// ResetValues multiplies each speed by MultiplyValue. With these defaults that gives 45, 90,
	/// 270, 315 and 360 units a second.
	/// </summary>
	[SerializeField]
	float speedVal1 = 1, speedVal2 = 2, speedVal3 = 6, speedVal4 = 7, speedVal5 = 8;

	[SerializeField]
	int MultiplyValue = 45;

	/// <summary>
	/// isOn is true while accelerate is held. isAcceleratePressed stays true after the first press,
	/// so the pointer falls back on release. isAcceleratorOff, set by lateCall, freezes gear 0, and
	/// isMovePointer lets Update run MovePointer until the first gear press.
	/// </summary>
	bool isOn, isAcceleratePressed, isAcceleratorOff, isMovePointer;


	[SerializeField]
	Button BtnAcceleration;

	/// <summary>
	/// strikePointerPosition is the strike object's local x, from -233.5 to 233.5. pointerPosition
	/// is that value mapped to 0..1 by SetStrikePosition, and it is what every threshold checks.
	/// </summary>
	[SerializeField]
	float strikePointerPosition, pointerPosition;

	[SerializeField]
	GameObject strikeObject;

	/// <summary>
	/// One latch for each of gears 1 to 4. Once a latch is set, that gear's first drop is over and
	/// the pointer only climbs.
	/// </summary>
	bool isGearFirst, isGearSecond, isGearThird, isGearFourth;

	[SerializeField]
	Sprite BtnGearRed, BtnGearGreen;

	[SerializeField]
	Button BtnGear;

	[SerializeField]
	Image[] Marks;

	[SerializeField]
	Sprite[] TexShiftStatus;

	[SerializeField]
	Image TEX_SHIFT_STATUS;
	[SerializeField]
	Image TEX_BOOST_FILL;


	/// <summary>
	/// Fill of the boost meter, eased toward startBoost in Update and copied into TEX_BOOST_FILL.
	/// </summary>
	[SerializeField]
	float progress;

	[SerializeField]
	float startBoost;


	[SerializeField]
	bool isNitroPressed;

	[SerializeField]
	Text TexCount;

	[SerializeField]
	Image[] InstructionImages;

	[SerializeField]
	TargetPanal targetPanal;

	public GameObject nitroEffect;

	/// <summary>
	/// Lets the countdown start only on the first TestDown, however often accelerate is pressed
	/// again.
	/// </summary>
	private bool isCoroOnce;

	void Start() {

		Instance = this;

		if(GlobalVariables.isHelpAvailable) {

			if(InstructionImages.Length > 0) {
				InstructionImages[0].gameObject.SetActive(true);
			}

			// With help on, InstructionImages needs at least three entries, because indexes 1 and
			// 2 are read without a length check.
			InstructionImages[1].gameObject.SetActive(false);
			InstructionImages[2].gameObject.SetActive(false);

		} else {
			for(int i = 0; i < InstructionImages.Length; i++) {
				InstructionImages[i].gameObject.SetActive(false);
			}
		}

		// Puts the pointer at the left end, hides the marks, the countdown text and the status
		// image, and scales the speeds.
		ResetValues();

		if(targetPanal) {
			// MonoBehaviour.Invoke calls the panel's Open method by name after 1.5 seconds.
			targetPanal.Invoke("Open", 1.5f);
		}

		if(nitroEffect.activeInHierarchy) {
			nitroEffect.SetActive(false);
		}
	}

	void ResetValues() {
		isOn = false;
		// -233.5 is the bar's left end, so the SetStrikePosition call below yields pointerPosition
		// 0.
		strikePointerPosition = -233.5f;
		SetStrikePosition();
		SetCurrentStateTo(GEAR_STATES.START);
		// The gear button stays disabled until BtnAccelerationOff turns it back on after the
		// launch.
		BtnGear.enabled = false;
		for(int i = 0; i < Marks.Length; i++) {
			Marks[i].enabled = false;
		}

		TexCount.gameObject.SetActive(false);

		TEX_SHIFT_STATUS.enabled = false;
		progress = 0;
		startBoost = 1;

		// Multiplies in place, so a second call would compound. Example for speedVal3: 6 × 45 = 270
		// units a second, which the pointer moves times each frame's deltaTime (4.5 at 60 fps).
		speedVal1 = speedVal1 * MultiplyValue;
		speedVal2 = speedVal2 * MultiplyValue;
		speedVal3 = speedVal3 * MultiplyValue;
		speedVal4 = speedVal4 * MultiplyValue;
		speedVal5 = speedVal5 * MultiplyValue;
	}


	public void SetStrikePosition() {

		// Maps -233.5..233.5 onto 0..1, so x = 0 gives 233.5 / 467 = 0.5 and x = 233.5 gives 1.
		// Nothing clamps the result, so one frame's step can pass slightly beyond either end.
		pointerPosition = (strikePointerPosition + 233.5f) / 467f;

		strikeObject.transform.localPosition = new Vector3(strikePointerPosition,
			strikeObject.transform.localPosition.y, strikeObject.transform.localPosition.z);

		strikeObject.SetActive(true);
	}

	void SetCurrentStateTo(GEAR_STATES state) {

		switch(state) {
		case GEAR_STATES.START:

			break;

		case GEAR_STATES.FIRST:
			break;

		case GEAR_STATES.SECOND:
			break;

		case GEAR_STATES.THIRD:
			break;
		case GEAR_STATES.FOURTH:
			break;

		case GEAR_STATES.FIFTH:
			break;

		}
	}

	/// <summary>
	/// Gear 0 is the launch: holding accelerate pushes the pointer right at speedVal3, and
	/// releasing lets it fall back. Gears 1 to 4 first drop the pointer fast below a floor (0.2,
	/// 0.3, 0.4, 0.4), then latch and climb slowly into the next shift window. For example, with
	/// the defaults in gear 1, the climb from 0.2 to 0.6 at 45 units a second takes 0.4 × 467 / 45
	/// ≈ 4.2 s.
	/// </summary>
	public void Gear(int val) {

		switch(val) {

		case 0:

			Marks[0].enabled = true;

			// Once lateCall sets this, gear 0 only keeps the first mark lit and leaves the pointer
			// to MovePointer.
			if(isAcceleratorOff) {
				return;
			}


			if(isOn && pointerPosition < 1) {
				strikePointerPosition += speedVal3 * Time.deltaTime;
				SetStrikePosition();

			} else if(isAcceleratePressed && pointerPosition > 0) {
				strikePointerPosition -= speedVal3 * Time.deltaTime;
				SetStrikePosition();
			}

			// The sprite is chosen every frame, so the button goes back to green if the pointer
			// falls below 0.6 again.
			if(pointerPosition > 0.6f) {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearRed;
			} else {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearGreen;
			}
			break;

		case 1:
			Marks[0].enabled = false;
			Marks[1].enabled = true;

			// The latch stops the drop from starting again once the climb has begun, even after
			// the pointer rises back above 0.2. The else branch sets the latch the first frame the
			// pointer is at or below the floor.
			if(pointerPosition > 0.2 && !isGearFirst) {
				strikePointerPosition -= speedVal5 * Time.deltaTime;
				SetStrikePosition();
			} else if(pointerPosition < 1) {
				isGearFirst = true;
				strikePointerPosition += speedVal1 * Time.deltaTime;
				SetStrikePosition();
			}

			if(pointerPosition > 0.6f) {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearRed;
			} else {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearGreen;
			}
			break;

		case 2:
			Marks[1].enabled = false;
			Marks[2].enabled = true;


			if(pointerPosition > 0.3 && !isGearSecond) {
				strikePointerPosition -= speedVal5 * Time.deltaTime;
				SetStrikePosition();
			} else if(pointerPosition < 1) {
				isGearSecond = true;
				strikePointerPosition += speedVal1 * Time.deltaTime;
				SetStrikePosition();
			}

			if(pointerPosition > 0.67f) {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearRed;
			} else {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearGreen;
			}
			break;

		case 3:

			Marks[2].enabled = false;
			Marks[3].enabled = true;

			if(pointerPosition > 0.4 && !isGearThird) {
				// Gear 3 drops at speedVal4 (315 units a second by default) instead of speedVal5.
				strikePointerPosition -= speedVal4 * Time.deltaTime;
				SetStrikePosition();
			} else if(pointerPosition < 1) {
				isGearThird = true;
				strikePointerPosition += speedVal1 * Time.deltaTime;
				SetStrikePosition();
			}

			if(pointerPosition > 0.75f) {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearRed;
			} else {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearGreen;
			}
			break;

		case 4:

			// Gear 4 is the last gear: no new mark lights, the button stays green, and the pointer
			// climbs at speedVal2, twice the rate of the earlier gears.
			Marks[3].enabled = false;

			if(pointerPosition > 0.4 && !isGearFourth) {
				strikePointerPosition -= speedVal5 * Time.deltaTime;
				SetStrikePosition();
			} else if(pointerPosition < 1) {
				isGearFourth = true;
				strikePointerPosition += speedVal2 * Time.deltaTime;
				SetStrikePosition();
			}

			BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearGreen;

			if(GlobalVariables.isHelpAvailable) {
				// With help on, the nitro instruction appears once the last gear is reached, and
				// NitrousPressed hides it.
				InstructionImages[2].gameObject.SetActive(true);
			}
			break;

		}
	}

	/// <summary>
	/// Number of shifts made: 0 before the first gear press and capped at 4 by BtnGearPress. It
	/// picks both the Gear case and the CheckStatus window.
	/// </summary>
	public int gearNumber;

	public void BtnGearPress() {
		Debug.Log("Second");
		// The increment comes first, so the pointer is graded against the window of the gear just
		// entered. Presses after the fourth do nothing except stop MovePointer.
		if(gearNumber < 4) {
			gearNumber++;
			CheckStatus(pointerPosition, gearNumber);
		}

		// Ends MovePointer's automatic climb; from here the Gear case for the new gear moves the
		// pointer.
		isMovePointer = false;
		// Hides the instruction that ShowHelp opened once the first shift has been made.
		if(gearNumber == 1 && GlobalVariables.isHelpAvailable) {
			InstructionImages[1].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows 1, 2, 3 and Go! 0.75 s apart, each scaling in from zero over 0.25 s, then shrinks the
	/// text away. The whole sequence takes about 3.75 s.
	/// </summary>
	IEnumerator CallCountdown() {

		for(int i = 0; i < 4; i++) {
			TexCount.gameObject.SetActive(true);

			if(i < 3) {
				TexCount.text = (i + 1).ToString();
			} else {
				TexCount.color = Color.green;
				TexCount.text = "Go!";
			}

			iTween.ScaleFrom(
				TexCount.gameObject,
				iTween.Hash("scale", Vector3.zero, "time", 0.25f, "easeType", iTween.EaseType.easeOutExpo)
			);

			yield return new WaitForSeconds(0.75f);
		}

		iTween.ScaleTo(
			TexCount.gameObject,
			iTween.Hash("scale", Vector3.zero, "time", 0.25f, "easeType", iTween.EaseType.easeOutExpo)
		);
		yield return new WaitForSeconds(0.75f);
	}

	/// <summary>
	/// Runs on pointer-down on accelerate. In help mode it hides the first instruction and blocks
	/// the gear button until ShowHelp. GameManager's timer is reset on every press, not only the
	/// first.
	/// </summary>
	public void TestDown() {


		if(GlobalVariables.isHelpAvailable) {
			InstructionImages[0].gameObject.SetActive(false);
			BtnGear.interactable = false;
		}


		if(!isCoroOnce) {
			StartCoroutine(CallCountdown());
			isCoroOnce = true;
		}

		isOn = true;
		isAcceleratePressed = true;

		GameManager.Instance.isStart = true;
		GameManager.Instance.ResetTimer();
	}
	/// <summary>
	/// On release, Gear case 0 pulls the pointer back left, because isAcceleratePressed stays true.
	/// </summary>
	public void TestUp() {
		isOn = false;
		SetStrikePosition();
	}

	bool isOnce;
	/// <summary>
	/// Only the first press schedules BtnAccelerationOff, so the launch is graded 2 s later
	/// wherever the pointer then sits.
	/// </summary>
	public void BtnAccelerationPressed() {
		if(!isOnce) {
			Invoke("BtnAccelerationOff", 2f);
			isOnce = true;
		}
	}

	void LaunchBoat(GEAR_SHIFT_STATES state) {
		switch(state) {
		case GEAR_SHIFT_STATES.EARLY:
			break;

		case GEAR_SHIFT_STATES.PERFECT:


			break;
		case GEAR_SHIFT_STATES.LATE:
			break;
		}
	}

	// Update is called once per frame
	void Update() {

		if(isAcclOff && !isNitroPressed) {

			// Each frame closes deltaTime × 0.1 of the gap to startBoost, so the gap shrinks
			// roughly like e^(-0.1 t). Starting from 0, the meter reaches 0.5 after about 7 s and
			// 0.99 after about 46 s.
			progress = Mathf.Lerp(progress, startBoost, Time.deltaTime * 0.1f);
			TEX_BOOST_FILL.fillAmount = progress;
		}

		if(!isOnceBoost && progress > 0.99f) {
			isOnceBoost = true;
		}

		// Runs every frame, including before the launch and after the last gear.
		Gear(gearNumber);

		if(isMovePointer) {
			MovePointer();
		}
	}


	/// <summary>
	/// Between lateCall and the first gear press, raises the pointer at speedVal2 (90 units a
	/// second by default, about 5.2 s across the bar). At 1, once accelerate has been pressed, the
	/// else branch steps it back, so the pointer hovers at the right end.
	/// </summary>
	public void MovePointer() {

		if(pointerPosition < 1) {
			strikePointerPosition += speedVal2 * Time.deltaTime;
			SetStrikePosition();

			if(pointerPosition > 0.5f) {
				BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearRed;
			}
		} else if(isAcceleratePressed && pointerPosition > 0) {
			strikePointerPosition -= speedVal2 * Time.deltaTime;
			SetStrikePosition();
		}

		if(pointerPosition > 0.8f) {
			BtnGear.gameObject.GetComponent<Image>().sprite = BtnGearRed;
		}
	}

	/// <summary>
	/// Ends the launch: grades it with CheckStatus while gearNumber is still 0, hands the speed to
	/// PlayerBoatHandler, starts the AI boat and starts filling the boost meter. lateCall, 1.2 s
	/// later, hands the pointer to MovePointer.
	/// </summary>
	public void BtnAccelerationOff() {

		BtnAcceleration.gameObject.SetActive(false);
		CheckStatus(pointerPosition, gearNumber);
		isOn = false;
		BtnGear.enabled = true;

		Debug.Log("Speed boat " + GameManager.Instance.BoatSpeeedUpgradeVal[GlobalVariables.SelectedBoat - 1]);

		// SelectedBoat counts from 1 here: the default boat 10 reads index 9 of
		// BoatSpeeedUpgradeVal.
		PlayerBoatHandler.Instance.changeVal = GameManager.Instance.BoatSpeeedUpgradeVal[GlobalVariables.SelectedBoat - 1];
		PlayerBoatHandler.Instance.forwardMovement = 1.0f;
		PlayerBoatHandler.Instance.ChangeCharacterAnimState(CharacterAnimState.Race);

		AIBoatHandler.Instance.StartAIBoat();

		Invoke("lateCall", 1.2f);

		isAcclOff = true;

		if(CameraController.Instance) {
			CameraController.Instance.SetCameraAngle(CAMERA_State.GamePlay);
		}

		if(GlobalVariables.isHelpAvailable) {
			ShowHelp();
		}

	}

	public void ShowHelp() {
		BtnGear.interactable = true;

		if(GlobalVariables.isHelpAvailable) {
			InstructionImages[1].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Runs 1.2 s after BtnAccelerationOff, freezing gear 0's handling and starting MovePointer.
	/// </summary>
	void lateCall() {
		isAcceleratorOff = true;
		isMovePointer = true;


	}

	float currentNitroValue;

	/// <summary>
	/// The boost is the meter fill times 10: a full meter adds 10 to changeVal, half adds 5.
	/// currentNitroValue sums the boosts still on; RemoveNitroSpeed takes them off 5 s later.
	/// </summary>
	public void NitrousPressed() {
		currentNitroValue += TEX_BOOST_FILL.fillAmount * 10f;

		PlayerBoatHandler.Instance.changeVal += (TEX_BOOST_FILL.fillAmount * 10f);
		nitroEffect.SetActive(true);
		Invoke("RemoveNitroSpeed", 5f);

		if(GlobalVariables.isHelpAvailable) {
			InstructionImages[2].gameObject.SetActive(false);
			// Turning help off writes through to the saved HelpPref, so the tutorial images stay
			// off in later races.
			GlobalVariables.isHelpAvailable = false;
		}
		// Stops Update's meter fill; progress itself keeps its value.
		isNitroPressed = true;

		TEX_BOOST_FILL.fillAmount = 0;
	}

	public void RemoveNitroSpeed() {
		// Removes the whole sum at once. When two presses overlap, the first removal subtracts
		// both boosts and the later one subtracts 0.
		PlayerBoatHandler.Instance.changeVal -= (currentNitroValue);
		currentNitroValue = 0;

		nitroEffect.SetActive(false);
	}

	/// <summary>
	/// Grades a shift from val (pointerPosition) and gearNo. The perfect windows include their
	/// bounds: gear 0 is 0.46–0.54, 1 is 0.47–0.56, 2 is 0.53–0.6, 3 is 0.62–0.7 and 4 is 0.7–0.78.
	/// Below a window is early and above it is late. Each grade resets tParam and moves
	/// speedValueMax up or down from its previous value.
	/// </summary>
	public void CheckStatus(float val, int gearNo) {


		// This default stays only when no branch runs, which happens when val lies in the perfect
		// window after the level is won.
		PlayerBoatHandler.Instance.currentTimeVal = 12;
		switch(gearNo) {
		case 0:
			Debug.Log("In");
			// In gear 0, early and late still change the speed but show no status sprite; only a
			// perfect launch shows one. speedValueMin drops to 0 here.
			if(val > 0.54f) {
				LaunchBoat(GEAR_SHIFT_STATES.LATE);
				Debug.Log("Late");
				PlayerBoatHandler.Instance.speedValueMin = 0;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 4;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}

			// A perfect grade also pays 100 coins, adds to perfectShifts and the saved achievement
			// count, and calls ChangeMoveVal(6).
			if((val >= 0.46f && val <= 0.54f) && GameStates.currentState != GAME_STATE.LEVEL_WIN) {
				LaunchBoat(GEAR_SHIFT_STATES.PERFECT);
				GameManager.Instance.CoinsCollected = GameManager.Instance.CoinsCollected + 100;
				GameManager.Instance.perfectShifts++;
				PlayerBoatHandler.Instance.ChangeMoveVal(6);
				Debug.Log("PERFECT");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[1];
				Invoke("ImageOff", 0.6f);

				PlayerBoatHandler.Instance.speedValueMin = 0;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax + 9;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;

				CheckPerfectShiftsAchievements();
			}

			if(val < 0.46f) {
				LaunchBoat(GEAR_SHIFT_STATES.EARLY);
				Debug.Log("early");

				PlayerBoatHandler.Instance.speedValueMin = 0;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 6;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}
			break;

		case 1:
			if(val > 0.56f) {
				LaunchBoat(GEAR_SHIFT_STATES.LATE);
				Debug.Log("Late");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[2];
				Invoke("ImageOff", 0.6f);
				// From gear 1 on, min must be assigned before max changes, so it takes the old top
				// value. For example, max 20 with a late shift gives min 20 and max 14.
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 6;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}

			if((val >= 0.47f && val <= 0.56f) && GameStates.currentState != GAME_STATE.LEVEL_WIN) {
				LaunchBoat(GEAR_SHIFT_STATES.PERFECT);
				GameManager.Instance.CoinsCollected = GameManager.Instance.CoinsCollected + 100;
				GameManager.Instance.perfectShifts++;
				PlayerBoatHandler.Instance.ChangeMoveVal(6);
				Debug.Log("PERFECT");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[1];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax + 8;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
				CheckPerfectShiftsAchievements();
			}

			if(val < 0.47f) {
				LaunchBoat(GEAR_SHIFT_STATES.EARLY);
				Debug.Log("early");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[0];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 4;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}
			break;

		case 2:


			if(val > 0.6f) {
				LaunchBoat(GEAR_SHIFT_STATES.LATE);
				Debug.Log("Late");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[2];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 3;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}

			if((val >= 0.53f && val <= 0.6f) && GameStates.currentState != GAME_STATE.LEVEL_WIN) {
				LaunchBoat(GEAR_SHIFT_STATES.PERFECT);
				GameManager.Instance.CoinsCollected = GameManager.Instance.CoinsCollected + 100;
				GameManager.Instance.perfectShifts++;
				PlayerBoatHandler.Instance.ChangeMoveVal(6);
				Debug.Log("PERFECT");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[1];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax + 7;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
				CheckPerfectShiftsAchievements();
			}

			if(val < 0.53f) {
				LaunchBoat(GEAR_SHIFT_STATES.EARLY);
				Debug.Log("early");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[0];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 4;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}
			break;
		case 3:

			if(val > 0.7f) {
				LaunchBoat(GEAR_SHIFT_STATES.LATE);
				Debug.Log("Late");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[2];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 3;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}

			if((val >= 0.62f && val <= 0.7f) && GameStates.currentState != GAME_STATE.LEVEL_WIN) {
				LaunchBoat(GEAR_SHIFT_STATES.PERFECT);
				GameManager.Instance.CoinsCollected = GameManager.Instance.CoinsCollected + 100;
				GameManager.Instance.perfectShifts++;
				PlayerBoatHandler.Instance.ChangeMoveVal(6);
				Debug.Log("PERFECT");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[1];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax + 6;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
				CheckPerfectShiftsAchievements();
			}

			if(val < 0.62f) {
				LaunchBoat(GEAR_SHIFT_STATES.EARLY);
				Debug.Log("early");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[0];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 3;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}
			break;
		case 4:

			if(val > 0.78f) {
				LaunchBoat(GEAR_SHIFT_STATES.LATE);
				Debug.Log("Late");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[2];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 2;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}
			if((val >= 0.7f && val <= 0.78f) && GameStates.currentState != GAME_STATE.LEVEL_WIN) {
				LaunchBoat(GEAR_SHIFT_STATES.PERFECT);
				GameManager.Instance.CoinsCollected = GameManager.Instance.CoinsCollected + 100;
				GameManager.Instance.perfectShifts++;
				PlayerBoatHandler.Instance.ChangeMoveVal(6);
				Debug.Log("PERFECT");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[1];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax + 6;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
				CheckPerfectShiftsAchievements();
			}

			if(val < 0.7f) {
				LaunchBoat(GEAR_SHIFT_STATES.EARLY);
				Debug.Log("early");
				TEX_SHIFT_STATUS.enabled = true;
				TEX_SHIFT_STATUS.sprite = TexShiftStatus[0];
				Invoke("ImageOff", 0.6f);
				PlayerBoatHandler.Instance.speedValueMin = PlayerBoatHandler.Instance.speedValueMax;
				PlayerBoatHandler.Instance.speedValueMax = PlayerBoatHandler.Instance.speedValueMax - 4;
				PlayerBoatHandler.Instance.currentTimeVal = Time.deltaTime;
				PlayerBoatHandler.Instance.tParam = 0;
			}
			break;

		}

		// Sizes the image to whichever sprite was just set; ImageOff hides it again 0.6 s later.
		TEX_SHIFT_STATUS.SetNativeSize();
	}

	void ImageOff() {
		TEX_SHIFT_STATUS.enabled = false;
	}

	public void PauseBtnPressed() {
		if(PausePage.Instance) {
			PausePage.Instance.Invoke("Open", 0);
		}
	}

	/// <summary>
	/// Adds to the saved perfect-shift count. From the 50th on, each perfect shift reports full
	/// progress (100) for the achievement when a GooglePlayGamesHandler exists.
	/// </summary>
	void CheckPerfectShiftsAchievements() {

		GameDataHandler.Instance.GameData.perfectShiftCount++;

		if(GameDataHandler.Instance.GameData.perfectShiftCount >= 50) {
			if(GooglePlayGamesHandler.Instance) {
				GooglePlayGamesHandler.Instance.ReportProgress(GPGSIds.achievement_the_shifting_expert, 100);
			}
		}
	}

	bool isOnceBoost;

}
