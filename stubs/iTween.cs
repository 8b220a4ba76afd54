// Stand-in for the iTween animation add-on: the scale tweens that the scripts call, eased on the target's localScale.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutBack, easeInBack, easeOutExpo, spring }

	Vector3 from, to;
	float duration, elapsed;
	EaseType easeType;
	string onComplete;
	bool running;

	/// <summary>Keys and values in turns; keys are matched without regard to case.</summary>
	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			h [args [i].ToString ().ToLowerInvariant ()] = args [i + 1];
		}
		return h;
	}

	/// <summary>Jumps to "scale" and eases back to the scale the target rests at.</summary>
	public static void ScaleFrom (GameObject target, Hashtable args) {
		iTween old = target.GetComponent<iTween> ();
		Launch (target, args, (Vector3)args ["scale"], old && old.running ? old.to : target.transform.localScale);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch (target, args, target.transform.localScale, (Vector3)args ["scale"]);
	}

	static void Launch (GameObject target, Hashtable args, Vector3 from, Vector3 to) {
		iTween t = target.GetComponent<iTween> () ?? target.AddComponent<iTween> ();
		t.from = from;
		t.to = to;
		t.duration = Convert.ToSingle (args ["time"] ?? 1f);
		t.easeType = args ["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
		t.onComplete = args ["oncomplete"] as string;
		t.elapsed = 0;
		t.running = true;
		target.transform.localScale = from;
	}

	void Update () {
		if (!running) {
			return;
		}
		elapsed += Time.deltaTime;
		float k = duration > 0 ? Math.Min (elapsed / duration, 1f) : 1f;
		transform.localScale = from + (to - from) * Ease (k);
		if (k >= 1f) {
			transform.localScale = to;
			running = false;
			if (onComplete != null) {
				foreach (MonoBehaviour c in gameObject.components.OfType<MonoBehaviour> ()) {
					Engine.Send (c, onComplete);
				}
			}
		}
	}

	float Ease (float t) {
		const float back = 1.7f;
		switch (easeType) {
		case EaseType.easeOutBack:
			t -= 1;
			return t * t * ((back + 1) * t + back) + 1;
		case EaseType.easeInBack:
			return t * t * ((back + 1) * t - back);
		case EaseType.spring:
			// A damped wobble that settles on 1.
			return 1 - MathF.Cos (t * MathF.PI * 2.5f) * (1 - t) * (1 - t);
		default:
			return t >= 1 ? 1 : 1 - MathF.Pow (2, -10 * t);
		}
	}
}
