// Replacement for the iTween tweening library (not available here): MoveTo moves an object to the
// "x"/"y"/"z" given over "time" seconds, frame by frame, easing by "easetype".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;
	string ease;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		var tween = (iTween) target.AddComponent(typeof(iTween));
		tween.from = tween.to = target.transform.position;
		if (args.Contains("x")) tween.to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tween.to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) tween.to.z = Convert.ToSingle(args["z"]);
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.ease = args["easetype"] as string;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
		float eased = ease == "easeInCubic" ? t * t * t : ease == "easeOutCubic" ? 1 - (1 - t) * (1 - t) * (1 - t) : t;
		transform.position = from + (to - from) * eased;
		if (t >= 1) Destroy(this);
	}
}
