// Scene builders for the small parts: Krumelur (feeding, the giant pea), dressing and animation events.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Adds three entries to the table RegisterAll passes in; the indexer overwrites any builder
	/// already under the same key.
	/// </summary>
	static partial void AddSmallParts(Dictionary<string, Action> b)
	{
		b["Krumelur"] = BuildKrumelur;
		b["Dressing"] = BuildDressing;
		b["AnimationEvents"] = BuildAnimationEvents;
	}

	// Tommy, Annika or Pippi at x: a Body with the eating and happy clips and a collider to tap.
	static GameObject KrumelurCharacter(string name, float x)
	{
		GameObject c = Make(name, null);
		// These are plain world units, not pixels: this scene's camera comes from MainCamera
		// rather than PixelCamera, so the offsets and the 2 by 3 box stay small numbers.
		c.transform.position = new Vector3(x, -1, 0);
		GameObject body = Make("Body", c.transform, typeof(BoxCollider));
		body.transform.localPosition = Vector3.zero;
		body.GetComponent<BoxCollider>().size = new Vector3(2, 3, 1);
		// Idle is named first, so it becomes the Animation's default clip.
		Clips(body, 1, "Idle", "Eating1", "Eating2", "Eating3", "Happy");
		// Returns the Body, not the root, because the animation manager's fields hold the bodies.
		return body;
	}

	static void BuildKrumelur()
	{
		// One camera object carries both scene scripts, and MainCamera places it at z -10 with the
		// MainCamera tag.
		GameObject cam = MainCamera(typeof(KrumelurMain), typeof(KrumelurAnimationManager));
		KrumelurAnimationManager kam = cam.GetComponent<KrumelurAnimationManager>();
		kam.tommyBody = KrumelurCharacter("Tommy", -4);
		kam.annikaBody = KrumelurCharacter("Annika", 0);
		kam.pippiBody = KrumelurCharacter("Pippi", 4);
		// The pea's own Awake adds a box fitted to its renderer.
		GameObject pea = Make("GiantPea", null, typeof(Renderer), typeof(KrumelurGiantPea));
		pea.transform.position = new Vector3(0, 3, 0);
		pea.renderer.SetSize(new Vector3(1, 1, 1));
		// Built by hand rather than with CookTransition, whose 100-unit pixel button would be far
		// too large in these units.
		GameObject back = Make("GameBackButton", null, typeof(BoxCollider), typeof(A0016_Transition));
		back.transform.position = new Vector3(-6, 4.5f, 0);
		back.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		A0016_Transition t = back.GetComponent<A0016_Transition>();
		t.gotoScene = "Room6_Sleeping";
		t.myCamera = cam.GetComponent<Camera>();
	}

	static void BuildDressing()
	{
		GameObject annika = Make("Annika", null, typeof(Character));
		GameObject coat = Make("Coat", annika.transform, typeof(Clothes));
		coat.GetComponent<Clothes>().type = ClothesType.Top_LongSleeve;
		// The coat starts inactive while the dress stays active.
		coat.active = false;
		GameObject dress = Make("Dress", annika.transform, typeof(Clothes));
		dress.GetComponent<Clothes>().type = ClothesType.Dress_LongSleeve;
		CharacterTesting ct = Make("CharacterTesting", null, typeof(CharacterTesting)).GetComponent<CharacterTesting>();
		ct.annika = annika.GetComponent<Character>();
		ct.coat = coat.GetComponent<Clothes>();
		ct.dress = dress.GetComponent<Clothes>();
	}

	// "Animated" with AnimationHelper: two legacy Animations and two sprite animations to drive by index.
	static void BuildAnimationEvents()
	{
		AnimationHelper h = Make("Animated", null, typeof(AnimationHelper)).GetComponent<AnimationHelper>();
		// Index 0 drives Arm and index 1 drives Head, and each Animation's default clip is the
		// first name given to it: Wave and Nod.
		h.unityAnimations = new Animation[] { Clips(Make("Arm", h.transform), 1, "Wave", "Point"), Clips(Make("Head", h.transform), 1, "Nod", "Shake") };
		h.ex2dAnimations = new exSpriteAnimation[2];
		// Both sprites get the same pair of clips: Blink, four frames in 0.5 s with no loop flag
		// set, and Talk, six frames over 1 s, looping.
		for (int i = 0; i < 2; i++)
		{
			exSpriteAnimation s = Make("Sprite" + i, h.transform, typeof(exSpriteAnimation)).GetComponent<exSpriteAnimation>();
			s.animations.Add(new exSpriteAnimClip { name = "Blink", frames = 4, length = 0.5f });
			s.animations.Add(new exSpriteAnimClip { name = "Talk", frames = 6, length = 1f, loop = true });
			h.ex2dAnimations[i] = s;
		}
	}
}
