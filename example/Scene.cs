// The engine's part: builds the menu or the race scene in code, as the engine would load it, and delivers taps on named buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every object hangs under a root that stays inactive while it is built. AddComponent therefore
/// wakes nothing before Add has filled the serialized fields. Setting the root active at the end
/// wakes all the scripts at once.
/// </summary>
public class Scene {
	/// <summary>
	/// These flags let Set reach private SerializeField fields as well as public ones.
	/// </summary>
	const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	// Everything hangs under one root that wakes when the scene is built, as a loaded scene does.
	readonly GameObject root = new GameObject ("Scene");
	/// <summary>
	/// Holds every object made through Obj, in creation order. Find and Show walk this list, so
	/// Show prints objects in build order.
	/// </summary>
	readonly List<GameObject> objects = new List<GameObject> ();
	/// <summary>
	/// Buttons are keyed by object name; a second button with the same name replaces the first
	/// entry.
	/// </summary>
	readonly Dictionary<string, (GameObject button, Action press, Action release)> buttons = new Dictionary<string, (GameObject, Action, Action)> ();

	Scene () {
		root.SetActive (false);
	}

	/// <summary>Builds a scene and runs its first frame, in which the scripts start, as a scene change would.</summary>
	public static Scene Load (string name) {
		// Any other name throws here, before Menu or Race calls Engine.Clear, so the current scene
		// is left loaded.
		Scene s = name == "menu" ? Menu () : name == "race" ? Race () : throw new ArgumentException ("no scene named " + name + "; the scenes are menu and race");
		// FrameTime rounds to exactly one frame, so every Behaviour gets its Start before the
		// caller can tap anything.
		Engine.Run (Engine.FrameTime);
		return s;
	}

	/// <summary>
	/// The parent defaults to the root. Passing active false keeps the object and its children
	/// asleep until something shows them.
	/// </summary>
	GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject (name);
		g.transform.parent = (parent ?? root).transform;
		g.SetActive (active);
		objects.Add (g);
		return g;
	}

	/// <summary>Adds a component and fills its serialized fields by name, as the scene file would.</summary>
	static T Add<T> (GameObject g, params (string field, object value)[] fields) where T : Component, new() {
		// Fields are set after AddComponent, which is only safe because the inactive root delays
		// Awake.
		T c = g.AddComponent<T> ();
		Set (c, fields);
		return c;
	}

	/// <summary>
	/// GetField returns null for a misspelled name, so the loop throws a NullReferenceException. A
	/// value of the wrong type makes SetValue throw. Set returns the target so that Structs can
	/// fill a boxed struct and then store that box.
	/// </summary>
	static object Set (object target, params (string field, object value)[] fields) {
		foreach (var (field, value) in fields) {
			target.GetType ().GetField (field, Fields).SetValue (target, value);
		}
		return target;
	}

	/// <summary>An array of a script's own serialized struct, such as GameManager.SeasonAssets.</summary>
	static Array Structs (Type owner, string type, params (string, object)[][] items) {
		// With only NonPublic, GetNestedType finds just non-public nested types; a public struct
		// would give null.
		Type t = owner.GetNestedType (type, BindingFlags.NonPublic);
		Array array = Array.CreateInstance (t, items.Length);
		for (int i = 0; i < items.Length; i++) {
			array.SetValue (Set (Activator.CreateInstance (t), items [i]), i);
		}
		return array;
	}

	Text Label (string name, GameObject parent) {
		return Obj (name, parent).AddComponent<Text> ();
	}

	Image Picture (string name, GameObject parent, bool active = true) {
		return Add<Image> (Obj (name, parent, active));
	}

	/// <summary>
	/// Registers the press and release actions under the name. A null release means a release tap
	/// is accepted but does nothing.
	/// </summary>
	Button Button (string name, GameObject parent, Action press, Action release = null) {
		GameObject g = Obj (name, parent);
		g.AddComponent<Image> ();
		buttons [name] = (g, press, release);
		return g.AddComponent<Button> ();
	}

	/// <summary>
	/// The sprite carries only a name, which Show prints.
	/// </summary>
	static Sprite Sprite (string name) {
		return new Sprite { name = name };
	}

	/// <summary>
	/// First throws when no object has the name. With duplicate names it returns the earliest one
	/// built.
	/// </summary>
	public GameObject Find (string name) {
		return objects.First (g => g.name == name);
	}

	public bool Press (string name) {
		return Tap (name, true);
	}

	public bool Release (string name) {
		return Tap (name, false);
	}

	/// <summary>A tap reaches a button only while it is on screen, enabled and interactable.</summary>
	bool Tap (string name, bool press) {
		// Unknown names print the full button list and report false.
		if (!buttons.TryGetValue (name, out var b)) {
			Console.WriteLine ("There is no button " + name + "; the buttons are " + string.Join (", ", buttons.Keys));
			return false;
		}
		Button button = b.button.GetComponent<Button> ();
		// All three must hold. For example, a visible Day button with interactable false is
		// refused.
		if (!b.button.activeInHierarchy || !button.enabled || !button.interactable) {
			Console.WriteLine (name + " can't be pressed now");
			return false;
		}
		(press ? b.press : b.release)?.Invoke ();
		return true;
	}

	/// <summary>The screen as text: each object on screen, with its text, button state or sprite.</summary>
	public string Show () {
		List<string> lines = new List<string> ();
		// An object whose Text or Image is disabled is left out entirely. Otherwise a line reads
		// like "Day3 [off]", "OriginalPrice: $9.99" or "ShiftStatus = Perfect".
		foreach (GameObject g in objects.Where (g => g.activeInHierarchy)) {
			Text text = g.GetComponent<Text> ();
			Image image = g.GetComponent<Image> ();
			Button button = g.GetComponent<Button> ();
			// && binds tighter than ||, and the implicit bool on Object makes a missing component
			// false.
			if (text && !text.enabled || image && !image.enabled) {
				continue;
			}
			string line = g.name;
			if (text) line += ": " + text.text;
			if (button) line += button.interactable ? " [on]" : " [off]";
			if (image && image.sprite) line += " = " + image.sprite.name;
			lines.Add (line);
		}
		// The cash line is always last, even when nothing is on screen.
		lines.Add ("cash: " + GlobalVariables.GameCash);
		return string.Join (Environment.NewLine, lines);
	}

	/// <summary>
	/// Both scenes build this object first, so its handlers wake before the page scripts.
	/// SetProductText indexes Prices, so a product id missing here throws KeyNotFoundException.
	/// </summary>
	GameObject Services () {
		GameObject services = Obj ("Services");
		services.AddComponent<GameDataHandler> ();
		Add<PluginManager> (services).Prices = new Dictionary<int, string> { { 7, "$9.99" }, { 8, "$4.99" }, { 10, "$2.99" }, { 11, "$1.99" } };
		services.AddComponent<AnalyticsHandler_CaltaVo> ();
		return services;
	}

	/// <summary>
	/// Clear must come before new Scene(), because it destroys every object the engine knows,
	/// including a new root. Clear also sends OnDestroy to the old scene, which saves its data
	/// before the new handler loads it.
	/// </summary>
	public static Scene Menu () {
		Engine.Clear ();
		Scene s = new Scene ();
		s.Services ();
		// The lambdas capture these variables rather than their values, so a press reaches the
		// script that is assigned further down.
		CharacterSelection characters = null;
		DiscountPage offer = null;
		UnlockAllBoatsPopup boats = null;
		UnlockAllSeasonsPopup seasons = null;
		s.Button ("Characters", null, () => characters.Open ());
		s.Button ("Offer", null, () => offer.Open ());
		s.Button ("Boats", null, () => boats.Open ());
		s.Button ("Seasons", null, () => seasons.Open ());

		GameObject page = s.Picture ("CharacterSelection", null, false).gameObject;
		GameObject[] riders = {
			s.Button ("Boy", page, () => characters.SelectCharacter (0)).gameObject,
			s.Button ("Girl", page, () => characters.SelectCharacter (1)).gameObject
		};
		s.Button ("CharactersClose", page, () => characters.Close ());
		// The order of the riders array matches the SelectCharacter indexes: Boy is 0 and Girl is
		// 1.
		characters = Add<CharacterSelection> (page, ("Buttons", riders));

		WelcomeBonus welcome = null;
		DailyBonusPage daily = null;
		// Unlike the other pages, this one is built active, so its script wakes and starts with
		// the scene.
		page = s.Picture ("DailyBonusPage", null).gameObject;
		Text[] rewards = new Text[7], days = new Text[7];
		Button[] claims = new Button[7];
		for (int i = 0; i < 7; i++) {
			// Copying i gives each lambda its own day. Capturing the loop variable would make
			// every button claim day 7.
			int day = i;
			rewards [i] = s.Label ("Reward" + (i + 1), page);
			claims [i] = s.Button ("Day" + (i + 1), page, () => daily.ClaimButtonClick (day));
			days [i] = s.Label ("DayText" + (i + 1), page);
		}
		ScrollRect content = Add<ScrollRect> (s.Obj ("Content", page));
		s.Button ("DailyClose", page, () => daily.Close ());

		GameObject welcomePage = s.Picture ("WelcomeBonus", null, false).gameObject;
		GameObject[] claim = { s.Button ("WelcomeClaim", welcomePage, () => welcome.AddBonus ()).gameObject };
		welcome = Add<WelcomeBonus> (welcomePage, ("Buttons", claim));
		// The daily page is added last because it needs the welcome script already assigned to
		// pass it in.
		daily = Add<DailyBonusPage> (page, ("DailyBonusPriceText", rewards), ("ClaimButtons", claims), ("DayText", days),
			("ContentRect", content), ("WelcomeBonusPage", welcome));

		page = s.Picture ("DiscountPage", null, false).gameObject;
		Text original = s.Label ("OriginalPrice", page), discount = s.Label ("DiscountPrice", page);
		s.Button ("OfferBuy", page, () => offer.PurchaseDiscount ());
		s.Button ("OfferClose", page, () => offer.Close ());
		offer = Add<DiscountPage> (page, ("OriginalPrice", original), ("DiscountPrice", discount));

		page = s.Picture ("UnlockAllBoatsPopup", null, false).gameObject;
		Text price = s.Label ("UnlockAllBoatsText", page);
		s.Button ("BoatsBuy", page, () => boats.PurchaseUnlockAllBoats ());
		s.Button ("BoatsClose", page, () => boats.Close ());
		boats = Add<UnlockAllBoatsPopup> (page, ("UnlockAllBoatsText", price));

		page = s.Picture ("UnlockAllSeasonsPopup", null, false).gameObject;
		price = s.Label ("UnlockAllSeasonPriceText", page);
		s.Button ("SeasonsBuy", page, () => seasons.PurchaseUnlockAllSeasons ());
		s.Button ("SeasonsClose", page, () => seasons.Close ());
		seasons = Add<UnlockAllSeasonsPopup> (page, ("UnlockAllSeasonPriceText", price));

		// Activate walks the root's children in the order they were added, so Awake and OnEnable
		// run in build order.
		s.root.SetActive (true);
		return s;
	}

	public static Scene Race () {
		Engine.Clear ();
		Scene s = new Scene ();
		// Only the race scene gets the achievements handler.
		s.Services ().AddComponent<GooglePlayGamesHandler> ();

		GameObject boat = s.Obj ("PlayerBoat");
		Animator[] riders = { Add<Animator> (s.Obj ("Boy", boat)), Add<Animator> (s.Obj ("Girl", boat)) };
		Add<PlayerBoatHandler> (boat, ("Characters", riders), ("speedValueMax", 20f));
		GameObject ai = s.Obj ("AIBoat");
		// The AI boat starts 6 units to the side of the player. Once started, it moves along its
		// forward direction at 45 units per second.
		ai.transform.position = new Vector3 (6, 0, 0);
		Add<AIBoatHandler> (ai, ("speed", 45f));

		GameObject camera = s.Obj ("Camera");
		// Four named camera angles, all following the player boat's transform.
		Array angles = Structs (typeof (CameraController), "CameraAngles",
			new (string, object)[] { ("AngleName", "Intro"), ("CameraAngle", boat.transform), ("Distance", 12), ("Height", 4) },
			new (string, object)[] { ("AngleName", "GamePlay"), ("CameraAngle", boat.transform), ("Distance", 10), ("Height", 3) },
			new (string, object)[] { ("AngleName", "LevelComplete"), ("CameraAngle", boat.transform), ("Distance", 8), ("Height", 5) },
			new (string, object)[] { ("AngleName", "LevelFail"), ("CameraAngle", boat.transform), ("Distance", 14), ("Height", 6) });
		Add<CameraController> (camera, ("_CameraAngles", angles), ("rotationDamping", 2f), ("heightDamping", 2f));
		Add<CameraFilterPack_Blur_Bloom> (camera).enabled = false;
		Add<CameraFilterPack_TV_80> (camera).enabled = false;
		Add<CameraFilterPack_TV_Old_Movie> (camera).enabled = false;

		GameObject manager = s.Obj ("GameManager");
		// Builds three season sets, Season1 to Season3, each with its own set object and skybox
		// material.
		Array seasonSets = Structs (typeof (GameManager), "SeasonAssets", Enumerable.Range (1, 3).Select (i => new (string, object)[] {
			("SeasonName", "Season" + i), ("SeasonSet", s.Obj ("Season" + i + "Set")), ("skybox", new Material { name = "Season" + i + "Sky" })
		}).ToArray ());
		// The upgrade table has ten steps, from 10 to 28 in steps of 2. The countdown is 90.
		Add<GameManager> (manager, ("TEXT_GEAR", s.Label ("GearText", manager)), ("TextTime", s.Label ("TimeText", manager)),
			("TextSpeed", s.Label ("SpeedText", manager)), ("seasonAssets", seasonSets), ("countDownSeconds", 90),
			("BoatSpeeedUpgradeVal", new[] { 10, 12, 14, 16, 18, 20, 22, 24, 26, 28 }));

		GamePlayController play = null;
		GameObject hud = s.Obj ("GamePlay");
		// Press calls TestDown and then BtnAccelerationPressed. This is the only button in either
		// scene with a release action.
		Button accelerate = s.Button ("Accelerate", hud, () => { play.TestDown (); play.BtnAccelerationPressed (); }, () => play.TestUp ());
		Button gear = s.Button ("Gear", hud, () => play.BtnGearPress ());
		s.Button ("Nitro", hud, () => play.NitrousPressed ());
		s.Button ("Pause", hud, () => play.PauseBtnPressed ());
		Image[] marks = Enumerable.Range (1, 4).Select (i => s.Picture ("Mark" + i, hud)).ToArray ();
		Image[] help = Enumerable.Range (1, 3).Select (i => s.Picture ("Help" + i, hud)).ToArray ();
		Image boost = s.Picture ("BoostFill", hud);
		// Image defaults to a fill of 1, so the boost bar is emptied here.
		boost.fillAmount = 0;
		// The target panel sits under the root, outside the HUD, and starts hidden.
		GameObject panel = s.Picture ("TargetPanel", null, false).gameObject;
		play = Add<GamePlayController> (hud, ("BtnAcceleration", accelerate), ("strikeObject", s.Picture ("Pointer", hud).gameObject),
			("BtnGearRed", Sprite ("GearRed")), ("BtnGearGreen", Sprite ("GearGreen")), ("BtnGear", gear), ("Marks", marks),
			("TexShiftStatus", new[] { Sprite ("Early"), Sprite ("Perfect"), Sprite ("Late") }), ("TEX_SHIFT_STATUS", s.Picture ("ShiftStatus", hud)),
			("TEX_BOOST_FILL", boost), ("TexCount", s.Label ("Countdown", hud)), ("InstructionImages", help),
			("targetPanal", Add<TargetPanal> (panel)), ("nitroEffect", s.Obj ("NitroEffect", boat)));

		// The pause page is built active; PausePage.Awake hides it. While the page is hidden, Tap
		// refuses Resume.
		GameObject pause = s.Picture ("PausePage", null).gameObject;
		PausePage pausePage = Add<PausePage> (pause);
		s.Button ("Resume", pause, () => pausePage.Close ());

		s.root.SetActive (true);
		return s;
	}
}
