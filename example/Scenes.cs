// The example's scene builders: each makes only the objects, names, components, fields and prefabs
// the game's scripts look up (Unity scenes are engine data, so they are built here in code).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

	public static IEnumerable<string> Names { get { return builders.Keys; } }

	public static void RegisterAll()
	{
		builders.Clear();
		builders["Boot"] = () => Make("BootStrap", null, typeof(BootStrap));
		builders["Locale"] = () => Make("LocaleDummy", null, typeof(LocaleDummy));
		builders["Transit"] = () => Make("Transit", null, typeof(LoadNextLevel));
		AddRope(builders);
		AddTeaParty(builders);
		AddCooking(builders);
		AddJuggling(builders);
		AddStayAwake(builders);
		AddSmallParts(builders);
		AddVisitors(builders);
		AddRooms(builders);
		foreach (KeyValuePair<string, Action> b in builders)
			EngineHost.RegisterScene(b.Key, b.Value);
	}

	// Each mini-game's builders, in a file of their own.
	static partial void AddRope(Dictionary<string, Action> b);
	static partial void AddTeaParty(Dictionary<string, Action> b);
	static partial void AddCooking(Dictionary<string, Action> b);
	static partial void AddJuggling(Dictionary<string, Action> b);
	static partial void AddStayAwake(Dictionary<string, Action> b);
	static partial void AddSmallParts(Dictionary<string, Action> b);
	static partial void AddVisitors(Dictionary<string, Action> b);
	static partial void AddRooms(Dictionary<string, Action> b);

	// An object named `name` under `parent`, holding the given components.
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// The orthographic main camera, tagged MainCamera, looking along +z from z = -10.
	public static GameObject MainCamera(params Type[] components)
	{
		GameObject cam = Make("Main Camera", null, components);
		cam.AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	// The main camera at depth z, its world units screen pixels: it shows 1024x768 units.
	public static GameObject PixelCamera(float z, params Type[] components)
	{
		GameObject cam = MainCamera(components);
		cam.GetComponent<Camera>().orthographicSize = 384;
		cam.transform.position = new Vector3(0, 0, z);
		return cam;
	}

	// An Animation on go holding the named clips of that length; the first is its default clip.
	public static Animation Clips(GameObject go, float length, params string[] names)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (string n in names)
			a.AddClip(new AnimationClip { name = n, length = length }, n);
		a.clip = a.GetClip(names[0]);
		return a;
	}
}
