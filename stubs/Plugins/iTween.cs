// Stand-in for the iTween tweening plug-in: each tween is an iTween component on its target, advanced every Update.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	const float Pi = (float)Math.PI;

	/// <summary>
	/// Only seven ease types exist in this stub, where iTween has many more (such as easeInQuad),
	/// so parsing any other ease name throws here.
	/// </summary>
	public enum EaseType { linear, easeOutSine, easeInOutSine, easeOutExpo, easeInBack, easeOutElastic, easeInOutElastic }

	// The kind of tween ("move", "scale", "rotate", "color", "punchscale"); a starting tween stops a running one of its kind.
	string kind;
	Hashtable args;
	float delay, time, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	bool running, stopped;

	Vector3 fromVector, toVector;
	Renderer[] renderers;
	Color[] fromColors, toColors;

	/// <summary>Builds the argument table: name/value pairs, names matched without regard to case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	/// <summary>Nothing to prepare in the stand-in.</summary>
	public static void Init(GameObject target)
	{
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", args); }

	/// <summary>Stops every tween on the object (running or still waiting for its delay).</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Dispose();
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		Hashtable table = new Hashtable();
		foreach (DictionaryEntry entry in args)
			table[((string)entry.Key).ToLowerInvariant()] = entry.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = table;
		// Only "time" sets the length in this stub; "speed", "looptype" and "oncompleteparams" are
		// ignored, unlike iTween, which honours them. So loops never repeat, and the completion
		// message always carries null.
		tween.time = table.Contains("time") ? Convert.ToSingle(table["time"]) : 1f;
		tween.delay = table.Contains("delay") ? Convert.ToSingle(table["delay"]) : 0f;
		if (table.Contains("easetype"))
		{
			object ease = table["easetype"];
			tween.easeType = ease is EaseType ? (EaseType)ease : (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
		}
		// Without a delay the tween starts from the object's state at the call, as the caller sees it.
		if (tween.delay <= 0f)
			tween.Begin();
	}

	void Update()
	{
		if (stopped)
			return;
		elapsed += Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay - 0.0001f)
				return;
			elapsed -= delay;
			Begin();
			if (stopped)
				return;
		}
		Advance();
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.running && !other.stopped && other.kind == kind)
				other.Dispose();
		Transform t = transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		switch (kind)
		{
		case "move":
			fromVector = local ? t.localPosition : t.position;
			toVector = Target(fromVector, "position");
			break;
		case "scale":
			fromVector = t.localScale;
			toVector = Target(fromVector, "scale");
			break;
		case "rotate":
			fromVector = local ? t.localRotation.eulerAngles : t.rotation.eulerAngles;
			toVector = Target(fromVector, "rotation");
			// Turn the short way round on each axis.
			toVector = new Vector3(fromVector.x + ShortAngle(toVector.x - fromVector.x),
				fromVector.y + ShortAngle(toVector.y - fromVector.y),
				fromVector.z + ShortAngle(toVector.z - fromVector.z));
			break;
		case "punchscale":
			fromVector = t.localScale;
			toVector = (Vector3)args["amount"];
			break;
		case "color":
			// The renderer materials of the object and its children.
			renderers = GetComponentsInChildren<Renderer>();
			fromColors = new Color[renderers.Length];
			toColors = new Color[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
				Color c = renderers[i].material.color;
				fromColors[i] = c;
				if (args.Contains("r")) c.r = Convert.ToSingle(args["r"]);
				if (args.Contains("g")) c.g = Convert.ToSingle(args["g"]);
				if (args.Contains("b")) c.b = Convert.ToSingle(args["b"]);
				if (args.Contains("a")) c.a = Convert.ToSingle(args["a"]);
				// FadeTo's target alpha is read only from "alpha" here; iTween also takes
				// "amount", which this stub ignores, leaving the colour unchanged.
				if (args.Contains("alpha")) c.a = Convert.ToSingle(args["alpha"]);
				toColors[i] = c;
			}
			break;
		}
		if (time <= 0f)
			Advance();
	}

	Vector3 Target(Vector3 from, string vectorKey)
	{
		Vector3 to = args.Contains(vectorKey) ? (Vector3)args[vectorKey] : from;
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
		return to;
	}

	static float ShortAngle(float delta)
	{
		delta %= 360f;
		if (delta > 180f) delta -= 360f;
		if (delta < -180f) delta += 360f;
		return delta;
	}

	void Advance()
	{
		bool done = elapsed >= time - 0.0001f;
		float p = done ? 1f : elapsed / time;
		float e = done ? 1f : Ease(easeType, p);
		Transform t = transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		switch (kind)
		{
		case "move":
			if (local) t.localPosition = Lerp(fromVector, toVector, e);
			else t.position = Lerp(fromVector, toVector, e);
			break;
		case "scale":
			t.localScale = Lerp(fromVector, toVector, e);
			break;
		case "rotate":
			if (local) t.localRotation = Quaternion.Euler(Lerp(fromVector, toVector, e));
			else t.rotation = Quaternion.Euler(Lerp(fromVector, toVector, e));
			break;
		case "punchscale":
			// A swing of the full amount that dies away, back to the start scale at the end.
			float swing = done ? 0f : (float)Math.Sin(p * Pi * 3f) * (1f - p);
			t.localScale = Lerp(fromVector, fromVector + toVector, swing);
			break;
		case "color":
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[i] == null)
					continue;
				Color a = fromColors[i], b = toColors[i];
				renderers[i].material.color = new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
			}
			break;
		}
		if (done)
			Complete();
	}

	void Complete()
	{
		Dispose();
		string message = args.Contains("oncomplete") ? (string)args["oncomplete"] : null;
		if (string.IsNullOrEmpty(message))
			return;
		GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (receiver != null)
			receiver.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		stopped = true;
		running = false;
		Destroy(this);
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}

	/// <summary>The easing curves, progress 0..1 to eased 0..1 (elastic and back go past the ends).</summary>
	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
		case EaseType.easeOutSine:
			return (float)Math.Sin(t * Pi * 0.5f);
		case EaseType.easeInOutSine:
			return 0.5f - 0.5f * (float)Math.Cos(t * Pi);
		case EaseType.easeOutExpo:
			return 1f - (float)Math.Pow(2f, -10f * t);
		case EaseType.easeInBack:
			const float s = 1.70158f;
			return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutElastic:
		{
			const float period = 0.3f;
			if (t <= 0f) return 0f;
			return (float)Math.Pow(2f, -10f * t) * (float)Math.Sin((t - period / 4f) * 2f * Pi / period) + 1f;
		}
		case EaseType.easeInOutElastic:
		{
			const float period = 0.45f;
			if (t <= 0f) return 0f;
			float u = t * 2f - 1f;
			float wave = (float)Math.Sin((u - period / 4f) * 2f * Pi / period);
			if (u < 0f)
				return -0.5f * (float)Math.Pow(2f, 10f * u) * wave;
			return 0.5f * (float)Math.Pow(2f, -10f * u) * wave + 1f;
		}
		default:
			return t;
		}
	}
}
