// Stand-in for the iTween plug-in: a small working replacement of the calls the game makes. Each
// tween is a component on the moved object that, after "delay", moves or scales the axes given to
// their values over "time", then sends "oncomplete" to "oncompletetarget" (default: that object).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }

	Hashtable args;
	bool scale;
	bool running;
	Vector3 from;
	float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool scale) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
	}

	float number(string key) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0f;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Math.Min((elapsed - number("delay")) / number("time"), 1f);
		if (t < 0) return;
		Vector3 now = scale ? transform.localScale : transform.position;
		if (!running) {
			from = now;
			running = true;
		}
		// Back easing overshoots past one end of the path before settling.
		float s = 1.70158f, u = t - 1;
		float eased = (EaseType)args["easeType"] == EaseType.easeInBack ? t * t * ((s + 1) * t - s) : u * u * ((s + 1) * u + s) + 1;
		for (int i = 0; i < 3; i++) {
			string axis = "xyz".Substring(i, 1);
			if (args.ContainsKey(axis))
				now[i] = from[i] + (number(axis) - from[i]) * eased;
		}
		if (scale) transform.localScale = now; else transform.position = now;
		if (t < 1) return;
		Destroy(this);
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (args.ContainsKey("oncomplete"))
			target.SendMessage((string)args["oncomplete"]);
	}
}
