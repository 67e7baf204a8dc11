/*
 * Runs the Visitors scene, in which the level saved in PlayerPrefs under VisitLevel decides which
 * visitors the spawner creates. Start writes the level after loading the scene and before the
 * first Step, so the value is in place when the spawner runs. Tests follow visitors through the
 * spawner's liveObjects list, their Body and Animation children, their AudioSource, and the
 * EngineHost.Played log. Time passes with Run and Step; debug keys go in through PressKey.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VisitorsTests
{
	static VisitRiggidBodySpawner Start(int level)
	{
		Play.Scene("Visitors");
		PlayerPrefs.SetInt("VisitLevel", level);
		EngineHost.Step();
		return GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>();
	}

	static List<string> Names(VisitRiggidBodySpawner s)
	{
		// Names come back in liveObjects order, which is the order of spawning.
		return s.liveObjects.ConvertAll(g => g.name);
	}

	static int Count(string played)
	{
		return EngineHost.Played.FindAll(p => p == played).Count;
	}

	// The level's visitors fly in from the spawn point to their places; intro lines are spoken.
	[Theory]
	[InlineData(0, "Tjuv1,Tjuv2", "011_04")]
	[InlineData(1, "GalnaTjuren", "011_01")]
	[InlineData(2, "Polis1,Polis2,Prus", "011_02")]
	[InlineData(3, "Adolf", "011_03")]
	[InlineData(7, "Adolf", "011_03")]
	[InlineData(-1, "Adolf", "011_03")]
	public void LevelBringsItsVisitorsToTheirPlaces(int level, string expected, string intro)
	{
		VisitRiggidBodySpawner s = Start(level);
		// After one more step, every visitor still stands at the spawn point.
		EngineHost.Step();
		Vector3 spawn = GameObject.Find("RiggidBodySpawner/SpawnPoint").transform.position;
		foreach (VisitRigidBoddyCharacter v in Object.FindObjectsOfType(typeof(VisitRigidBoddyCharacter)))
			Assert.Equal(spawn, v.transform.position);
		EngineHost.Run(2.5f);
		// Adolf's weight clone is cut from the joined names so that only visitors are compared.
		Assert.Equal(expected, string.Join(",", Names(s)).Replace(",AdolfWeight(Clone)", ""));
		foreach (string name in expected.Split(','))
		{
			GameObject v = GameObject.Find(name);
			Assert.Equal(GameObject.Find("EnterPositions/" + name + "Place").transform.position, v.transform.position);
		}
		Assert.Equal(1, Count("sound " + intro));
		Assert.Contains("anim SpeakSprite1", EngineHost.Played);
		// nextLevel is level + 1 even out of range: 7 gives 8 and -1 gives 0.
		Assert.Equal(level + 1, s.nextLevel);
		Play.NoErrors();
	}

	// Each visit saves the next level, so the next visit brings the next level's visitors.
	[Fact]
	public void TheNextVisitBringsTheNextLevel()
	{
		VisitRiggidBodySpawner s = Start(0);
		EngineHost.Run(1f);
		Assert.Equal("Tjuv1,Tjuv2", string.Join(",", Names(s)));
		// The reload reads the saved level 1 and saves 2 after it.
		EngineHost.LoadScene("Visitors");
		EngineHost.Run(1f);
		s = GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>();
		Assert.Equal("GalnaTjuren", string.Join(",", Names(s)));
		Assert.Equal(2, PlayerPrefs.GetInt("VisitLevel"));
		Play.NoErrors();
	}

	// The debug keys spawn one visitor each.
	[Fact]
	public void DebugKeysSpawnOneEach()
	{
		VisitRiggidBodySpawner s = Start(1);
		EngineHost.Run(1f);
		// Keys and names pair by index, and each press must add exactly one object at the end of
		// liveObjects.
		KeyCode[] keys = { KeyCode.G, KeyCode.P, KeyCode.O, KeyCode.I, KeyCode.T, KeyCode.Y, KeyCode.A };
		string[] names = { "GalnaTjuren", "Polis1", "Polis2", "Prus", "Tjuv1", "Tjuv2", "Adolf" };
		for (int i = 0; i < keys.Length; i++)
		{
			int before = s.liveObjects.Count;
			EngineHost.PressKey(keys[i]);
			EngineHost.Run(0.6f);
			Assert.Equal(before + 1, s.liveObjects.Count);
			Assert.Equal(names[i], s.liveObjects[before].name);
		}
		Play.NoErrors();
	}

	// Landing on the floor is a hit: the hit sprite shows and each visitor's own groan plays.
	[Theory]
	[InlineData(0, "Tjuv1", "sound Tjuv")]
	[InlineData(1, "GalnaTjuren", "sound GalnaTjuren")]
	[InlineData(2, "Polis2", "sound Polisouff")]
	[InlineData(2, "Prus", "sound Chockad_")]
	[InlineData(3, "Adolf", "sound SAouff")]
	public void LandingOnTheFloorHitsTheVisitor(int level, string name, string groan)
	{
		Start(level);
		EngineHost.Run(0.6f);
		GameObject v = GameObject.Find(name);
		Transform body = v.transform.FindChild("Body");
		Renderer sprite = v.transform.FindChild("Animation").renderer;
		AudioSource voice = v.GetComponent<AudioSource>();
		// Steps until Body's collider turns on, for at most 200 steps; at that moment the visitor
		// stands at its place, silent, with its hit sprite hidden.
		for (int i = 0; i < 200 && !body.collider.enabled; i++)
			EngineHost.Step();
		Assert.Equal(GameObject.Find("EnterPositions/" + name + "Place").transform.position, v.transform.position);
		Assert.False(voice.isPlaying || sprite.enabled);
		// Then steps until the voice starts; by then the body rests at y -0.9.
		for (int i = 0; i < 200 && !voice.isPlaying; i++)
			EngineHost.Step();
		Assert.Equal(-0.9f, body.position.y, 3);
		// Substring(6) drops the "sound " prefix so that only the clip name is compared.
		Assert.StartsWith(groan.Substring(6), voice.clip.name);
		Assert.Contains(EngineHost.Played, p => p.StartsWith(groan));
		Assert.True(sprite.enabled);
		EngineHost.Run(1f);
		Assert.False(sprite.enabled);
		Play.NoErrors();
	}

	// Adolf lets go of his weight on arrival; it falls on him and he groans again.
	[Fact]
	public void AdolfDropsHisWeight()
	{
		VisitRiggidBodySpawner s = Start(3);
		EngineHost.Run(0.6f);
		// Animation2 is still there on arrival and gone by 1.8 s.
		Assert.NotNull(GameObject.Find("Adolf/Animation2"));
		EngineHost.Run(1.2f);
		Assert.Null(GameObject.Find("Adolf/Animation2"));
		GameObject weight = s.liveObjects[1];
		Assert.Equal("AdolfWeight(Clone)", weight.name);
		// The weight falls from the same x as Adolf's place.
		Assert.Equal(GameObject.Find("EnterPositions/AdolfPlace").transform.position.x, weight.transform.position.x);
		EngineHost.Run(0.8f);
		// Clips starting with SAouff count as groans, except SAouff7, which both counts leave out.
		int groans = EngineHost.Played.FindAll(p => p.StartsWith("sound SAouff") && p != "sound SAouff7").Count;
		Assert.Equal(1, groans);
		EngineHost.Run(6.5f);
		Assert.True(weight.transform.position.y < 0f);
		Assert.Equal(groans + 1, EngineHost.Played.FindAll(p => p.StartsWith("sound SAouff") && p != "sound SAouff7").Count);
		Play.NoErrors();
	}

	// An intro line is said once per visitor, however often it comes.
	[Fact]
	public void IntroIsSaidOnce()
	{
		Start(0);
		EngineHost.Run(1f);
		EngineHost.PressKey(KeyCode.Y);
		EngineHost.Run(1f);
		// Pressing Y makes a second Tjuv2, yet 011_04 is still heard only once.
		Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType(typeof(VisitRigidBoddyCharacter)), v => v.name == "Tjuv2").Length);
		Assert.Equal(1, Count("sound 011_04"));
		Play.NoErrors();
	}

	// No new groan while one plays; the visitor's own limbs touching its body are no hit.
	[Fact]
	public void NoNewGroanWhileOnePlays()
	{
		Start(1);
		// With Floor gone, landing adds no further groan, so later groans come only from the
		// direct BodyLogicAction calls.
		Object.Destroy(GameObject.Find("Floor"));
		EngineHost.Run(2.5f);
		GameObject bull = GameObject.Find("GalnaTjuren");
		Assert.True(bull.transform.FindChild("Body").GetComponent<Collider>().enabled);
		VisitRigidBoddyCharacter v = bull.GetComponent<VisitRigidBoddyCharacter>();
		int before = Count("sound GalnaTjuren");
		Assert.Equal(1, before);
		// Two calls in a row give one groan, a call 0.2 s later is ignored while that groan plays,
		// and after 1 s more a call groans again.
		v.BodyLogicAction();
		v.BodyLogicAction();
		EngineHost.Run(0.2f);
		v.BodyLogicAction();
		Assert.Equal(before + 1, Count("sound GalnaTjuren"));
		EngineHost.Run(1f);
		v.BodyLogicAction();
		Assert.Equal(before + 2, Count("sound GalnaTjuren"));
		Play.NoErrors();
	}
}
