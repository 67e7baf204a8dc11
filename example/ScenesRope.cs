// Rope walking (A0016_*): the rope scene and two rooms whose transition buttons lead to it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The two rooms share a builder and differ only in where the door sits. Both doors lead to
	/// RopeWalk.
	/// </summary>
	static partial void AddRope(Dictionary<string, Action> b)
	{
		b["RopeWalk"] = BuildRopeWalk;
		b["Room8_Attic2"] = () => BuildRopeRoom(new Vector3(4, -3, 0));
		b["Room2_Hall"] = () => BuildRopeRoom(new Vector3(-4, -3, 0));
	}

	static void BuildRopeRoom(Vector3 door)
	{
		// The rope scenes use MainCamera rather than PixelCamera, so positions are in world units
		// (a door at x = ±4), not pixels.
		GameObject cam = MainCamera();
		RopeTransition("RopeDoor", door, "RopeWalk", cam.GetComponent<Camera>());
	}

	static void BuildRopeWalk()
	{
		GameObject cam = MainCamera(typeof(A0016_GameController));
		Camera camera = cam.GetComponent<Camera>();
		A0016_GameController gc = cam.GetComponent<A0016_GameController>();
		Make("AC_TimerObject", null, typeof(AC_Timer));
		GameObject audience = Make("AudienceObject", null, typeof(AudioSource), typeof(A0016_Audience));
		// The audience gets one extra clip, a 1.5 s cheer.
		audience.GetComponent<A0016_Audience>().extras = new AudioClip[] { RopeClip("Audience_Cheer", 1.5f) };
		Make("Left_Help_Arrow", null, typeof(Renderer)).transform.position = new Vector3(-2, 2, 0);
		Make("Right_Help_Arrow", null, typeof(Renderer)).transform.position = new Vector3(2, 2, 0);

		// Prefabs: the two falls and the bowing Pippi, each with a speaking mouth.
		Transform fallRight = RopePrefab("Pippi_FallRight").transform;
		Transform fallLeft = RopePrefab("Pippi_FallLeft").transform;
		GameObject win = RopePrefab("Pippi_Win");
		// The win prefab bows 3 times with two 64x64 textures. The controller reaches it through
		// gc.pippiWin.
		A0016_PippiWin pw = win.AddComponent<A0016_PippiWin>();
		pw.textures = new Texture2D[] { new Texture2D(64, 64), new Texture2D(64, 64) };
		pw.nrOfBows = 3;
		gc.pippiWin = win.transform;

		// Pippi hangs on the hinge at the left end of the rope; the mirrored body faces the other way.
		GameObject pivot = Make("Pippi_Pivot", null, typeof(Rigidbody), typeof(HingeJoint));
		GameObject body = RopeBody("Pippi_Body", pivot.transform, fallRight, fallLeft);
		// A scale of -1 on x mirrors the second body left to right. It is built like the first and
		// shares the same fall prefabs.
		RopeBody("Pippi_BodyMirror", pivot.transform, fallRight, fallLeft).transform.localScale = new Vector3(-1, 1, 1);
		Make("Weight", pivot.transform, typeof(Renderer)).transform.localPosition = new Vector3(0, -1.5f, 0);
		Make("WeightMirror", pivot.transform, typeof(Renderer)).transform.localPosition = new Vector3(0, -1.5f, 0);
		// The pivot is moved only after its children are attached, so they come along: the
		// weights, 1.5 below it, end at (-4.8, -1.2, 0).
		pivot.transform.position = new Vector3(-4.8f, 0.3f, 0);

		GameObject mover = Make("Mover", null, typeof(A0016_PippiController));
		A0016_PippiController pc = mover.GetComponent<A0016_PippiController>();
		pc.pippi = pivot.transform;
		// Only the unmirrored body is handed to the controller.
		pc.pippiBody = body.transform;
		pc.hinge = pivot.GetComponent<HingeJoint>();
		pc.amplitude = -0.5f;
		pc.period = 0.3f;
		pc.adjustment = 0.2f;
		pc.pushSpeed = 65;

		GameObject plate = Make("ScorePlate", null, typeof(A0016_ScorePlate));
		plate.GetComponent<A0016_ScorePlate>().myCamera = camera;
		Make("ScoreText", plate.transform, typeof(exSpriteFont));
		GameObject multiplier = Make("MultiplierBg", plate.transform, typeof(Renderer), typeof(ScoreMultiplierPlate));
		Make("MultiplierText", multiplier.transform, typeof(exSpriteFont));
		gc.scorePlate = plate.GetComponent<A0016_ScorePlate>();

		GameObject replay = Make("ReplayButton", null, typeof(Renderer), typeof(BoxCollider), typeof(A0016_ReplayButton));
		replay.renderer.SetSize(new Vector3(2, 2, 1));
		replay.GetComponent<A0016_ReplayButton>().myCamera = camera;
		gc.replayButton = replay.GetComponent<A0016_ReplayButton>();

		// From RopeWalk this button always leads to Room8_Attic2, whichever room the player came
		// from.
		RopeTransition("TransitionButton", new Vector3(-3, 4.2f, 0), "Room8_Attic2", camera);
		GameObject fade = Make("Fade", null, typeof(Renderer), typeof(Fade));
		// The fade starts fully transparent black with its renderer off.
		fade.renderer.material.color = new Color(0, 0, 0, 0);
		fade.renderer.enabled = false;
	}

	// A body: Body_Pivot with the fall watcher and the head with its speaking mouth.
	static GameObject RopeBody(string name, Transform pivot, Transform fallRight, Transform fallLeft)
	{
		// Builds name/Body_Pivot/Pippi_FallAnim and
		// Body_Pivot/Head_Pivot/Pippi_Head/Pippi_1_Mouth. Since it is called twice, each body gets
		// its own fall watcher, with a danger angle of 20, and both point at the same two fall
		// prefabs.
		GameObject body = Make(name, pivot);
		GameObject bodyPivot = Make("Body_Pivot", body.transform, typeof(Renderer));
		GameObject fallAnim = Make("Pippi_FallAnim", bodyPivot.transform, typeof(Renderer), typeof(A0016_PippiAnim));
		A0016_PippiAnim anim = fallAnim.GetComponent<A0016_PippiAnim>();
		anim.dangerAngle = 20;
		anim.pippi_FallRight = fallRight;
		anim.pippi_FallLeft = fallLeft;
		GameObject head = Make("Pippi_Head", Make("Head_Pivot", bodyPivot.transform).transform, typeof(Renderer));
		RopeMouth("Pippi_1_Mouth", head.transform);
		return body;
	}

	// An inactive prefab with a sprite and a speaking child "Mouth".
	static GameObject RopePrefab(string name)
	{
		GameObject prefab = Make(name, null, typeof(Renderer));
		RopeMouth("Mouth", prefab.transform);
		// Deactivated after the mouth is attached, so the whole prefab, mouth included, starts out
		// inactive.
		prefab.active = false;
		return prefab;
	}

	static void RopeMouth(string name, Transform parent)
	{
		GameObject mouth = Make(name, parent, typeof(Renderer), typeof(AudioSource), typeof(A0016_MouthAnim));
		A0016_MouthAnim ma = mouth.GetComponent<A0016_MouthAnim>();
		// One 32x32 frame and two falling sounds, of 1 s and 1.2 s.
		ma.frames = new Texture2D[] { new Texture2D(32, 32) };
		ma.fallingSounds = new AudioClip[] { RopeClip("Pippi_Falling_1", 1f), RopeClip("Pippi_Falling_2", 1.2f) };
		GameObject speak = Make("SpeakSprite", mouth.transform, typeof(Renderer), typeof(exSpriteAnimation));
		// The SpeakSprite child starts with its renderer off. It holds two looping four-frame
		// clips of 0.4 s each.
		speak.renderer.enabled = false;
		foreach (string clip in new string[] { "SpeakSprite1", "SpeakSprite2" })
			speak.GetComponent<exSpriteAnimation>().animations.Add(new exSpriteAnimClip { name = clip, frames = 4, length = 0.4f, loop = true });
	}

	static void RopeTransition(string name, Vector3 position, string gotoScene, Camera camera)
	{
		GameObject button = Make(name, null, typeof(Renderer), typeof(BoxCollider), typeof(AudioSource), typeof(TransitionEffect), typeof(A0016_Transition));
		button.transform.position = position;
		// The button is 1x1 world unit and carries a 0.5 s swoosh clip.
		button.renderer.SetSize(new Vector3(1, 1, 1));
		button.audio.clip = RopeClip("Transition_Swoosh", 0.5f);
		A0016_Transition t = button.GetComponent<A0016_Transition>();
		t.gotoScene = gotoScene;
		t.myCamera = camera;
	}

	static AudioClip RopeClip(string name, float seconds)
	{
		// Mono at 44100 Hz. The sample count is seconds times 44100, truncated, so 1.5 s gives
		// 66150 samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}
}
