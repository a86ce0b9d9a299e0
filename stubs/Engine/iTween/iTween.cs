// Stand-in for iTween (global iTween): Hashtable-driven tweens, each an iTween component on the tweened GameObject, callbacks by name through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only eight of iTween's ease types are here. An easetype string naming any other one, which
	/// iTween accepts, makes Enum.Parse in Launch throw.
	/// </summary>
	public enum EaseType
	{
		easeInQuad,
		easeInCubic,
		easeOutExpo,
		easeInCirc,
		linear,
		easeOutBounce,
		easeInOutBack,
		easeOutElastic
	}

	static readonly List<iTween> running = new List<iTween>();

	string kind;
	Hashtable args;
	string tweenName;
	float time;
	float delay;
	EaseType easeType;
	bool realTime;
	bool isLocal;
	bool from;
	bool started;
	bool done;
	float waited;
	float elapsed;
	Vector3[] points;
	Vector3 start;
	Vector3 end;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2)
		{
			hashTable.Add(args[i], args[i + 1]);
		}
		return hashTable;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value", false);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", false);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", true);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", false);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, "shake", false);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in running.ToArray())
		{
			if (tween.gameObject == target)
			{
				tween.Dispose();
			}
		}
	}

	public static void StopByName(string name)
	{
		foreach (iTween tween in running.ToArray())
		{
			if (tween.tweenName == name)
			{
				tween.Dispose();
			}
		}
	}

	// Defaults as iTween has them: time 1 s, no delay, easeOutExpo, world space, scaled time.
	static void Launch(GameObject target, Hashtable args, string kind, bool from)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = from;
		tween.tweenName = args["name"] as string;
		// Only "time" sets the length. The stub never reads iTween's "speed" or "looptype"
		// options, so every tween runs once and ends. It also never sends an "onstart" callback,
		// unlike iTween.
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.realTime = Flag(args, "ignoretimescale");
		tween.isLocal = Flag(args, "islocal");
		object ease = args["easetype"];
		tween.easeType = ease is EaseType ? (EaseType)ease : ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true) : EaseType.easeOutExpo;
		running.Add(tween);
	}

	void Update()
	{
		if (done)
		{
			return;
		}
		float deltaTime = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			waited += deltaTime;
			if (waited < delay)
			{
				return;
			}
			started = true;
			Begin();
			deltaTime = waited - delay;
		}
		elapsed += deltaTime;
		if (elapsed < time)
		{
			float fraction = elapsed / time;
			float eased = kind == "shake" ? fraction : Ease(easeType, fraction);
			Apply(eased, fraction);
			Callback("onupdate", kind == "value" ? (object)Value(eased) : null);
			return;
		}
		Apply(1f, 1f);
		Callback("onupdate", kind == "value" ? (object)Value(1f) : null);
		Callback("oncomplete", args["oncompleteparams"]);
		Dispose();
	}

	void OnDestroy()
	{
		running.Remove(this);
	}

	void Dispose()
	{
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	// Reads the start values when the tween starts (after its delay); a newer tween of the same kind on this object stops the older ones.
	void Begin()
	{
		foreach (iTween other in running.ToArray())
		{
			if (other != this && other.gameObject == gameObject && other.kind == kind && other.started && kind != "value")
			{
				other.Dispose();
			}
		}
		Transform t = transform;
		switch (kind)
		{
		case "move":
			start = isLocal ? t.localPosition : t.position;
			if (args["path"] is Vector3[])
			{
				Vector3[] path = (Vector3[])args["path"];
				points = new Vector3[path.Length + 1];
				points[0] = start;
				Array.Copy(path, 0, points, 1, path.Length);
				return;
			}
			end = Target("position", start);
			break;
		case "scale":
			start = t.localScale;
			end = Target("scale", start);
			if (from)
			{
				Vector3 swap = start;
				start = end;
				end = swap;
				t.localScale = start;
			}
			break;
		case "rotate":
			start = isLocal ? t.localEulerAngles : t.rotation.eulerAngles;
			end = Target("rotation", start);
			end = new Vector3(start.x + Turn(start.x, end.x), start.y + Turn(start.y, end.y), start.z + Turn(start.z, end.z));
			break;
		case "shake":
			start = isLocal ? t.localPosition : t.position;
			end = Target("amount", Vector3.zero);
			break;
		}
	}

	void Apply(float eased, float fraction)
	{
		Transform t = transform;
		switch (kind)
		{
		case "move":
			Vector3 position = points != null ? Path(eased) : start + (end - start) * eased;
			if (isLocal)
			{
				t.localPosition = position;
			}
			else
			{
				t.position = position;
			}
			break;
		case "scale":
			t.localScale = start + (end - start) * eased;
			break;
		case "rotate":
			Vector3 angles = start + (end - start) * eased;
			if (isLocal)
			{
				t.localEulerAngles = angles;
			}
			else
			{
				t.rotation = Quaternion.Euler(angles);
			}
			break;
		case "shake":
			// A random offset within the amount, shrinking to nothing at the end, which puts the object back.
			float size = 1f - fraction;
			Vector3 offset = new Vector3(UnityEngine.Random.Range(-end.x, end.x), UnityEngine.Random.Range(-end.y, end.y), UnityEngine.Random.Range(-end.z, end.z)) * size;
			if (isLocal)
			{
				t.localPosition = start + offset;
			}
			else
			{
				t.position = start + offset;
			}
			break;
		}
	}

	float Value(float eased)
	{
		float a = Number(args, "from", 0f);
		float b = Number(args, "to", 0f);
		return a + (b - a) * eased;
	}

	// The Vector3 under the key, else the current value; then "x", "y", "z" override single axes.
	Vector3 Target(string key, Vector3 current)
	{
		// Only a Vector3 is taken under the key. iTween also accepts a Transform for a position or
		// rotation target, but here that is ignored and the current value is kept.
		Vector3 v = args[key] is Vector3 ? (Vector3)args[key] : current;
		v.x = Number(args, "x", v.x);
		v.y = Number(args, "y", v.y);
		v.z = Number(args, "z", v.z);
		return v;
	}

	// Catmull-Rom curve through the start and every path point, each stretch taking an equal share of the time.
	Vector3 Path(float eased)
	{
		int sections = points.Length - 1;
		int i = Math.Min((int)(eased * sections), sections - 1);
		float u = eased * sections - i;
		Vector3 a = points[Math.Max(i - 1, 0)];
		Vector3 b = points[i];
		Vector3 c = points[i + 1];
		Vector3 d = points[Math.Min(i + 2, sections)];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	void Callback(string key, object parameter)
	{
		string method = args[key] as string;
		if (method == null)
		{
			return;
		}
		GameObject target = args[key + "target"] as GameObject;
		if (target == null)
		{
			target = gameObject;
		}
		target.SendMessage(method, parameter, SendMessageOptions.DontRequireReceiver);
	}

	static float Turn(float from, float to)
	{
		float delta = (to - from) % 360f;
		if (delta > 180f)
		{
			delta -= 360f;
		}
		else if (delta < -180f)
		{
			delta += 360f;
		}
		return delta;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args[key] == null ? fallback : Convert.ToSingle(args[key]);
	}

	static bool Flag(Hashtable args, string key)
	{
		return args[key] != null && (bool)args[key];
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.linear:
			return t;
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeInCubic:
			return t * t * t;
		case EaseType.easeInCirc:
			return 1f - (float)Math.Sqrt(1f - t * t);
		case EaseType.easeOutBounce:
			return Bounce(t);
		case EaseType.easeInOutBack:
			float s = 1.70158f * 1.525f;
			t *= 2f;
			if (t < 1f)
			{
				return 0.5f * (t * t * ((s + 1f) * t - s));
			}
			t -= 2f;
			return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
		case EaseType.easeOutElastic:
			if (t <= 0f || t >= 1f)
			{
				return t;
			}
			return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t - 0.075) * (2.0 * Math.PI) / 0.3) + 1.0);
		default:
			return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
		}
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
