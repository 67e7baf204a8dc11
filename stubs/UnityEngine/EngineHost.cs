// Stand-in for the Unity engine's player loop and scene loading: the host's side (scenes, frames, input, output).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Every Debug line, sound, animation and level load, as one line.
		public static event Action<string> Output;
		// "sound NAME" / "anim NAME" for each one played.
		public static readonly List<string> Played = new List<string>();
		// Every LogError message, exceptions caught in callbacks and coroutines included.
		public static readonly List<string> Errors = new List<string>();

		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsEditor;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		internal static List<string> sceneNames = new List<string>();
		internal static string pendingLevel;
		internal static double time;
		// The frame being run, or the last one run between frames.
		static int frame;
		static bool holdAwake, endOfFrame;
		// Unity sends OnLevelWasLoaded on loads after the first scene only.
		static bool loadedOnce;
		static List<Component> pendingStarts = new List<Component>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Report(string line)
		{
			if (Output != null) Output(line);
		}

		public static Vector3 MousePosition { get { return Input.mouse; } set { Input.mouse = value; } }

		public static void SetMouseButton(int button, bool down) { Input.buttons[button] = down; }

		// Down for the next frame only.
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

		// The builder makes the scene's objects; registration order gives Application.loadedLevel.
		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		// Loads now what Application.LoadLevel loads at the end of the frame.
		public static void LoadScene(string name)
		{
			// A kept object since placed under a scene object is not lost with it: it goes back to the top.
			foreach (GameObject go in objects.ToArray())
				if (go.kept && !go.destroyed && (object)go.transform.parent != null && !go.transform.root.gameObject.kept) go.transform.parent = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && (object)go.transform.parent == null && !go.kept) DestroyNow(go);
			Action build;
			bool known = scenes.TryGetValue(name, out build);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneNames.IndexOf(name);
			Report("level " + name);
			if (!known) Debug.LogWarning("No scene named " + name + " is registered: it loads empty");
			holdAwake = true;
			try
			{
				if (known) build();
			}
			finally
			{
				holdAwake = false;
			}
			foreach (GameObject go in objects.ToArray())
				Activate(go);
			if (loadedOnce)
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
						if (c.awoken && !c.destroyed && go.activeInHierarchy) Invoke(c, "OnLevelWasLoaded", Application.loadedLevel);
			loadedOnce = true;
		}

		// One frame: Starts, FixedUpdate, physics, Update, coroutines, LateUpdate, end-of-frame coroutines,
		// destroys that are due, a level load asked for.
		public static void Step()
		{
			frame++;
			for (bool ran = true; ran; )
			{
				ran = false;
				foreach (Component c in pendingStarts.ToArray())
				{
					if (c.destroyed) pendingStarts.Remove(c);
					else if (Runs(c))
					{
						pendingStarts.Remove(c);
						c.started = true;
						Invoke(c, "Start", null);
						ran = true;
					}
				}
			}
			CallAll("FixedUpdate");
			Physics.Simulate(Time.fixedDeltaTime);
			CallAll("Update");
			RunRoutines();
			CallAll("LateUpdate");
			endOfFrame = true;
			RunRoutines();
			endOfFrame = false;
			for (bool found = true; found; )
			{
				List<KeyValuePair<Object, double>> due = doomed.FindAll(d => d.Value <= time + 1e-6);
				doomed.RemoveAll(d => d.Value <= time + 1e-6);
				foreach (KeyValuePair<Object, double> d in due)
					DestroyNow(d.Key);
				found = due.Count > 0;
			}
			Input.EndFrame();
			time += Time.fixedDeltaTime;
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadScene(name);
			}
		}

		// Frames until that much game time has passed.
		public static void Run(float seconds)
		{
			double end = time + seconds - 1e-6;
			while (time < end) Step();
		}

		// A fresh engine: objects dropped without callbacks, scenes, prefabs, prefs, time, gravity, input and logs cleared.
		public static void Reset()
		{
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					c.destroyed = true;
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			pendingStarts.Clear();
			scenes.Clear();
			sceneNames.Clear();
			pendingLevel = null;
			loadedOnce = false;
			time = 0;
			frame = 0;
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			Platform = RuntimePlatform.WindowsEditor;
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			Input.mouse = Vector3.zero;
			Input.lastMouseX = 0f;
			Input.buttons = new bool[3];
			Input.buttonsBefore = new bool[3];
			Input.keysDown.Clear();
			Played.Clear();
			Errors.Clear();
			Resources.Clear();
			PlayerPrefs.Clear();
		}

		static bool Runs(Component c)
		{
			Behaviour b = c as Behaviour;
			return c.gameObject.activeInHierarchy && ((object)b == null || b.enabled);
		}

		static void CallAll(string methodName)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c.started && !c.destroyed && Runs(c)) Invoke(c, methodName, null);
		}

		// Awake (then OnEnable) for the components not yet awake on the active part of the hierarchy;
		// held back while a scene builder runs.
		internal static void Activate(GameObject go)
		{
			if (holdAwake || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				Wake(c);
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (holdAwake || c.awoken || c.dying || c.destroyed || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			Invoke(c, "Awake", null);
			Behaviour b = c as Behaviour;
			if ((object)b == null || b.enabled) Invoke(c, "OnEnable", null);
			pendingStarts.Add(c);
		}

		internal static List<GameObject> Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, all);
			return all;
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed || o.dying) return;
			o.dying = true;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if ((object)go != null)
			{
				List<GameObject> all = Collect(go, new List<GameObject>());
				foreach (GameObject g in all)
				{
					g.dying = true;
					foreach (Component c in g.components)
						c.dying = true;
				}
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						Goodbye(c);
				Transform parent = go.transform.parent;
				if ((object)parent != null) parent.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components)
						c.destroyed = true;
				}
			}
			else if ((object)component != null)
			{
				if (component is Transform) return;
				Goodbye(component);
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
			else
				o.destroyed = true;
		}

		// OnDestroy, once, for a component that was awake.
		static void Goodbye(Component c)
		{
			if (!c.awoken) return;
			c.awoken = false;
			Invoke(c, "OnDestroy", null);
		}

		// A method by name on the class or its bases, public or private.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// Calls the method if the component has it (a coroutine method starts as a coroutine);
		// an exception is logged and the frame goes on.
		internal static void Invoke(Component c, string methodName, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), methodName);
			if (m == null) return;
			try
			{
				IEnumerator routine = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value }) as IEnumerator;
				if (routine != null) StartRoutine((MonoBehaviour)c, routine, methodName);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = e.StackTrace == null ? "" : " (" + e.StackTrace.Split('\n')[0].Trim() + ")";
			Debug.LogError(e.GetType().FullName + ": " + e.Message + where);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			if (!more)
			{
				// A coroutine waiting for this one goes on at once.
				c.done = true;
				foreach (Coroutine waiting in routines.ToArray())
					if (!waiting.done && waiting.waitFor == c && Alive(waiting)) Advance(waiting);
				return;
			}
			c.waitFor = c.routine.Current;
			WaitForSeconds seconds = c.waitFor as WaitForSeconds;
			c.until = seconds != null ? time + seconds.seconds - 1e-6 : 0;
			// A wait for the end of frame yielded during that phase waits for the next frame's.
			c.frame = c.waitFor is WaitForEndOfFrame && !endOfFrame ? frame : frame + 1;
		}

		// Resumes the coroutines whose wait is over: in the coroutine phase, or in the end-of-frame phase for
		// WaitForEndOfFrame. A coroutine dies with its object (destroyed or inactive).
		static void RunRoutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (!Alive(c)) c.done = true;
				else if (Ready(c)) Advance(c);
			}
			routines.RemoveAll(c => c.done);
		}

		static bool Alive(Coroutine c)
		{
			return c.owner != null && c.owner.gameObject.activeInHierarchy;
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is WaitForEndOfFrame) return endOfFrame && frame >= c.frame;
			if (endOfFrame) return false;
			Coroutine nested = c.waitFor as Coroutine;
			if (nested != null) return nested.done;
			WWW www = c.waitFor as WWW;
			if (www != null) return frame >= c.frame && www.Finish();
			return frame >= c.frame && time >= c.until;
		}
	}
}
