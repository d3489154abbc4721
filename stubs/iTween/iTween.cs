// Stand-in for the iTween animation asset: ShakePosition, MoveTo and RotateBy really move the object over
// "time" after "delay" (pingPong loops), and the "onComplete" message is sent to the object at the end.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutExpo, easeInOutBack, easeOutExpo }

	string kind;
	Hashtable args;
	float elapsed, time = 1, delay;
	bool islocal, pingPong, running;
	Vector3 origin, goal;
	Quaternion startRotation;
	EaseType ease = EaseType.easeOutExpo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// With an odd number of arguments this stub drops the last unpaired one, unlike iTween's
		// Hash, which logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Empty in this stub, unlike iTween, whose Init starts a zero-length tween on the target so
	/// that later tweens start without a hitch.
	/// </summary>
	public static void Init(GameObject target) { }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args.Contains("time")) t.time = System.Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = System.Convert.ToSingle(args["delay"]);
		t.islocal = args.Contains("islocal") && (bool)args["islocal"];
		t.pingPong = "pingPong".Equals(args["loopType"]);
		if (args["easeType"] is EaseType e) t.ease = e;
		else if (args["easeType"] is string s) t.ease = (EaseType)System.Enum.Parse(typeof(EaseType), s);
	}

	float Number(string key) { return System.Convert.ToSingle(args[key]); }
	/// <summary>The "x", "y" and "z" arguments, 0 where one is not given.</summary>
	Vector3 XYZ() { return new Vector3(args.Contains("x") ? Number("x") : 0, args.Contains("y") ? Number("y") : 0, args.Contains("z") ? Number("z") : 0); }
	Vector3 Position { get { return islocal ? transform.localPosition : transform.position; } set { if (islocal) transform.localPosition = value; else transform.position = value; } }

	void Begin()
	{
		running = true;
		origin = Position;
		startRotation = transform.localRotation;
		goal = origin;
		if (kind == "move")
		{
			if (args.Contains("x")) goal.x = Number("x");
			if (args.Contains("y")) goal.y = Number("y");
			if (args.Contains("z")) goal.z = Number("z");
		}
		if (kind == "rotate") goal = XYZ() * 360;
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		float p = Mathf.Clamp01(elapsed / time);
		if (kind == "shake")
		{
			Vector3 amount = XYZ() * (1 - p);
			Position = p < 1 ? origin + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) : origin;
		}
		else
		{
			float e = Ease(p);
			if (kind == "move") Position = Vector3.Lerp(origin, goal, e);
			else transform.localRotation = startRotation * Quaternion.Euler(goal * e);
		}
		if (p < 1) return;
		if (pingPong)
		{
			elapsed = 0;
			if (kind == "move") { Vector3 o = origin; origin = goal; goal = o; }
			if (kind == "rotate") { startRotation = transform.localRotation; goal = -goal; }
			return;
		}
		Destroy(this);
		if (args.Contains("onComplete")) gameObject.SendMessage((string)args["onComplete"]);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutExpo:
				if (t <= 0 || t >= 1) return t;
				return t < 0.5f ? (float)System.Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)System.Math.Pow(2, -20 * t + 10)) / 2;
			case EaseType.easeInOutBack:
				const float c = 1.70158f * 1.525f;
				return t < 0.5f ? (2 * t) * (2 * t) * ((c + 1) * 2 * t - c) / 2 : ((2 * t - 2) * (2 * t - 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2;
			default: return t >= 1 ? 1 : 1 - (float)System.Math.Pow(2, -10 * t);
		}
	}
}
