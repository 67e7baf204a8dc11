// The start: plays one scene of the game on the Unity stand-in, with typed commands on standard input.
// Usage: dotnet run --project example -- <Scene>
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Invariant culture, so that numbers like "0.5" parse and convert the same way whatever the
	/// machine's locale is, even where a comma is the decimal mark.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine("usage: dotnet run --project example -- <Scene>   scenes: " + string.Join(" ", Scenes.Names));
			return 1;
		}
		// The builders must be registered with EngineHost before the first LoadScene can find the
		// scene named in args[0].
		Scenes.RegisterAll();
		// Subscribed before loading, so output produced while the scene is built is printed too.
		EngineHost.Output += Console.WriteLine;
		EngineHost.LoadScene(args[0]);
		string line;
		// Reads until standard input ends. Blank lines and lines starting with # are skipped, and
		// every other line is echoed with "> " before it runs.
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			if (line == "quit")
				break;
			// A failing command is printed with "! " and the loop goes on. It may fail on a
			// missing word, a number that will not parse, or an object that cannot be found.
			try { Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
		return 0;
	}

	public static void Command(string[] w)
	{
		// w always has at least one word when called from Main, because empty lines are skipped
		// there.
		switch (w[0])
		{
		case "wait": EngineHost.Run(F(w[1])); break;
		// The button is held down across three steps and released on a fourth, so the press and
		// the release fall on separate frames.
		case "click":
			Aim(w);
			EngineHost.SetMouseButton(0, true);
			for (int i = 0; i < 3; i++) EngineHost.Step();
			EngineHost.SetMouseButton(0, false);
			EngineHost.Step();
			break;
		// down, move and up split a drag: down aims and presses, move aims and leaves the button
		// as it is, and up releases without aiming.
		case "down": Aim(w); EngineHost.SetMouseButton(0, true); EngineHost.Step(); break;
		case "move": Aim(w); EngineHost.Step(); break;
		case "up": EngineHost.SetMouseButton(0, false); EngineHost.Step(); break;
		// The key name is matched case-insensitively, so "space" and "Space" give the same
		// KeyCode.
		case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); EngineHost.Step(); break;
		case "tilt":
			// Sets every HingeJoint in the scene to the given angle. In RopeWalk that is the hinge
			// on Pippi_Pivot.
			foreach (HingeJoint h in UnityEngine.Object.FindObjectsOfType(typeof(HingeJoint)))
				h.angle = F(w[1]);
			EngineHost.Step();
			break;
		case "send":
			GameObject target = Find(w[1]);
			// With a fourth word, that word is converted by EventArg and passed as the message's
			// argument. Any words after it are ignored.
			if (w.Length > 3) target.SendMessage(w[2], EventArg(target, w[2], w[3])); else target.SendMessage(w[2]);
			EngineHost.Step();
			break;
		case "load": EngineHost.LoadScene(w[1]); break;
		case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
		case "platform": EngineHost.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true); break;
		// The rest of the words are joined again, so paths with spaces work, as in "show Main
		// Camera".
		case "show": Show(Find(string.Join(" ", w, 1, w.Length - 1))); break;
		default: Console.WriteLine("! unknown command " + w[0]); break;
		}
	}

	static float F(string s) { return float.Parse(s, Inv); }

	// An animation event hands its parameter over in the type the receiving method takes (int, float or string).
	static object EventArg(GameObject go, string method, string arg)
	{
		// Walks each MonoBehaviour's class chain, stopping before MonoBehaviour itself, and looks
		// at its declared methods of any visibility. The first one named `method` with one
		// parameter sets the type, so "3" becomes the int 3. If nothing matches, the string is
		// passed as it is.
		foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length == 1)
						return Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, Inv);
		return arg;
	}

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		// A missing object becomes an exception that Main prints, rather than a null that fails
		// later.
		if (go == null)
			throw new Exception("no active object " + path);
		return go;
	}

	// Moves the pointer to X Y (screen pixels) or to the screen point of the object at PATH.
	static void Aim(string[] w)
	{
		// With only the verb, the pointer stays where it is. With three or more words, w[1] and
		// w[2] are pixels. With two words, the object's world position is projected through
		// Camera.main.
		if (w.Length < 2)
			return;
		if (w.Length > 2)
			EngineHost.MousePosition = new Vector3(F(w[1]), F(w[2]), 0);
		else
			EngineHost.MousePosition = Camera.main.WorldToScreenPoint(Find(w[1]).transform.position);
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + " position " + go.transform.position + " active " + go.active
			+ (go.renderer != null ? " renderer " + (go.renderer.enabled ? "on" : "off") : "")
			+ (go.GetComponent<ParticleSystem>() != null ? " emission " + (go.GetComponent<ParticleSystem>().enableEmission ? "on" : "off") : "")
			+ (go.GetComponent<TextMesh>() != null ? " text \"" + go.GetComponent<TextMesh>().text + "\"" : ""));
		// One line per component, listing the public instance fields declared on its own class;
		// inherited fields are left out.
		foreach (Component c in go.GetComponents<Component>())
		{
			string fields = "";
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				fields += " " + f.Name + "=" + Text(f.GetValue(c));
			Console.WriteLine("  " + c.GetType().Name + fields);
		}
	}

	// A list or dictionary shows its items.
	static string Text(object value)
	{
		// A string is not an ICollection, so it prints as is. A null value prints as an empty
		// string through the concatenation. A dictionary prints its pairs.
		System.Collections.ICollection items = value as System.Collections.ICollection;
		if (items == null)
			return "" + value;
		string s = "";
		foreach (object item in items)
			s += (s.Length == 0 ? "" : ", ") + item;
		return "{" + s + "}";
	}
}
