// The stay-awake scene: four drowsy characters, each with a ZBOX whose top is where its Zs pile up.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddStayAwake(Dictionary<string, Action> b)
	{
		b["StayAwake"] = BuildStayAwake;
	}

	// World units are screen pixels (ex2D style): the camera shows 1024x768 units.
	static void BuildStayAwake()
	{
		GameObject cam = PixelCamera(-10, typeof(StayAwakeMain));
		StayAwakeMain sam = cam.GetComponent<StayAwakeMain>();

		GameObject z = Make("Z", null);
		z.AddComponent<Renderer>().SetSize(new Vector3(50, 50, 1));
		z.active = false;
		sam.zPrefab = z;
		GameObject svikt = Make("ZSvikt", null);
		svikt.active = false;
		sam.zSviktPrefab = svikt;

		Transform characters = Make("Characters", null).transform;
		string[] names = { "Annika", "Tommy", "Pippi", "HerrNilsson" };
		for (int i = 0; i < names.Length; i++)
			StayAwakeCharacter(names[i], characters, -384 + 256 * i);
	}

	// A character at x, y = -200: its Animation (legacy clips) with Body / ArmR / Eyes sprite
	// animations, and a ZBOX 300 units tall above it, so its pile hangs from y = 100.
	static void StayAwakeCharacter(string name, Transform parent, float x)
	{
		GameObject c = Make(name, parent, typeof(StayAwakeCharacter));
		GameObject anim = Make("Animation", c.transform);
		Clips(anim, 1, name + "Start", name + "1", name + "2", name + "3", name + "4", name + "End");
		if (name == "Pippi")
		{
			SpriteAnimations("ArmR", anim.transform, "PippiEndSprite");
			SpriteAnimations("Mouth", anim.transform, "SpeakSprite1");
		}
		else
			SpriteAnimations("Body", anim.transform, name + "StartSprite", name + "EndSprite");
		int eyes = name == "Annika" ? 3 : 4;
		string[] eyeClips = new string[eyes];
		for (int i = 0; i < eyes; i++)
			eyeClips[i] = name + "Eyes" + (i + 1) + "Sprite";
		SpriteAnimations("Eyes", anim.transform, eyeClips);
		GameObject box = Make("ZBOX", c.transform);
		box.AddComponent<Renderer>().SetSize(new Vector3(100, 300, 1));
		box.transform.localPosition = new Vector3(0, 150, 0);
		// Placed last, so that its parts come along.
		c.transform.position = new Vector3(x, -200, 0);
	}

	static void SpriteAnimations(string name, Transform parent, params string[] clips)
	{
		exSpriteAnimation a = Make(name, parent, typeof(exSpriteAnimation)).GetComponent<exSpriteAnimation>();
		foreach (string clip in clips)
			a.animations.Add(new exSpriteAnimClip { name = clip, frames = 4, length = 0.5f, loop = true });
	}
}
