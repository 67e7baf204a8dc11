// Scene builder for the visitors: the spawner, the places the visitors go to, a floor, Pippi's mouth
// and the ragdoll prefabs under Resources "RaggDolls/...".
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] visitors = { "Tjuv1", "Tjuv2", "GalnaTjuren", "Polis1", "Polis2", "Prus", "Adolf" };

	static partial void AddVisitors(Dictionary<string, Action> b)
	{
		b["Visitors"] = BuildVisitors;
	}

	// A box of that size on a new object at a local position.
	static GameObject Box(string name, Transform parent, Vector3 at, Vector3 size, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		go.transform.localPosition = at;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	// A sprite object with its renderer on or off.
	static void Sprite(string name, Transform parent, bool shown)
	{
		Make(name, parent, typeof(Renderer), typeof(exSprite)).renderer.enabled = shown;
	}

	// A ragdoll: a Body and a Head with rigidbodies and colliders, and its hidden "Animation" hit sprite.
	static GameObject Ragdoll(string name)
	{
		GameObject root = Make(name, null, typeof(VisitRigidBoddyCharacter));
		root.active = false;
		Box("Body", root.transform, Vector3.zero, new Vector3(1, 1.2f, 1), typeof(Rigidbody));
		Box("Head", root.transform, new Vector3(0, 0.8f, 0), new Vector3(0.6f, 0.6f, 1), typeof(Rigidbody));
		Sprite("Animation", root.transform, false);
		Resources.Register("RaggDolls/" + name, root);
		return root;
	}

	static void BuildVisitors()
	{
		// The game places the visitors at z -590 (Adolf's weight falls there): the camera looks on from in front.
		GameObject cam = MainCamera(typeof(VisitMain));
		cam.transform.position = new Vector3(0, 0, -1000);
		GameObject spawner = Make("RiggidBodySpawner", null, typeof(VisitRiggidBodySpawner));
		Make("SpawnPoint", spawner.transform).transform.position = new Vector3(9, 3, -590);
		GameObject places = Make("EnterPositions", null);
		for (int i = 0; i < visitors.Length; i++)
			Make(visitors[i] + "Place", places.transform).transform.position = new Vector3(-4.5f + 1.5f * i, 0, -590);
		Box("Floor", null, new Vector3(0, -2, -590), new Vector3(20, 1, 10));
		GameObject pippi = Make("Pippi", null);
		Make("Mouth", pippi.transform, typeof(exSpriteAnimation)).GetComponent<exSpriteAnimation>().animations.Add(new exSpriteAnimClip { name = "SpeakSprite1", frames = 4, length = 0.4f, loop = true });
		foreach (string v in visitors)
		{
			GameObject r = Ragdoll(v);
			// Adolf holds his weight as a sprite until he arrives.
			if (v == "Adolf")
				Sprite("Animation2", r.transform, true);
		}
		GameObject weight = Box("AdolfWeight", null, Vector3.zero, new Vector3(1, 0.5f, 1), typeof(Rigidbody));
		weight.active = false;
		Resources.Register("RaggDolls/AdolfWeight", weight);
	}
}
