// Builds the menu or the race scene, then takes one command a line from stdin until the input ends.
using System;
using System.Globalization;
using UnityEngine;

Scene scene = Scene.Load (args.Length > 0 ? args [0] : "menu");
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	string arg = words.Length > 1 ? words [1] : string.Empty;
	switch (words.Length > 0 ? words [0] : string.Empty) {
	case "wait":
		Engine.Run (float.Parse (arg, CultureInfo.InvariantCulture));
		break;
	case "press":
		scene.Press (arg);
		break;
	case "release":
		scene.Release (arg);
		break;
	case "load":
		scene = Scene.Load (arg);
		break;
	case "show":
		Console.WriteLine (scene.Show ());
		break;
	case "":
		break;
	default:
		Console.WriteLine ("commands: wait S, press NAME, release NAME, load menu|race, show");
		break;
	}
}
// The end of input unloads the scene, which saves the data.
Engine.Clear ();
