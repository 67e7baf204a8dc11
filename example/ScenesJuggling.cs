// The juggling scene: Pippi on the right throws porcelain to the left; pieces fly between two walls above the
// floor. World units are screen pixels (camera at the centre, orthographic size 384), as the scripts' pixel
// offsets and forces take them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddJuggling(Dictionary<string, Action> b)
	{
		b["Juggling"] = BuildJuggling;
	}

	static void BuildJuggling()
	{
		GameObject cam = PixelCamera(-1000, typeof(JuggleMain));
		// Gravity and the pieces' mass (14) are the example's choice: a throw rises about 150-200 units, a tap
		// on a falling piece adds 750 units/s upwards.
		Physics.gravity = new Vector3(0, -800, 0);
		JuggleMain jm = cam.GetComponent<JuggleMain>();

		// The "+n" text that flies to the score, and the restart button (in front of everything).
		GameObject indicator = Make("ScoreIndicator", null, typeof(TextMesh), typeof(Renderer), typeof(JuggleScoreIndicator));
		indicator.renderer.SetSize(new Vector3(40, 40, 1));
		indicator.active = false;
		jm.scoreIndicatorPrefab = indicator;
		GameObject restart = JuggleBox("RestartButton", null, new Vector3(0, 0, -50), new Vector3(200, 100, 10));
		restart.AddComponent<JuggleRestartButtonClick>();
		restart.active = false;
		jm.restartButtonPrefab = restart;

		// Pippi: Body plays "throw", Body/Vase shows the piece about to leave her hand, Body/Head/Mouth speaks.
		GameObject pippi = Make("Pippi", null);
		pippi.transform.position = new Vector3(300, -250, 0);
		GameObject body = Make("Body", pippi.transform);
		body.transform.position = pippi.transform.position;
		Clips(body, 1, "throw");
		GameObject vase = Make("Vase", body.transform, typeof(exSprite));
		vase.transform.position = new Vector3(260, -130, 0);
		exAtlas atlas = new exAtlas();
		atlas.elements = new exAtlas.Element[8];
		for (int i = 0; i < atlas.elements.Length; i++)
			atlas.elements[i] = new exAtlas.Element { name = "Vase" + (i + 1), originalWidth = 80, originalHeight = 80 };
		vase.GetComponent<exSprite>().atlas = atlas;
		Make("Mouth", Make("Head", body.transform).transform, typeof(exSpriteAnimation));

		// The spawner and its eight pieces, each sharing the tap-target prefab.
		GameObject click = JuggleBox("ClickCollider", null, Vector3.zero, new Vector3(160, 160, 40));
		click.AddComponent<JuggleClickCollider>();
		click.active = false;
		JuggleObjectSpawner spawner = Make("JuggleObjectSpawner", null, typeof(JuggleObjectSpawner)).GetComponent<JuggleObjectSpawner>();
		spawner.juggleObjectPorsalineMing = JugglePiece("Ming", click);
		spawner.juggleObjectPorsalineAngelica = JugglePiece("Angelica", click);
		spawner.juggleObjectPorsalineUrn = JugglePiece("Urn", click);
		spawner.juggleObjectPorsalineVase = JugglePiece("Vase", click);
		spawner.juggleObjectPorsalinePot = JugglePiece("Pot", click);
		spawner.juggleObjectPorsalineOctupus = JugglePiece("Octupus", click);
		spawner.juggleObjectPorsalinePlate = JugglePiece("Plate", click);
		spawner.juggleObjectPorsalineDish = JugglePiece("Dish", click);

		// Floor and walls (solid, deep enough in z for the shards thrown out of the plane).
		JuggleBox("Floor", null, new Vector3(0, -384, 0), new Vector3(1200, 40, 600));
		JuggleBox("WallLeft", null, new Vector3(-532, 0, 0), new Vector3(40, 2000, 600));
		JuggleBox("WallRight", null, new Vector3(532, 0, 0), new Vector3(40, 2000, 600));

		GameObject herrN = Make("HerrN", null, typeof(JuggleHerrN));
		herrN.transform.position = new Vector3(-380, -300, 0);
		Clips(herrN, 1, "scared");

		GameObject score = Make("Score", null, typeof(TextMesh), typeof(JuggleScoreCounter));
		score.transform.position = new Vector3(440, 330, 0);
		score.GetComponent<TextMesh>().text = "0";
		GameObject counter = Make("PorsalineCounter", null, typeof(Renderer), typeof(JugglePorsalineCounter));
		Make("Porsaline", counter.transform, typeof(Renderer));
	}

	// A piece prefab: collider, body, JuggleObject, and Shards/1..5 (sprites hidden until it breaks).
	static GameObject JugglePiece(string name, GameObject click)
	{
		GameObject p = JuggleBox(name, null, Vector3.zero, new Vector3(80, 80, 20));
		Rigidbody rb = p.AddComponent<Rigidbody>();
		rb.mass = 14;
		rb.constraints = RigidbodyConstraints.FreezePositionZ;
		p.AddComponent<JuggleObject>().juggleClickColliderPrefab = click;
		Transform shards = Make("Shards", p.transform).transform;
		for (int i = 1; i <= 5; i++)
			Make("" + i, shards, typeof(Renderer)).renderer.SetSize(new Vector3(30, 30, 1));
		p.active = false;
		return p;
	}

	static GameObject JuggleBox(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject go = Make(name, parent, typeof(BoxCollider));
		go.transform.position = position;
		go.GetComponent<BoxCollider>().size = size;
		return go;
	}
}
