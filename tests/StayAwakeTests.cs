/*
 * Drives the StayAwake scene through EngineHost's simulated clock and mouse, then checks character
 * fields, child Zs and the EngineHost.Played log of "anim" and "sound" lines. Each test loads the
 * scene with Play.Scene, advances time with Run or single Steps, and ends with Play.NoErrors.
 * Rising Zs hang directly under a character and landed ones under its ZSvikt child, so Rising and
 * Piled count one set of Zs split by parent. Give starts Zs by calling Znarka. Tap removes a Z
 * with a press and a release on its screen point.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StayAwakeTests
{
	static StayAwakeCharacter Char(string name)
	{
		// GameObject.Find returns null for an unknown name, so a misspelt character fails here
		// with a null reference rather than an assertion.
		return GameObject.Find(name).GetComponent<StayAwakeCharacter>();
	}

	// The Zs still rising beside the character (the landed ones hang under its ZSvikt).
	static List<GameObject> Rising(StayAwakeCharacter c)
	{
		List<GameObject> zs = new List<GameObject>();
		// Only direct children are scanned, so Zs already moved under ZSvikt are left out; the
		// list keeps child order, which RisingZsQueueYoungestFirst depends on.
		for (int i = 0; i < c.transform.childCount; i++)
			if (c.transform.GetChild(i).GetComponent<StayAwakeZScript>() != null)
				zs.Add(c.transform.GetChild(i).gameObject);
		return zs;
	}

	static int Piled(StayAwakeCharacter c)
	{
		// GetComponentsInChildren searches ZSvikt and everything nested below it, counting active
		// Zs at any depth.
		return c.transform.FindChild("ZSvikt").GetComponentsInChildren<StayAwakeZScript>().Length;
	}

	// n Zs, 0.7 s apart, all landed at the end.
	static void Give(StayAwakeCharacter c, int n)
	{
		// With n = 3 the loop covers 2.1 s of spacing, and the closing 3.5 s lets the last Z
		// finish rising and land.
		for (int i = 0; i < n; i++)
		{
			c.Znarka();
			EngineHost.Run(0.7f);
		}
		EngineHost.Run(3.5f);
	}

	// A player's tap on the Z's screen point.
	static void Tap(GameObject z)
	{
		// WorldToScreenPoint turns the Z's world position into the pixel the player would touch.
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(z.transform.position);
		// Down and up fall in separate steps, so the scene sees the button pressed in one frame
		// and released in the next.
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step();
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step();
	}

	[Fact]
	public void CharactersGrowDrowsyInTurnAsTheirZsRiseAndPile()
	{
		Play.Scene("StayAwake");
		EngineHost.Run(7.2f);
		StayAwakeCharacter annika = Char("Annika");
		GameObject z = Rising(annika)[0];
		float y = z.transform.position.y;
		EngineHost.Run(1);
		// A rise of more than 70 units in one second shows the Z moves upward by itself.
		Assert.True(z.transform.position.y > y + 70);
		EngineHost.Run(3);
		Assert.Equal(1, Piled(annika));
		Assert.Contains("anim Annika1", EngineHost.Played);
		Assert.Contains("anim AnnikaEyes1Sprite", EngineHost.Played);
		// After 19 more seconds each character has shown its first sleep level. The check needs
		// strictly rising indices with the first above zero, which also rejects a missing
		// animation, since IndexOf returns -1 for it.
		EngineHost.Run(19);
		int[] first = new int[4];
		string[] names = { "Annika", "Tommy", "Pippi", "HerrNilsson" };
		for (int i = 0; i < 4; i++)
			first[i] = EngineHost.Played.IndexOf("anim " + names[i] + "1");
		Assert.True(0 < first[0] && first[0] < first[1] && first[1] < first[2] && first[2] < first[3]);
		Play.NoErrors();
	}

	[Fact]
	public void TappingThePiledZWakesTheCharacterWithASound()
	{
		Play.Scene("StayAwake");
		EngineHost.Run(11);
		StayAwakeCharacter annika = Char("Annika");
		Assert.Equal(1, annika.sleepLevelProgress);
		// Clearing the log leaves only what the tap causes for the checks that follow.
		EngineHost.Played.Clear();
		// The landed Z is reached by its path under ZSvikt; with several clones, the first match
		// is tapped.
		Tap(annika.transform.FindChild("ZSvikt/Z(Clone)").gameObject);
		Assert.Equal(0, Piled(annika));
		Assert.Equal(1, annika.zClicks);
		Assert.Equal(0, annika.sleepLevelProgress);
		Assert.Contains("anim AnnikaStart", EngineHost.Played);
		// Either of the two sound variants passes.
		Assert.Contains(EngineHost.Played, p => p == "sound Flamt_0" || p == "sound Flamt_1");
		Play.NoErrors();
	}

	[Fact]
	public void AQuickPlayerGetsFasterZsAfterMoreThanTwentyTaps()
	{
		Play.Scene("StayAwake");
		EngineHost.Run(12);
		StayAwakeCharacter annika = Char("Annika");
		int[] clicks = new int[3];
		// Each window is 100 rounds of 0.1 s, which is 10 s of play, and every rising Z of every
		// character is tapped in each round.
		for (int w = 0; w < 3; w++)
		{
			for (int i = 0; i < 100; i++)
			{
				foreach (StayAwakeCharacter c in Object.FindObjectsOfType(typeof(StayAwakeCharacter)))
					foreach (GameObject z in Rising(c))
						Tap(z);
				EngineHost.Run(0.1f);
			}
			// zClicks keeps growing, so the difference between windows gives the taps made within
			// one window.
			clicks[w] = annika.zClicks;
		}
		Assert.True(Camera.main.GetComponent<StayAwakeMain>().GetZLifeTimeHistory().Count > 20);
		// About one Z each 1.8 s at first (some 6 in a window of 10 s); once quick, twice as many and more.
		Assert.True(clicks[0] < 8);
		// 2 * 10 / 1.8 is about 11.1, twice the base rate over a 10 s window.
		Assert.True(clicks[2] - clicks[1] > 2 * 10 / 1.8f);
		Play.NoErrors();
	}

	[Fact]
	public void ACharacterLeftAloneFallsAsleepForGoodAndPippiComments()
	{
		Play.Scene("StayAwake");
		EngineHost.Run(18);
		StayAwakeCharacter annika = Char("Annika");
		// A null parent is the sign these tests use for a character asleep for good.
		Assert.Null(annika.transform.parent);
		Assert.Contains("anim AnnikaEnd", EngineHost.Played);
		Assert.Contains("anim AnnikaEndSprite", EngineHost.Played);
		Assert.Contains("sound 015_01", EngineHost.Played);
		Assert.Contains("anim SpeakSprite1", EngineHost.Played);
		Assert.Empty(annika.GetComponentsInChildren<StayAwakeZScript>());
		// After clearing the log, the next 3 s must snore and must not replay her first drowsy
		// animation.
		EngineHost.Played.Clear();
		EngineHost.Run(3);
		Assert.Contains(EngineHost.Played, p => p.StartsWith("sound Snark_"));
		Assert.DoesNotContain("anim Annika1", EngineHost.Played);
		Play.NoErrors();
	}

	// A character is given n Zs before its own start: his body and eyes show the pile's level.
	[Theory]
	[InlineData("Tommy", 1, 1)]
	[InlineData("Tommy", 2, 2)]
	[InlineData("Tommy", 3, 3)]
	[InlineData("Annika", 3, 2)]
	public void SleepLevelFollowsThePile(string name, int n, int eyes)
	{
		Play.Scene("StayAwake");
		// One Step starts the scene's components before Znarka is called on them directly.
		EngineHost.Step();
		StayAwakeCharacter c = Char(name);
		Give(c, n);
		Assert.Equal(n, Piled(c));
		// Substring(5) drops the "anim " prefix, and body lines are the ones not ending in Sprite;
		// after two Zs Tommy's latest must be "Tommy2".
		Assert.Equal(name + n, EngineHost.Played.FindLast(p => p.StartsWith("anim " + name) && !p.EndsWith("Sprite")).Substring(5));
		// The eyes level can differ from the pile: Annika with three Zs shows eyes level 2.
		Assert.Equal("anim " + name + "Eyes" + eyes + "Sprite", EngineHost.Played.FindLast(p => p.StartsWith("anim " + name + "Eyes")));
		Play.NoErrors();
	}

	// Zs land, some are tapped off the pile, more land: four in the pile at the fourth step of
	// progress puts Herr Nilsson (whose own Zs start at 20 s) to sleep.
	[Theory]
	[InlineData(4, 0, 0, true)]
	[InlineData(3, 0, 0, false)]
	[InlineData(3, 1, 1, false)]
	[InlineData(3, 1, 2, true)]
	public void FourPiledZsPutACharacterToSleep(int before, int taps, int after, bool asleep)
	{
		Play.Scene("StayAwake");
		EngineHost.Step();
		StayAwakeCharacter herr = Char("HerrNilsson");
		// Trace for (3, 1, 2): three land, one tap leaves two, two more make four, and he sleeps;
		// (3, 1, 1) reaches only three.
		Give(herr, before);
		for (int i = 0; i < taps; i++)
			Tap(herr.transform.FindChild("ZSvikt/Z(Clone)").gameObject);
		Give(herr, after);
		Assert.Equal(asleep, herr.transform.parent == null);
		Assert.Equal(asleep, EngineHost.Played.Contains("anim HerrNilssonEnd"));
		Play.NoErrors();
	}

	// More than 20 tapped lifetimes of that length set the spacing of everyone's Zs (1.8 s at base).
	[Theory]
	[InlineData(0.5f, 21, 0.63f)]
	[InlineData(1.2f, 21, 1.026f)]
	[InlineData(1.8f, 21, 1.764f)]
	[InlineData(3.0f, 21, 1.8f)]
	[InlineData(0.5f, 20, 1.8f)]
	public void QuickPlayersSpeedFactorBands(float lifetime, int taps, float spacing)
	{
		Play.Scene("StayAwake");
		EngineHost.Step();
		for (int i = 0; i < taps; i++)
			Camera.main.GetComponent<StayAwakeMain>().GetZLifeTimeHistory().Add(lifetime);
		EngineHost.Step();
		// The spacing field is private, so it is read by reflection and compared to three
		// decimals.
		FieldInfo f = typeof(StayAwakeCharacter).GetField("tommyStreamFrequenzyTime", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(spacing, (float)f.GetValue(Char("Tommy")), 3);
		Play.NoErrors();
	}

	[Fact]
	public void RisingZsQueueYoungestFirst()
	{
		Play.Scene("StayAwake");
		EngineHost.Step();
		StayAwakeCharacter tommy = Char("Tommy");
		// Three Zs 0.5 s apart are all still rising when counted; GetMyQueueNumber must give the
		// first child 2 and the last 0.
		for (int i = 0; i < 3; i++)
		{
			tommy.Znarka();
			EngineHost.Run(0.5f);
		}
		List<GameObject> zs = Rising(tommy);
		Assert.Equal(3, zs.Count);
		for (int i = 0; i < 3; i++)
			Assert.Equal(2 - i, tommy.GetMyQueueNumber(zs[i]));
		Play.NoErrors();
	}
}
