using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a cleared engine, with its save in a fresh folder and the console captured.
/// </summary>
public abstract class SceneTest : IDisposable {
	readonly StringWriter log = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected SceneTest () {
		Engine.Clear ();
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		GlobalVariables.SelectedCharacter = GameCharacters.Boy;
		GlobalVariables.CurrentSeason = 1;
		GameStates.currentState = GAME_STATE.GAME_PLAY;
		Console.SetOut (log);
	}

	public void Dispose () {
		Engine.Clear ();
		Console.SetOut (console);
	}

	protected string Log { get { return log.ToString (); } }

	protected static GameData Data { get { return GameDataHandler.Instance.GameData; } }

	protected static string[] Screen (Scene s) {
		return s.Show ().Split (Environment.NewLine);
	}

	protected static float Scale (Scene s, string name) {
		return s.Find (name).transform.localScale.x;
	}

	/// <summary>Holds the throttle 1.43 s, so that the pointer is back in the green when the launch is graded.</summary>
	protected static void Launch (Scene s) {
		s.Press ("Accelerate");
		Engine.Run (1.43f);
		s.Release ("Accelerate");
		Engine.Run (0.6f);
	}
}
