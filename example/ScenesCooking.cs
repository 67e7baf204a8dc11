// The cooking scenes: Cooking1 (mixing), Cooking2 (shaping, frosting, oven) and the room they are entered from.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddCooking(Dictionary<string, Action> b)
	{
		b["Room4_Bakery"] = BuildBakery;
		b["Cooking1"] = BuildCooking1;
		b["Cooking2"] = BuildCooking2;
	}

	// World units are screen pixels: the camera shows x -512..512, y -384..384 (screen = world + (512, 384)).

	static GameObject CookSprite(string name, Transform parent, float x, float y, float w, float h, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		go.AddComponent<Renderer>().SetSize(new Vector3(w, h, 1));
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject CookButton(string name, Transform parent, float x, float y, params Type[] components)
	{
		GameObject go = CookSprite(name, parent, x, y, 100, 100, components);
		go.AddComponent<BoxCollider>();
		return go;
	}

	static GameObject CookTransition(string name, float x, float y, string target, GameObject cam)
	{
		A0016_Transition t = CookButton(name, null, x, y, typeof(A0016_Transition)).GetComponent<A0016_Transition>();
		t.gotoScene = target;
		t.myCamera = cam.GetComponent<Camera>();
		return t.gameObject;
	}

	static ParticleSystem CookParticles(string name, Transform parent, float x, float y)
	{
		GameObject go = CookSprite(name, parent, x, y, 0, 0, typeof(ParticleSystem));
		go.GetComponent<ParticleSystem>().duration = 1;
		return go.GetComponent<ParticleSystem>();
	}

	// The room with the door into the kitchen.
	static void BuildBakery()
	{
		GameObject cam = PixelCamera(-1000);
		CookTransition("CookingDoor", 0, 0, "Cooking1", cam);
	}

	static void BuildCooking1()
	{
		// Pixel units need pixel gravity, for the cut pieces to fall back into the catch zone.
		Physics.gravity = new Vector3(0, -1000, 0);
		GameObject cam = PixelCamera(-1000, typeof(CookingMain));
		Make("BowlIngridientPosition", null).transform.position = new Vector3(0, 120, 0);
		CookSprite("Bowl", null, 0, -150, 400, 200);
		// The dough's full height is where it is placed; CookingRecepie drops it to y -40.7.
		GameObject pivot = Make("DoughPivot", null);
		CookSprite("Dough", pivot.transform, 0, -100, 300, 120).renderer.material.color = new Color(0.95f, 0.9f, 0.75f, 1);
		CookIngredient("Gunpowder", -380, 150, new Color(0.2f, 0.2f, 0.2f, 1), true);
		CookIngredient("Flowers", -380, -120, new Color(1, 0.4f, 0.7f, 1), false);
		CookIngredient("Nails", 380, -120, new Color(0.6f, 0.6f, 0.65f, 1), false);
		Make("CuttingSounds", null, typeof(GeneralSoundPlayer));
		Make("CookingRecepie", null, typeof(CookingRecepie));
		CookButton("NextStageButton", null, 440, 320, typeof(CookingNextStageButton));
		CookBackButton(cam, "Room4_Bakery");
		BoxCollider zone = Make("CatchZone", null, typeof(CookingGarbageCan), typeof(BoxCollider)).GetComponent<BoxCollider>();
		zone.transform.position = new Vector3(0, -420, 0);
		zone.size = new Vector3(3000, 100, 10);
		zone.isTrigger = true;
		CookParticles("BlendParticles", Make("Blend", null, typeof(CookingIngredientBlend)).transform, 0, -100);
		Make("CookingBackButtonLogic", null, typeof(CookingAdditionalBackButtonLogic));
	}

	// An ingredient at home (scaled 0.8; 1 above the bowl): Front and Back halves, maybe a Content, and its emitters.
	static void CookIngredient(string name, float x, float y, Color color, bool content)
	{
		GameObject go = Make(name, null, typeof(CookingIngredientCutting));
		go.GetComponent<CookingIngredientCutting>().iColor = color;
		CookSprite("Back", go.transform, 0, 0, 120, 160).transform.localPosition = new Vector3(0, 0, 2);
		if (content)
			CookSprite("Content", go.transform, 0, 0, 60, 80).transform.localPosition = new Vector3(0, 0, 1);
		CookSprite("Front", go.transform, 0, 0, 120, 160);
		// The emitters sit in front, clear of the pieces' colliders (the cut gives them solid ones too).
		CookParticles("DEmitter", go.transform, 0, -20).transform.localPosition = new Vector3(0, -20, -600);
		CookParticles("UEmitter", go.transform, 0, 20).transform.localPosition = new Vector3(0, 20, -600);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	}

	static void CookBackButton(GameObject cam, string target)
	{
		CookTransition("GameBackButton", -450, 320, target, cam).AddComponent<GameBackButton>();
	}

	static void BuildCooking2()
	{
		// Made before the camera: CookingPt2Main's Awake fades it in, which needs CookingFade's own Awake done.
		CookSprite("CookingFade", null, 0, 0, 1024, 768, typeof(CookingFade));
		GameObject cam = PixelCamera(-1000, typeof(CookingPt2Main));
		CookParticles("Explosion", cam.transform, 0, 0);
		CookBackButton(cam, "Cooking1");
		CookButton("NextStageButton", null, 440, 320, typeof(CookingNextStageButton));
		GameObject bg = CookSprite("OvenSceneBg", null, 0, 0, 1024, 768);
		bg.transform.position = new Vector3(0, 0, 100);
		string[] kids = { "Tommy", "Pippi", "Annika" };
		for (int i = 0; i < kids.Length; i++)
			CookCharacter(kids[i], bg.transform, -300 + 300 * i, 200);
		CookSprite("Tray", null, 170, -180, 440, 300).AddComponent<BoxCollider>();
		Make("ChoosenShapePosition", null).transform.position = new Vector3(-250, 300, 0);
		Transform tools = Make("Tools", null).transform;
		GameObject shapes = Make("Shapes", tools, typeof(CookingShapeManager));
		for (int i = 1; i <= 6; i++)
			CookSprite("Shape" + i, shapes.transform, -450, 310 - 90 * i, 70, 70);
		Transform bags = Make("FrostingBags", tools).transform;
		CookParticles("FrostingEmitter", bags, 0, 0);
		CookBag("BagPink", bags, 200, new Color(1, 0.5f, 0.8f, 1));
		CookBag("BagWhite", bags, 100, new Color(1, 1, 1, 1));
		CookBag("BagChocolate", bags, 0, new Color(0.4f, 0.2f, 0.1f, 1));
		// The dough lands where it is placed; the bowl starts low with it and ends where it is placed.
		Transform table = Make("DoughTable", null).transform;
		GameObject pivot = Make("DoughPivot", table, typeof(CookingDough));
		pivot.transform.position = new Vector3(-200, -200, 0);
		CookSprite("Dough", pivot.transform, 0, 0, 200, 120).AddComponent<BoxCollider>().enabled = false;
		CookParticles("FlourEffect", table, -200, -200);
		CookSprite("Bowl", table, -300, 600, 250, 150, typeof(CookingBowl));
		shapes.GetComponent<CookingShapeManager>().dough = pivot.GetComponent<CookingDough>();
		for (int i = 1; i <= 6; i++)
			Resources.Register("Cooking/Shapes/Cookie0" + i, CookCookie("Cookie0" + i));
	}

	static void CookCharacter(string name, Transform parent, float x, float y)
	{
		Transform body = CookSprite("Body", Make(name, parent).transform, x, y, 150, 200).transform;
		GameObject mouth = CookSprite("Mouth", CookSprite("Head", body, 0, 80, 100, 100).transform, 0, -20, 40, 20, typeof(exSpriteAnimation));
		mouth.GetComponent<exSpriteAnimation>().animations.Add(new exSpriteAnimClip { name = "SpeakSprite", frames = 4, length = 0.5f, loop = true });
	}

	static void CookBag(string name, Transform parent, float y, Color color)
	{
		GameObject bag = CookSprite(name, parent, 460, y, 70, 70);
		CookSprite("Color", bag.transform, 0, -20, 40, 20, typeof(exSprite)).GetComponent<exSprite>().color = color;
	}

	// An inactive cookie prefab: back first, Paper, Frosting, then the topping groups with 3 spots each.
	static GameObject CookCookie(string name)
	{
		GameObject c = Make(name, null);
		CookSprite("back", c.transform, 0, 0, 100, 100, typeof(exSprite));
		CookSprite("Paper", c.transform, 0, 0, 110, 110);
		CookSprite("Frosting", c.transform, 0, 0, 90, 90, typeof(exSprite));
		foreach (string t in new[] { "Gunpowder", "Flowers", "Nails" })
		{
			Transform group = Make(t, c.transform).transform;
			for (int i = 0; i < 3; i++)
				CookSprite("Spot" + i, group, -30 + 30 * i, 25 - 25 * i, 20, 20);
		}
		c.transform.position = new Vector3(0, 0, -100);
		c.active = false;
		return c;
	}
}
