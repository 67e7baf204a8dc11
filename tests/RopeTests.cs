using UnityEngine;
using Xunit;

public class RopeTests
{
	// The rope scene as entered after leaving `room` ("" = no room left yet).
	static A0016_PippiController Start(string room)
	{
		Settings.SetLastVisitedRoom(room);
		Play.Scene("RopeWalk");
		EngineHost.Step();
		return GameObject.Find("Mover").GetComponent<A0016_PippiController>();
	}

	static void Tilt(float angle)
	{
		GameObject.Find("Pippi_Pivot").GetComponent<HingeJoint>().angle = angle;
		EngineHost.Step();
	}

	// Points at world x and runs one frame.
	static void Point(float x)
	{
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, 0, 0));
		EngineHost.Step();
	}

	static void Click(string path)
	{
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(GameObject.Find(path).transform.position);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step();
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step();
	}

	static int Count(string prefix)
	{
		return EngineHost.Played.FindAll(p => p.StartsWith(prefix)).Count;
	}

	// Room8_Attic2 starts on the left; other rooms on the right, mirrored.
	[Theory]
	[InlineData("Room8_Attic2", true, -4.8f, 1f)]
	[InlineData("Room2_Hall", false, 3.998583f, -1f)]
	public void RoomLeftChoosesTheSide(string room, bool leftToRight, float startX, float bodyScaleX)
	{
		Settings.SetLastVisitedRoom("");
		Play.Scene(room);
		Click("RopeDoor");
		EngineHost.Step();
		Assert.Equal("RopeWalk", Application.loadedLevelName);
		EngineHost.Step();
		A0016_PippiController pc = GameObject.Find("Mover").GetComponent<A0016_PippiController>();
		Assert.Equal(leftToRight, pc.fromLeftToRight);
		Assert.Equal(startX, pc.transform.position.x, 3);
		Transform body = GameObject.Find("Pippi_Pivot/Pippi_Body").transform;
		Assert.Equal(bodyScaleX, body.localScale.x);
		Assert.True(body.GetComponentInChildren<Renderer>().enabled);
		Play.NoErrors();
	}

	// The held pointer leads the Mover along the curve; its speed pushes Pippi by the angle's side.
	[Theory]
	[InlineData(10f, 100f, -13f)]
	[InlineData(-10f, 100f, -6.5f)]
	[InlineData(10f, -100f, 6.5f)]
	[InlineData(0f, 100f, 0f)]
	public void WalkFollowsThePointerAndPushes(float angle, float dx, float push)
	{
		A0016_PippiController pc = Start("Room8_Attic2");
		Tilt(angle);
		EngineHost.MousePosition = new Vector3(400, 384, 0);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step();
		EngineHost.MousePosition = new Vector3(400 + dx, 384, 0);
		EngineHost.Step();
		float x = Camera.main.ScreenToWorldPoint(EngineHost.MousePosition).x;
		Assert.Equal(x, pc.transform.position.x, 3);
		Assert.Equal(pc.amplitude * Mathf.Cos(pc.period * x) + pc.adjustment, pc.transform.position.y, 3);
		EngineHost.Step();
		Assert.Equal(push, GameObject.Find("Pippi_Pivot").rigidbody.velocity.x, 3);
		Play.NoErrors();
	}

	// A lean past dangerAngle says a warning line, not again for 3 s; the safe band cheers once.
	[Fact]
	public void LeanWarnsThenAudienceCheers()
	{
		Start("Room8_Attic2");
		int cheers = Count("sound Audience_Cheer");
		Tilt(25);
		int lines = Count("sound 022_04_");
		Assert.True(lines > 0);
		Assert.Contains("anim SpeakSprite1", EngineHost.Played);
		EngineHost.Run(2.5f);
		Assert.Equal(lines, Count("sound 022_04_"));
		EngineHost.Run(0.6f);
		Assert.True(Count("sound 022_04_") > lines);
		Tilt(0);
		int after = Count("sound Audience_Cheer");
		Assert.True(after > cheers);
		EngineHost.Run(1f);
		Assert.Equal(after, Count("sound Audience_Cheer"));
		Play.NoErrors();
	}

	// A fall puts the fall prefab in Pippi's place, plays the falling sound and a losing line.
	[Fact]
	public void FallLosesTheRound()
	{
		Start("");
		Tilt(-75);
		Assert.NotNull(GameObject.Find("Pippi_FallRight(Clone)"));
		Assert.False(GameObject.Find("Pippi_Body/Body_Pivot").renderer.enabled);
		Assert.Contains(EngineHost.Played, p => p.StartsWith("sound Pippi_Falling_"));
		EngineHost.Run(1.5f);
		Assert.True(Camera.main.GetComponent<A0016_GameController>().gameHasEnded);
		Assert.Equal(1, Count("sound 022_03_"));
		EngineHost.Run(2.5f);
		GameObject replay = GameObject.Find("ReplayButton");
		Assert.True(replay.renderer.enabled);
		Assert.Equal(1f, replay.transform.localScale.x, 2);
		Play.NoErrors();
	}

	// Past the goal Pippi bows and speaks, the plate counts, replay reloads.
	[Fact]
	public void WinBowsCountsAndReplays()
	{
		A0016_PippiController pc = Start("Room8_Attic2");
		EngineHost.Run(1.5f);
		EngineHost.SetMouseButton(0, true);
		Point(0);
		Point(3.5f);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step();
		Assert.Equal(1, Count("sound 022_01_"));
		Assert.Contains("anim SpeakSprite2", EngineHost.Played);
		EngineHost.Step();
		Assert.True(GameObject.Find("Pippi_Win(Clone)").GetComponent<A0016_PippiWin>().animationIsPlaying);
		EngineHost.Run(3.5f);
		Assert.Equal("2", GameObject.Find("ScorePlate/ScoreText").GetComponent<exSpriteFont>().text);
		Click("ReplayButton");
		EngineHost.Run(0.6f);
		A0016_PippiController again = GameObject.Find("Mover").GetComponent<A0016_PippiController>();
		Assert.NotSame(pc, again);
		Assert.False(Camera.main.GetComponent<A0016_GameController>().gameHasEnded);
		Play.NoErrors();
	}

	// The plate slides into the corner; the button fades out, on via Transit; the room left is kept.
	[Fact]
	public void PlateSlidesInAndTransitionLeaves()
	{
		Start("Room2_Hall");
		EngineHost.Run(2.5f);
		Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		Transform plate = GameObject.Find("ScorePlate").transform;
		Assert.Equal(corner.x, plate.position.x, 3);
		Assert.Equal(corner.y, plate.position.y, 3);
		Assert.Equal("0", GameObject.Find("ScorePlate/ScoreText").GetComponent<exSpriteFont>().text);
		Assert.Equal("1", GameObject.Find("ScorePlate/MultiplierBg/MultiplierText").GetComponent<exSpriteFont>().text);
		Click("TransitionButton");
		Assert.Contains("sound Transition_Swoosh", EngineHost.Played);
		EngineHost.Run(0.5f);
		Assert.True(GameObject.Find("Fade").renderer.material.color.a > 0.3f);
		Assert.Equal("RopeWalk", Application.loadedLevelName);
		EngineHost.Run(1f);
		Assert.Equal("Room8_Attic2", Application.loadedLevelName);
		Assert.Equal("Room2_Hall", Settings.GetLastVisitedRoom());
		Play.NoErrors();
	}

	// The fall angle by side (-50 left to right, -70 the other way, +50 both), none past ±125.
	[Theory]
	[InlineData("Room8_Attic2", -55f, "Pippi_FallRight(Clone)")]
	[InlineData("Room8_Attic2", -45f, null)]
	[InlineData("", -65f, null)]
	[InlineData("", -75f, "Pippi_FallRight(Clone)")]
	[InlineData("", 55f, "Pippi_FallLeft(Clone)")]
	[InlineData("Room8_Attic2", 45f, null)]
	[InlineData("Room8_Attic2", -130f, null)]
	[InlineData("", 130f, null)]
	public void FallAngleBySide(string room, float angle, string fall)
	{
		A0016_PippiController pc = Start(room);
		Tilt(angle);
		Assert.Equal(fall != null, pc.GetFallingState());
		if (fall != null)
			Assert.NotNull(GameObject.Find(fall));
		Play.NoErrors();
	}

	// No shove in the first 2 s; one comes within the next 6 s.
	[Fact]
	public void ShovesStartAfterTwoSeconds()
	{
		Start("");
		Rigidbody body = GameObject.Find("Pippi_Pivot").rigidbody;
		float firstShove = -1;
		while (Time.time < 8f && firstShove < 0)
		{
			EngineHost.Step();
			if (body.velocity.x != 0f)
				firstShove = Time.time;
		}
		Assert.InRange(firstShove, 2f, 8f);
		Play.NoErrors();
	}

	// The Mover stops at the rope's ends, pinned while the pointer stays beyond.
	[Theory]
	[InlineData("", 5f, 6f, 4.1f)]
	[InlineData("Room8_Attic2", -6f, -6.5f, -5.5f)]
	public void EdgesClampTheMover(string room, float beyond, float further, float edge)
	{
		A0016_PippiController pc = Start(room);
		EngineHost.SetMouseButton(0, true);
		Point(beyond);
		Vector3 pinned = pc.transform.position;
		Assert.Equal(edge, pinned.x, 3);
		Point(further);
		Assert.Equal(pinned, pc.transform.position);
		Point(0);
		Assert.Equal(0f, pc.transform.position.x, 3);
		Play.NoErrors();
	}
}
