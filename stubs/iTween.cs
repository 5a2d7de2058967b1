// Stand-in for iTween, a tween library that is not served: MoveTo, RotateTo, ScaleFrom and
// RotateFrom tween an object's position, angles or scale over "time" after "delay" ("islocal" for
// the local values). Each tween is an iTween component that goes when done; one that starts stops
// the others of its kind on that object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo }

	string kind;
	bool from, islocal, running;
	Hashtable args;
	float time, delay, elapsed;
	Vector3 start, end;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) { table[args[i]] = args[i + 1]; }
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", false, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", false, args); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, "rotate", true, args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", true, args); }

	static void Launch(GameObject target, string kind, bool from, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.args = args;
		tween.islocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.time = Value("time", args, 1);
		tween.delay = Value("delay", args, 0);
	}

	static float Value(string key, Hashtable args, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Current
	{
		get
		{
			if (kind == "move") { return islocal ? transform.localPosition : transform.position; }
			if (kind == "rotate") { return islocal ? transform.localEulerAngles : transform.eulerAngles; }
			return transform.localScale;
		}
		set
		{
			if (kind == "move") { if (islocal) { transform.localPosition = value; } else { transform.position = value; } }
			else if (kind == "rotate") { if (islocal) { transform.localEulerAngles = value; } else { transform.eulerAngles = value; } }
			else { transform.localScale = value; }
		}
	}

	void Begin()
	{
		foreach (iTween other in gameObject.components.OfType<iTween>().Where(t => t != this && t.running && t.kind == kind).ToList())
		{
			Destroy(other);
		}
		running = true;
		start = Current;
		Vector3 given = new Vector3(Value("x", args, start.x), Value("y", args, start.y), Value("z", args, start.z));
		end = from ? start : given;
		if (from) { start = given; }
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) { return; }
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		// With no "easetype" entry, or any name but easeOutExpo, this stub moves linearly; iTween
		// itself eases with easeOutExpo when none is given and has many more curves.
		float e = t >= 1 || !("easeOutExpo".Equals(args["easetype"] == null ? null : args["easetype"].ToString())) ? t : 1 - (float)Math.Pow(2, -10 * t);
		Current = kind == "rotate"
			? new Vector3(Mathf.LerpAngle(start.x, end.x, e), Mathf.LerpAngle(start.y, end.y, e), Mathf.LerpAngle(start.z, end.z, e))
			: Vector3.Lerp(start, end, e);
		if (t >= 1) { Destroy(this); }
	}
}
