// The rooms: Room6_Sleeping (the coin counter, Pippi, the coin bag), Room3_Kitchen (coin spots, present
// spots, the present hunt) and Garden (not a room: the Christmas present and the cross-promotion button).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddRooms(Dictionary<string, Action> b)
	{
		b["Room6_Sleeping"] = BuildRoom6Sleeping;
		b["Room3_Kitchen"] = BuildRoom3Kitchen;
		b["Garden"] = BuildGarden;
	}

	static GameObject Sized(string name, Transform parent, float w, float h, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		go.AddComponent<Renderer>().SetSize(new Vector3(w, h, 1));
		return go;
	}

	// An object holding n empty children at the given points.
	static void Spots(string name, params float[] xy)
	{
		Transform t = Make(name, null).transform;
		for (int i = 0; i < xy.Length; i += 2)
			Make("Spot" + i / 2, t).transform.position = new Vector3(xy[i], xy[i + 1], 0);
	}

	static void BuildRoom6Sleeping()
	{
		PixelCamera(-10);
		// The counter: root / manager (its box, roll-down animation) / coin icon, count text, collect point.
		Transform root = Make("CoinCounter", null).transform;
		GameObject counter = Sized("Counter", root, 200, 80, typeof(CoinGameManager));
		Clips(counter, 1, "CoinCounterRollDown");
		Sized("CoinIcon", counter.transform, 60, 60, typeof(exSprite)).transform.localPosition = new Vector3(-60, 0, 0);
		Sized("CoinText", counter.transform, 120, 60, typeof(exSpriteFont)).transform.localPosition = new Vector3(30, 0, 0);
		CoinGameManager cgm = counter.GetComponent<CoinGameManager>();
		cgm.collectPoint = Make("CollectPoint", counter.transform).transform;
		cgm.coinDrop = AudioClip.Create("CoinDrop", 4410, 1, 44100, false, false);
		// The coin template lives under the kept root, so it outlives loads as a prefab does.
		GameObject coin = Sized("Coin", root, 40, 40, typeof(BoxCollider), typeof(Coin));
		coin.active = false;
		cgm.coinPrefab = coin;

		Make("Pippi", null, typeof(AudioSource), typeof(PippiCharacter)).transform.position = new Vector3(-200, -150, 0);
		GameObject bag = Make("CoinBag", null);
		GameObject[] bags = new GameObject[4];
		for (int i = 0; i < 4; i++)
			bags[i] = Sized("Bag" + i, bag.transform, 40 + 20 * i, 40 + 20 * i);
		bag.AddComponent<CoinBag>().coins = bags;
		bag.transform.position = new Vector3(300, -250, 0);
		Spots("CoinSpawnPoints", -400, 100, -100, -300, 150, 50, 420, 200);
	}

	static void BuildRoom3Kitchen()
	{
		PixelCamera(-10);
		Spots("CoinSpawnPoints", -450, -250, -300, 200, -50, 0, 100, -200, 300, 250, 450, -100);
		Spots("ChristmasPresentLocations", -350, -150, 0, 250, 380, -280);
		Make("PresentHunt", null, typeof(PresentHunt));
	}

	static void BuildGarden()
	{
		PixelCamera(-10);
		// The present, kept from here on: hidden until its room (Room3_Kitchen) is loaded.
		GameObject present = Sized("ChristmasPresent", null, 80, 80, typeof(exSprite));
		exAtlas atlas = new exAtlas();
		atlas.elements = new[] { new exAtlas.Element { name = "PresentRed" }, new exAtlas.Element { name = "PresentBlue" } };
		present.GetComponent<exSprite>().atlas = atlas;
		ChristmasPresent cp = present.AddComponent<ChristmasPresent>();
		cp.receiverIndex = 2;
		cp.presentTextureName = "PresentBlue";
		cp.location = "Room3_Kitchen";

		// The cross-promotion root (its click animation) and button (icon box, show animation, click
		// sound), hidden until its icon is fetched.
		GameObject promo = Make("CrossPromo", null);
		Clips(promo, 0.5f, "CrossPromoClick");
		GameObject button = Sized("CrossPromoButton", promo.transform, 100, 100, typeof(BoxCollider), typeof(AudioSource));
		promo.transform.position = new Vector3(0, -300, 0);
		button.renderer.enabled = false;
		button.collider.enabled = false;
		Clips(button, 1, "CrossPromoShow");
		button.audio.clip = AudioClip.Create("CrossPromoSound", 22050, 1, 44100, false, false);
		button.AddComponent<A0029_CrossPromo>();
	}
}
