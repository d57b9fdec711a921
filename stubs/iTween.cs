// Stand-in for iTween, the tween asset: each tween is an iTween component on the tweened object, stepped each frame on scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	float duration, delay, elapsed;
	bool pingPong;
	Func<Action<float>> begin;
	Action<float> apply;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Counts from "from" to "to", calling "onupdate" by name on "onupdatetarget" with an int or a float, as the values are.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		bool isInt = args["from"] is int && args["to"] is int;
		GameObject receiver = (GameObject)args["onupdatetarget"];
		string method = (string)args["onupdate"];
		Add(target, args, () => t => {
			float v = from + (to - from) * t;
			receiver.SendMessage(method, isInt ? (object)(int)Math.Round(v) : v);
		});
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Transform tr = target.transform;
		Vector3 to = (Vector3)args["scale"];
		Add(target, args, () => {
			Vector3 from = tr.localScale;
			return t => tr.localScale = from + (to - from) * t;
		});
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Transform tr = target.transform;
		float to = Convert.ToSingle(args["y"]);
		Add(target, args, () => {
			Vector3 from = tr.localEulerAngles;
			return t => tr.localEulerAngles = new Vector3(from.x, from.y + (to - from.y) * t, from.z);
		});
	}

	static void Add(GameObject target, Hashtable args, Func<Action<float>> begin) {
		iTween tween = target.AddComponent<iTween>();
		// A hash without "time" gives 0 here and an instant finish; iTween defaults to one second.
		tween.duration = Convert.ToSingle(args["time"]);
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.pingPong = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
		tween.begin = begin;
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) {
			return;
		}
		if (apply == null) {
			apply = begin();
		}
		// Progress is linear in scaled time and any "easetype" is ignored, where iTween eases with
		// easeOutExpo by default.
		float t = duration > 0f ? (elapsed - delay) / duration : 1f;
		if (pingPong) {
			float lap = t % 2f;
			apply(lap > 1f ? 2f - lap : lap);
			return;
		}
		apply(Math.Min(t, 1f));
		if (t >= 1f) {
			Destroy(this);
		}
	}
}
