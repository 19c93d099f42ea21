// Small working replacement for the iTween tween library, written from MainMenu's call: MoveTo with
// the keys x, y, z, time, easetype and islocal.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutElastic
	}

	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;
	bool local;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Moves the target from where it is to the given axes over time seconds of frames; an axis
	/// not given stays.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.local = args["islocal"] is true;
		tween.from = tween.local ? target.transform.localPosition : target.transform.position;
		tween.to = new Vector3(args["x"] as float? ?? tween.from.x, args["y"] as float? ?? tween.from.y, args["z"] as float? ?? tween.from.z);
		tween.duration = (float)args["time"];
		tween.ease = args["easetype"] as EaseType? ?? EaseType.linear;
	}

	void Update()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, duration);
		float t = elapsed / duration;
		Vector3 at = from + (to - from) * (ease == EaseType.easeOutElastic ? OutElastic(t) : t);
		if (local)
		{
			transform.localPosition = at;
		}
		else
		{
			transform.position = at;
		}
		enabled = elapsed < duration;
	}

	/// <summary>
	/// Overshoots and settles at 1, a decaying sine of period 0.3.
	/// </summary>
	static float OutElastic(float t) => t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
}
