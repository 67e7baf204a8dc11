using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SmallPartsTests
{
	static void Tap(string path)
	{
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(GameObject.Find(path).transform.position);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step();
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step();
	}

	static Animation Body(string who) { return GameObject.Find(who + "/Body").animation; }

	// The tapped one eats with a smack; the others look happy.
	[Theory]
	[InlineData("Tommy", "Annika", "Pippi")]
	[InlineData("Annika", "Tommy", "Pippi")]
	[InlineData("Pippi", "Tommy", "Annika")]
	public void TapFeedsTheCharacter(string fed, string other, string third)
	{
		Play.Scene("Krumelur");
		EngineHost.Step();
		Tap(fed + "/Body");
		Assert.Contains(EngineHost.Played, p => p.StartsWith("anim Eating"));
		Assert.Contains(EngineHost.Played, p => p.StartsWith("sound Smask_"));
		Assert.True(Body(fed).isPlaying);
		Assert.True(Body(other).isPlaying);
		Assert.Equal(fed == "Pippi", Body(third).isPlaying);
		Play.NoErrors();
	}

	// The pea spins into the camera; its arrival starts the outro (the back button's transition).
	[Fact]
	public void GiantPeaFliesIntoTheCameraAndStartsTheOutro()
	{
		Play.Scene("Krumelur");
		EngineHost.Step();
		Tap("GiantPea");
		EngineHost.Run(1f);
		GameObject pea = GameObject.Find("GiantPea");
		Assert.NotEqual(0f, pea.transform.eulerAngles.z);
		Assert.True(pea.transform.position.z < -3f);
		Assert.Null(pea.GetComponent<BoxCollider>());
		for (int i = 0; i < 200 && Application.loadedLevelName != "Transit"; i++)
			EngineHost.Step();
		Assert.Equal("Transit", Application.loadedLevelName);
		Assert.Equal("Room6_Sleeping", Settings.nextLevel);
		Assert.Equal("Krumelur", Settings.previousLevel);
		Play.NoErrors();
	}

	// A fed Tommy or Annika goes happy after 1 s with a laugh, and stays happy.
	[Fact]
	public void FedCharacterLaughsAndStaysHappy()
	{
		Play.Scene("Krumelur");
		EngineHost.Step();
		Tap("Annika/Body");
		EngineHost.Run(1f);
		Assert.Contains("sound Skratt_0", EngineHost.Played);
		int happy = EngineHost.Played.FindAll(p => p == "anim Happy").Count;
		EngineHost.Run(3f);
		Assert.True(EngineHost.Played.FindAll(p => p == "anim Happy").Count >= happy + 2);
		Play.NoErrors();
	}

	// Pippi's line stops the other sounds, and her eating stops at 90% of her clip.
	[Fact]
	public void PippiSilencesTheOthersAndStopsEarly()
	{
		Play.Scene("Krumelur");
		EngineHost.Step();
		Tap("Tommy/Body");
		Tap("Pippi/Body");
		AudioSource[] playing = System.Array.FindAll(Camera.main.GetComponents<AudioSource>(), s => s.isPlaying);
		Assert.Single(playing);
		Assert.Equal("Smask_0", playing[0].clip.name);
		EngineHost.Run(0.94f);
		Assert.False(Body("Pippi").isPlaying);
		Play.NoErrors();
	}

	// Space alternates coat and dress, the coat first.
	[Fact]
	public void SpaceAlternatesCoatAndDress()
	{
		Play.Scene("Dressing");
		CharacterTesting ct = GameObject.Find("CharacterTesting").GetComponent<CharacterTesting>();
		GameObject coat = ct.coat.gameObject, dress = ct.dress.gameObject;
		EngineHost.Step();
		for (int i = 0; i < 4; i++)
		{
			EngineHost.PressKey(KeyCode.Space);
			EngineHost.Step();
			Assert.Equal(i % 2 == 0, coat.activeSelf);
			Assert.Equal(i % 2 == 1, dress.activeSelf);
		}
		Play.NoErrors();
	}

	// Putting on a garment takes off only what covers the same part of the body.
	[Theory]
	[InlineData(ClothesType.Bottom, ClothesType.Top_LongSleeve, true)]
	[InlineData(ClothesType.Top_Sleeveless, ClothesType.Top_ShortSleeve, false)]
	[InlineData(ClothesType.Bottom, ClothesType.Dress_Sleeveless, false)]
	[InlineData(ClothesType.Dress_ShortSleeve, ClothesType.Bottom, false)]
	public void NewGarmentReplacesWhatItCovers(ClothesType worn, ClothesType added, bool keptOn)
	{
		Play.Scene("Dressing");
		Character c = new GameObject("Someone").AddComponent<Character>();
		Clothes first = new GameObject("First").AddComponent<Clothes>();
		Clothes second = new GameObject("Second").AddComponent<Clothes>();
		first.type = worn;
		second.type = added;
		c.PutOnClothes(first);
		c.PutOnClothes(second);
		Assert.Equal(keptOn, first.gameObject.activeSelf);
		Assert.True(second.gameObject.activeSelf);
	}

	// "<clip><index>" plays that clip on animation index; the index stops it.
	[Fact]
	public void AnimationEventsStartAndStopByIndex()
	{
		Play.Scene("AnimationEvents");
		GameObject go = GameObject.Find("Animated");
		AnimationHelper h = go.GetComponent<AnimationHelper>();
		go.SendMessage("StartUnityAnimation", "Shake1");
		go.SendMessage("StartEx2dAnimation", "Talk0");
		Assert.Equal(new[] { "anim Shake", "anim Talk" }, EngineHost.Played);
		Assert.True(h.unityAnimations[1].isPlaying);
		Assert.False(h.unityAnimations[0].isPlaying);
		Assert.True(h.ex2dAnimations[0].playing);
		Assert.False(h.ex2dAnimations[1].playing);
		go.SendMessage("StopUnityAnimation", 1);
		go.SendMessage("StopEx2dAnimation", 0);
		Assert.False(h.unityAnimations[1].isPlaying);
		Assert.False(h.ex2dAnimations[0].playing);
		Play.NoErrors();
	}

	// A dictionary encodes; text decodes to a list or a dictionary.
	[Fact]
	public void JsonEncodesAndDecodes()
	{
		Hashtable h = new Hashtable();
		h["level"] = 3;
		h["tags"] = new List<object> { "a", true, null };
		IDictionary back = h.toJson().hashtableFromJson();
		Assert.Equal(3.0, back["level"]);
		Assert.Equal(new List<object> { "a", true, null }, back["tags"]);
		Assert.Equal("{\"app\":\"promo\"}", new Dictionary<string, string> { { "app", "promo" } }.toJson());
		List<object> list = "[1, \"two\", {\"x\": false}]".arrayListFromJson();
		Assert.Equal(3, list.Count);
		Assert.Equal("two", list[1]);
		Assert.Equal(false, ((IDictionary)list[2])["x"]);
	}

	// Bad text, or text of the other kind, gives null.
	[Theory]
	[InlineData("{bad", true)]
	[InlineData("[1,", false)]
	[InlineData("{}", false)]
	[InlineData("[]", true)]
	public void JsonOfTheWrongShapeIsNull(string json, bool asTable)
	{
		Assert.Null(asTable ? (object)json.hashtableFromJson() : json.arrayListFromJson());
	}
}
