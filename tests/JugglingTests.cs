/*
 * Drives the Juggling scene on EngineHost, which steps frames, takes scripted mouse input and
 * lists each started animation and sound in Played as strings such as "anim …" and "sound …". The
 * tests check throwing, tapping, scoring, breaking and restarting. Start loads the scene and runs
 * until the first piece is in the air, then returns it from JuggleMain's history. Tap and Press
 * aim the pointer at a piece through the camera's screen projection and hold the button for one
 * frame. Each test ends with Play.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JugglingTests
{
	/// <summary>
	/// Looked up on each access rather than kept, because a restart reloads the scene and the old
	/// camera's JuggleMain goes away with it.
	/// </summary>
	static JuggleMain Main { get { return Camera.main.GetComponent<JuggleMain>(); } }

	// The scene after the first throw: the piece in the air.
	static GameObject Start()
	{
		Play.Scene("Juggling");
		// Runs 0.4 s so the first throw has happened and index 0 of the history exists before it
		// is read.
		EngineHost.Run(0.4f);
		return (GameObject)Main.juggleObjectHistory[0];
	}

	// Press on the piece (dx pixels right of it) for one frame, then release.
	static void Tap(GameObject piece, float dx = 0)
	{
		// dx is in screen pixels and is added after projecting the piece's world position, so a
		// positive dx presses right of its centre.
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(piece.transform.position) + new Vector3(dx, 0, 0);
		EngineHost.SetMouseButton(0, true);
		// One frame with the button held so the press is seen, then one released so the next Tap
		// begins with a fresh press.
		EngineHost.Step();
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step();
	}

	/// <summary>
	/// Exact matches only; prefix checks use StartsWith inline.
	/// </summary>
	static int Count(string played) { return EngineHost.Played.Count(p => p == played); }

	[Fact]
	public void PippiThrowsFirstLineThenMoreEvery15Seconds()
	{
		GameObject piece = Start();
		// At this point Played holds exactly these three entries in this order.
		Assert.Equal(new[] { "anim throw", "sound 021_01_2", "sound VAS_swish" }, EngineHost.Played);
		Assert.True(piece.rigidbody.velocity.y > 0);
		// Kinematic keeps physics from moving the piece, so it cannot fall and break during the 15
		// s wait.
		piece.rigidbody.isKinematic = true; // kept in the air
		// 14.5 s then 1 s straddles the 15 s mark: one piece before it, two after it, and the
		// second throw brings its own animation and line.
		EngineHost.Run(14.5f);
		Assert.Single(Main.juggleObjectHistory);
		EngineHost.Run(1f);
		Assert.Equal(2, Main.juggleObjectHistory.Count);
		Assert.Equal(2, Count("anim throw"));
		Assert.Equal(2, EngineHost.Played.Count(p => p.StartsWith("sound 021_01_")));
		Play.NoErrors();
	}

	[Fact]
	public void TapKnocksPieceUpWithSpinAndScoresOne()
	{
		GameObject piece = Start();
		// Zeroing horizontal speed means the sign of x below comes only from the tap.
		piece.rigidbody.velocity = new Vector3(0, piece.rigidbody.velocity.y, 0);
		float vy = piece.rigidbody.velocity.y, spin = piece.GetComponent<JuggleObject>().rotationalFactor;
		Tap(piece, 30);
		Assert.True(piece.rigidbody.velocity.y > vy + 500);
		Assert.Equal(spin + 2 * 30, piece.GetComponent<JuggleObject>().rotationalFactor, 2); // the offset is added twice
		// Pressing 30 px right of centre sends the piece left.
		Assert.True(piece.rigidbody.velocity.x < 0);
		Assert.Equal("+1", GameObject.Find("ScoreIndicator(Clone)").GetComponent<TextMesh>().text);
		// The indicator is gone 0.8 s after the tap, and by then the score text reads 1.
		EngineHost.Run(0.8f);
		Assert.Null(GameObject.Find("ScoreIndicator(Clone)"));
		Assert.Equal("1", GameObject.Find("Score").GetComponent<TextMesh>().text);
		Play.NoErrors();
	}

	[Fact]
	public void PieceShattersOnFloorAndRestartButtonRestarts()
	{
		GameObject piece = Start();
		JuggleMain jm = Main;
		// With no taps, 3 s is enough for the piece to fall, hit the floor and be destroyed.
		EngineHost.Run(3f);
		// Uses == rather than Assert.Null: a destroyed Unity object stays a live C# reference, but
		// its overloaded equality reports it equal to null.
		Assert.True(piece == null);
		Assert.True(jm.gameOver);
		// Any one of the four break sounds may play.
		Assert.Contains(EngineHost.Played, p => new[] { "sound Vas1", "sound Vas2", "sound Vas3", "sound Vas4" }.Contains(p));
		Assert.Contains("anim scared", EngineHost.Played);
		GameObject shards = GameObject.Find("Shards");
		Assert.Equal(5, shards.transform.childCount);
		Assert.All(shards.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
		GameObject button = GameObject.Find("RestartButton(Clone)");
		// The tap plus 0.6 s reloads the scene. The old JuggleMain is destroyed, the new one is
		// not over, the button is gone and the start line has played a second time.
		Tap(button);
		EngineHost.Run(0.6f);
		Assert.True(jm == null);
		Assert.False(Main.gameOver);
		Assert.Null(GameObject.Find("RestartButton(Clone)"));
		Assert.Equal(2, Count("sound 021_01_2"));
		Play.NoErrors();
	}

	[Fact]
	public void PorcelainCounterSlidesInAtTopRight()
	{
		Play.Scene("Juggling");
		Transform counter = GameObject.Find("PorsalineCounter").transform;
		Assert.Equal(new Vector3(440, 349, 3), counter.position);
		EngineHost.Run(2.1f);
		// After 2.1 s the counter sits at x 512 - 370 = 142, down from 440, with the same y and z.
		Assert.Equal(new Vector3(512 - 370, 349, 3), counter.position);
		Assert.True(counter.GetComponentsInChildren<Renderer>().All(r => r.enabled));
		Play.NoErrors();
	}

	// Pieces clink on each other and on the walls.
	[Theory]
	[InlineData(false, "sound Vas_krock_2")]
	[InlineData(true, "sound Vas_krock")]
	public void PiecesClink(bool onPiece, string clink)
	{
		GameObject piece = Start();
		// With onPiece false the piece goes to x -490, where the wall clink is expected. Otherwise
		// it goes onto a new copy of the spawner's PorsalineMing prefab, so the two overlap.
		Vector3 at = new Vector3(-490, 0, 0);
		if (onPiece)
			at = ((GameObject)Object.Instantiate(GameObject.Find("JuggleObjectSpawner").GetComponent<JuggleObjectSpawner>().juggleObjectPorsalineMing)).transform.position;
		piece.transform.position = at;
		// One step is enough for the contact to play the clink, and the contact does not end the
		// game.
		EngineHost.Step();
		Assert.Contains(clink, EngineHost.Played);
		Assert.False(Main.gameOver);
		Play.NoErrors();
	}

	// Falling: full push; rising on the first tap, or farther from the origin than at the last tap: full push;
	// rising closer to it: 400000 times (1 + the distance gained / 100).
	[Theory]
	[InlineData(-200f, 0f, 525000f)]
	[InlineData(200f, 0f, 525000f)]
	[InlineData(200f, 150f, 400000f)]
	public void TapForceBranches(float vy, float closer, float force)
	{
		GameObject piece = Start();
		Rigidbody rb = piece.rigidbody;
		// last only feeds diff, which the expected force uses only when closer > 0.
		Vector3 last = Vector3.up;
		if (closer > 0)
		{
			// A first tap at y 200 sets the distance of the last tap. Releasing makes the next
			// press a new tap.
			last = Press(piece, 200, 0);
			EngineHost.SetMouseButton(0, false);
			EngineHost.Step();
		}
		// For closer 150 the taps are at y about 200 and 50, so diff ≈ 150 and the expected force
		// is 400000 × (1 + 150 × 0.01) ≈ 1000000.
		float diff = last.magnitude - Press(piece, 200 - closer, vy).magnitude;
		float v0 = rb.velocity.y;
		EngineHost.Step();
		// Recovers the applied force from one frame: the velocity change minus gravity's share for
		// that frame, times mass, divided by the frame time.
		float pushed = (rb.velocity.y - v0 - Physics.gravity.y * Time.deltaTime) * rb.mass / Time.deltaTime;
		// The tolerance is 0.1% of the expected force.
		Assert.Equal(closer > 0 ? force * (1 + diff * 0.01f) : force, pushed, 0.001f * force);
		Play.NoErrors();
	}

	// Puts the piece at (0, y) moving at vy, then presses on it: where it was tapped.
	static Vector3 Press(GameObject piece, float y, float vy)
	{
		piece.transform.position = new Vector3(0, y, 0);
		piece.rigidbody.velocity = new Vector3(0, vy, 0);
		// The step lets physics take the new position and speed before the pointer is aimed at the
		// piece.
		EngineHost.Step();
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(piece.transform.position);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step();
		// Taken after the press frame, so the piece may have moved by one frame's speed away from
		// y.
		return piece.transform.position;
	}

	// After game over a tap neither pushes nor scores, and a second break brings no second button.
	[Fact]
	public void NoTapsOrScoringAfterGameOver()
	{
		GameObject piece = Start();
		piece.rigidbody.isKinematic = true;
		// A second piece placed low at (-200, -300) ends the game within 0.5 s while the first
		// piece hangs still.
		GameObject other = (GameObject)Object.Instantiate(GameObject.Find("JuggleObjectSpawner").GetComponent<JuggleObjectSpawner>().juggleObjectPorsalineUrn);
		other.transform.position = new Vector3(-200, -300, 0);
		EngineHost.Run(0.5f);
		Assert.True(Main.gameOver);
		piece.rigidbody.isKinematic = false;
		// Released with no speed, the piece could only rise through a working tap. It keeps
		// falling, its spin is unchanged and no indicator appears.
		piece.rigidbody.velocity = Vector3.zero;
		float spin = piece.GetComponent<JuggleObject>().rotationalFactor;
		Tap(piece, 30);
		Assert.True(piece.rigidbody.velocity.y < 0);
		Assert.Equal(spin, piece.GetComponent<JuggleObject>().rotationalFactor);
		Assert.Null(GameObject.Find("ScoreIndicator(Clone)"));
		EngineHost.Run(3f);
		Assert.True(piece == null);
		// Breaking this second piece adds no second restart button, and the score stays 0.
		Assert.Single(Object.FindObjectsOfType(typeof(JuggleRestartButtonClick)));
		Assert.Equal("0", GameObject.Find("Score").GetComponent<TextMesh>().text);
		Play.NoErrors();
	}

	// With no piece left (none broken), Pippi throws again once her throw is over, not before.
	[Fact]
	public void SpawnerThrowsWhenNoneIsLeft()
	{
		GameObject piece = Start();
		Object.Destroy(piece);
		// Counted from the deletion: no new throw within 0.5 s, one by 0.8 s and none more by 1.3
		// s. Nothing broke, so the game is not over.
		EngineHost.Run(0.5f);
		Assert.Equal(1, Count("anim throw"));
		EngineHost.Run(0.3f);
		Assert.Equal(2, Count("anim throw"));
		EngineHost.Run(0.5f);
		Assert.Equal(2, Count("anim throw"));
		Assert.False(Main.gameOver);
		Play.NoErrors();
	}
}
