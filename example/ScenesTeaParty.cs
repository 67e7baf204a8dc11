// The tea party's scene: five guests, two cups, a coffee pot and a lemonade jug, and a covered plate of treats.
// World units are screen pixels (camera at the centre, orthographic size 384); guests stand with their feet at
// the root, as their colliders (Consumer.CreateCollider) are placed from there.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddTeaParty(Dictionary<string, Action> b)
	{
		b["TeaParty"] = BuildTeaParty;
	}

	static void BuildTeaParty()
	{
		PixelCamera(-3000);

		// The guests, each with a Body (or LillaGCharacter) holding the clips its script plays.
		string[] common = { "Eating1", "Eating2", "Eating3", "Drink", "Happy", "Delicious", "Disgusting", "Hot", "Speak" };
		GameObject pippi = TpGuest("Pippi", typeof(TP_Pippi), new Vector3(0, -60, 0), common);
		TpAnim(pippi.transform.FindChild("Body/Head/Mouth").gameObject, "SpeakSprite", 4, 0.4f, true);
		TpGuest("Tommy", typeof(TP_Tommy), new Vector3(180, -60, 0), common);
		TpGuest("Annika", typeof(TP_Annika), new Vector3(360, -60, 0), common);

		GameObject nilsson = Make("HerrNilsson", null, typeof(TP_Nilsson));
		nilsson.transform.position = new Vector3(-420, 200, 0);
		Clips(Make("Body", nilsson.transform), 1, "HerrNEating", "HerrNDrinking", "HerrNDelicious", "HerrNDisgusting");
		Make("HerrNHead", nilsson.transform.FindChild("Body")).transform.position = new Vector3(-420, 230, 0);

		// Lilla Gubben's mouth is fixed at (-250, 287) in TP_Gubben, so he stands where his collider covers it.
		GameObject gubben = Make("LillaGubben", null, typeof(TP_Gubben));
		gubben.transform.position = new Vector3(-174, 233, 0);
		GameObject lillaG = Make("LillaGCharacter", gubben.transform);
		Clips(lillaG, 1, "LillaGEating", "LillaGDrinking", "LillaGSinging", "LillaGIdle");
		Make("HeadPivot", lillaG.transform).transform.position = new Vector3(-250, 287, 0);

		// Cups: the content sprite (its local y is the liquid level) and the spill.
		foreach (float x in new float[] { -300, -180 })
		{
			GameObject cup = TpSprite("Cup" + (x < -200 ? 1 : 2), null, new Vector3(x, -150, 0), 60, typeof(ContainerGrabby));
			TpAnim(Make(TeaPartyController.CUP_CONTAINER_NAME, cup.transform), TeaPartyController.CONTENT_LEMONADE_ANIMATION, 1, 0f, false);
			GameObject full = Make(TeaPartyController.CUP_FULL_NAME, cup.transform, typeof(Renderer));
			full.transform.position = cup.transform.position;
			TpAnim(full, TeaPartyController.FULL_COFFEE_ANIMATION, 6, 1f, true);
			TpAnim(full, TeaPartyController.FULL_LEMONADE_ANIMATION, 6, 1f, true);
		}
		TpPot(TeaPartyController.COFFEE_POT, 300, TeaPartyController.COFFEE_POT_POURING_ANIMATION, TeaPartyController.COFFEE_POT_POURING_LIQUID_ANIMATION);
		TpPot("LemonadeJug", 420, TeaPartyController.LEMONADE_JUG_POURING_ANIMATION, TeaPartyController.LEMONADE_JUG_POURING_LIQUID_ANIMATION);

		// The plate: two cookies by recipe, a candy and a pancake from the inventory, under a cover.
		GameObject plate = Make("Plate", null);
		plate.transform.position = new Vector3(0, -280, 0);
		TpSprite("Cookie", plate.transform, new Vector3(-110, -280, 0), 60, typeof(BakeryGrabby), typeof(CookieData))
			.GetComponent<CookieData>()._data = "sweet=30;fruits=60";
		TpSprite("SpicyCookie", plate.transform, new Vector3(-40, -280, 0), 60, typeof(BakeryGrabby), typeof(CookieData))
			.GetComponent<CookieData>()._data = "sweet=50;spicy=90";
		CandyData candy = new CandyData();
		candy.candyType = 3;
		TpSprite("Candy", plate.transform, new Vector3(30, -280, 0), 60, typeof(BakeryGrabby), typeof(InventoryItem))
			.GetComponent<InventoryItem>().data = candy;
		GameObject pancake = TpSprite("Pancake", plate.transform, new Vector3(100, -280, 0), 60, typeof(BakeryGrabby), typeof(InventoryItem), typeof(exSprite));
		pancake.GetComponent<InventoryItem>().data = new PancakeData();
		exSprite pancakeSprite = pancake.GetComponent<exSprite>();
		pancakeSprite.atlas = TpAtlas("Pancake1", "Pancake2", "Pancake3", "Pancake4", "PancakeCream1", "PancakeCream2", "PancakeCream3", "PancakeCream4");
		pancakeSprite.index = pancakeSprite.atlas.GetIndexByName("Pancake4");
		GameObject cover = Make("Cover", null, typeof(Renderer));
		cover.transform.position = new Vector3(0, -280, -10);

		TeaPartyController tpc = Make("TeaPartyController", null, typeof(TeaPartyController)).GetComponent<TeaPartyController>();
		tpc.pippi = pippi.GetComponent<TP_Pippi>();
		tpc.cover = cover;
		tpc.plate = plate.transform;
	}

	// A guest whose mouth sprite sits 290 above the feet, under Body/Head.
	static GameObject TpGuest(string name, Type script, Vector3 feet, string[] clips)
	{
		GameObject guest = Make(name, null, script);
		guest.transform.position = feet;
		GameObject body = Make("Body", guest.transform);
		Clips(body, 1, clips);
		Transform head = Make("Head", body.transform).transform;
		head.position = feet + new Vector3(0, 300, 0);
		GameObject mouth = Make("Mouth", head, typeof(exSprite));
		mouth.transform.position = feet + new Vector3(0, 290, 0);
		mouth.GetComponent<exSprite>().atlas = TpAtlas("Mouth");
		return guest;
	}

	// A pot: its own pouring animation, the liquid as child 0, and the spout point up and to the left.
	static void TpPot(string name, float x, string potAnim, string liquidAnim)
	{
		GameObject pot = TpSprite(name, null, new Vector3(x, -250, 0), 100, typeof(PouringGrabby), typeof(exSpriteAnimation));
		TpAnim(pot, potAnim, 4, 0.5f, true);
		TpAnim(Make("Liquid", pot.transform, typeof(exSpriteAnimation)), liquidAnim, 4, 0.5f, true);
		Make("PouringPoint", pot.transform).transform.position = pot.transform.position + new Vector3(-60, 40, 0);
	}

	// A square sprite of `size` with a box collider fitted to it.
	static GameObject TpSprite(string name, Transform parent, Vector3 position, float size, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		go.transform.position = position;
		go.AddComponent<Renderer>().SetSize(new Vector3(size, size, 1));
		go.AddComponent<BoxCollider>();
		return go;
	}

	static void TpAnim(GameObject go, string name, int frames, float length, bool loop)
	{
		exSpriteAnimation animation = go.GetComponent<exSpriteAnimation>();
		if (animation == null)
			animation = go.AddComponent<exSpriteAnimation>();
		exSpriteAnimClip clip = new exSpriteAnimClip();
		clip.name = name;
		clip.frames = frames;
		clip.length = length;
		clip.loop = loop;
		animation.animations.Add(clip);
	}

	static exAtlas TpAtlas(params string[] names)
	{
		exAtlas atlas = new exAtlas();
		atlas.elements = new exAtlas.Element[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			atlas.elements[i] = new exAtlas.Element();
			atlas.elements[i].name = names[i];
			atlas.elements[i].originalWidth = atlas.elements[i].originalHeight = 40;
			atlas.elements[i].trimRect = new Rect(0, 0, 40, 40);
		}
		return atlas;
	}
}
