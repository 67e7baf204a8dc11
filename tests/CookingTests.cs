/*
 * Drives the cooking minigame through EngineHost: each test loads a scene, feeds mouse positions,
 * button states and key presses frame by frame, lets game time run, then checks object states,
 * positions, colours, level names and the sounds recorded in EngineHost.Played. The input helpers
 * each run frames of their own, so an assertion right after a click sees the game as it is after
 * those frames. Cooking2 is reached two ways: PlayToScene2 plays through the mixing scene, and
 * Scene2 seeds the recipe and loads Cooking2 directly. Most tests finish with Play.NoErrors.
 */
using UnityEngine;
using Xunit;

// The cooking scenes of the example (screen = world + (512, 384)): Gunpowder's home is at screen (132, 534),
// Flowers' at (132, 264); an ingredient above the bowl spans screen y 424..584 at x 512.
public class CookingTests
{
	/// <summary>
	/// Each input helper sets the input and then runs exactly one frame with EngineHost.Step, so
	/// Down followed by Up takes two frames, and Click takes four, with the button held still at
	/// one spot for the two middle frames.
	/// </summary>
	static void Down(float x, float y) { EngineHost.MousePosition = new Vector3(x, y, 0); EngineHost.SetMouseButton(0, true); EngineHost.Step(); }
	static void Move(float x, float y) { EngineHost.MousePosition = new Vector3(x, y, 0); EngineHost.Step(); }
	static void Up() { EngineHost.SetMouseButton(0, false); EngineHost.Step(); }
	static void Click(float x, float y) { Down(x, y); Move(x, y); Move(x, y); Up(); }

	/// <summary>
	/// Looked up by name on every call rather than kept, so after a respawn it reaches the new
	/// object that carries the same name.
	/// </summary>
	static CookingIngredientCutting Ingredient(string name) { return GameObject.Find(name).GetComponent<CookingIngredientCutting>(); }

	// Picks Gunpowder and swipes over it from screen y `from` to `to`, then off it.
	static void Cut(float from, float to)
	{
		Click(132, 534);
		// Half a second lets the picked Gunpowder reach its place over the bowl; the swipe then
		// runs at x 512 from `from` to `to`, and the move to y 700 takes the pointer off the
		// ingredient before the button is released.
		EngineHost.Run(0.5f);
		Down(512, from);
		Move(512, to);
		Move(512, 700);
		Up();
	}

	static CookingRecepie Recipe() { return GameObject.Find("CookingRecepie").GetComponent<CookingRecepie>(); }

	[Fact]
	public void PickSendHomeAndSwap()
	{
		Play.Scene("Cooking1");
		Click(132, 534);
		EngineHost.Run(0.5f);
		Assert.Equal("choosen", Ingredient("Gunpowder").state);
		// (0, 120) is screen (512, 504) less the (512, 384) offset, which is the middle of the
		// 424..584 span that a cut crosses.
		Assert.Equal(new Vector3(0, 120, 0), Ingredient("Gunpowder").transform.position);
		// Picking Flowers while Gunpowder is chosen sends Gunpowder back to world (-380, 150), its
		// screen home (132, 534) less the offset.
		Click(132, 264);
		EngineHost.Run(0.5f);
		Assert.Equal(new Vector3(-380, 150, 0), Ingredient("Gunpowder").transform.position);
		Assert.Equal("choosen", Ingredient("Flowers").state);
		// A click on empty space at (300, 100) puts the chosen Flowers back at world (-380, -120)
		// in state chooseAble.
		Click(300, 100);
		EngineHost.Run(0.5f);
		Assert.Equal("chooseAble", Ingredient("Flowers").state);
		Assert.Equal(new Vector3(-380, -120, 0), Ingredient("Flowers").transform.position);
		Play.NoErrors();
	}

	[Fact]
	public void CutFliesPartsSpraysSoundsAndRespawns()
	{
		Play.Scene("Cooking1");
		// Held before the cut so the original object can be told apart from the replacement that
		// respawns under the same name.
		GameObject cut = GameObject.Find("Gunpowder");
		Cut(434, 574);
		Assert.True(GameObject.Find("Front").rigidbody.velocity.x > 0);
		Assert.True(GameObject.Find("Back").rigidbody.velocity.x < 0);
		Assert.Null(GameObject.Find("Front").transform.parent);
		Assert.True(GameObject.Find("Gunpowder/DEmitter").GetComponent<ParticleSystem>().enableEmission);
		Assert.Contains("sound CookingCutting", EngineHost.Played);
		EngineHost.Run(2.5f);
		// Compared with == rather than Assert.Null: a destroyed object is still a live reference,
		// and only the equality operator reports it as null, as Unity's Object does.
		Assert.True(cut == null);
		CookingIngredientCutting fresh = Ingredient("Gunpowder");
		Assert.Equal(new Vector3(-380, 150, 0), fresh.transform.position);
		// The respawned Gunpowder is back at home with five children again, although Front was
		// detached from the one that was cut.
		Assert.Equal(5, fresh.transform.childCount);
		Play.NoErrors();
	}

	[Fact]
	public void CaughtPartsColourAndRaiseDoughAndReadyButton()
	{
		Play.Scene("Cooking1");
		Cut(434, 574);
		Assert.False(GameObject.Find("NextStageButton").renderer.enabled);
		// Two seconds let the pieces be caught: the Gunpowder entry then holds alpha 750, the
		// dough has risen above y -40.7, its red has dropped below 0.9 and the next-stage button
		// shows.
		EngineHost.Run(2);
		Assert.Equal(750f, Recipe().recepie["Gunpowder"].a);
		Assert.True(GameObject.Find("DoughPivot").transform.position.y > -40.7f);
		Assert.True(GameObject.Find("DoughPivot/Dough").renderer.material.color.r < 0.9f);
		Assert.True(GameObject.Find("NextStageButton").renderer.enabled);
		// Pieces caught frame after frame while the dough lags behind never lift it past its full height.
		for (int i = 0; i < 20; i++)
		{
			Recipe().FindAdd("Nails", new Color(0, 0, 0, 250));
			EngineHost.Step();
		}
		// Thirty seconds give the lagging dough time to catch up before its height is checked.
		EngineHost.Run(30);
		Assert.True(GameObject.Find("DoughPivot").transform.position.y <= 0);
		Play.NoErrors();
	}

	[Fact]
	public void NextStageKeepsRecipeAndBackGoesWhereCookingWasEntered()
	{
		Play.Scene("Room4_Bakery");
		// A click at the screen centre in the bakery opens Cooking1; the level name is checked
		// only after one more frame.
		Click(512, 384);
		EngineHost.Step();
		Assert.Equal("Cooking1", Application.loadedLevelName);
		Cut(434, 574);
		EngineHost.Run(2);
		// (952, 704) is the next-stage button; Click's own four frames are enough for Cooking2 to
		// load, and the Gunpowder entry set in Cooking1 is still there afterwards.
		Click(952, 704);
		Assert.Equal("Cooking2", Application.loadedLevelName);
		Assert.Equal(750f, Recipe().recepie["Gunpowder"].a);
		EngineHost.Step();
		Click(62, 704);
		EngineHost.Step();
		Assert.Equal("Room4_Bakery", Application.loadedLevelName);
		Play.NoErrors();
	}

	[Fact]
	public void SpaceBurstsTheBlendParticles()
	{
		Play.Scene("Cooking1");
		// One frame first, so the scene has started before the particle system is read and Space
		// is pressed.
		EngineHost.Step();
		ParticleSystem ps = GameObject.Find("BlendParticles").GetComponent<ParticleSystem>();
		Assert.False(ps.enableEmission);
		EngineHost.PressKey(KeyCode.Space);
		EngineHost.Step();
		Assert.True(ps.enableEmission);
		// The burst ends within one second of game time.
		EngineHost.Run(1);
		Assert.False(ps.enableEmission);
		Play.NoErrors();
	}

	[Fact]
	public void NoOtherPickWhileAnIngredientIsHeld()
	{
		Play.Scene("Cooking1");
		CookingMain main = Camera.main.GetComponent<CookingMain>();
		// Down and Up with no moves pick Gunpowder in two frames; while it is held, interaction is
		// refused, so the Flowers press that follows leaves Flowers at home in state chooseAble.
		Down(132, 534);
		Up();
		Assert.False(main.CanHavePermissionToInteract());
		Down(132, 264);
		Up();
		EngineHost.Run(0.5f);
		Assert.Equal("choosen", Ingredient("Gunpowder").state);
		Assert.Equal("chooseAble", Ingredient("Flowers").state);
		Assert.Equal(new Vector3(-380, -120, 0), Ingredient("Flowers").transform.position);
		Assert.False(main.CanHavePermissionToInteract());
	}

	// The side the swipe starts nearer picks the direction; swipe height over ingredient height is the
	// strength, and a longer swipe pushes the content more gently (s = 1 - strength); a swipe the wrong way
	// still cuts, at s = 0.001. The content gets 333..667 * s upwards or downwards, less two steps of gravity.
	[Theory]
	[InlineData(434, 574, 1, 0.125f)]
	[InlineData(434, 474, 1, 0.75f)]
	[InlineData(574, 434, -1, 0.125f)]
	[InlineData(444, 429, 1, 0.001f)]
	[InlineData(564, 574, -1, 0.001f)]
	public void CutDirectionAndStrength(float from, float to, int dir, float s)
	{
		Play.Scene("Cooking1");
		Cut(from, to);
		// Adding 40 undoes the two gravity steps named above; e.g. 434 to 574 covers 140 of the
		// 160-high span, strength 0.875, s = 0.125, so the push must lie in about 41.7..83.3. A
		// swipe from 444 starts nearer the bottom edge at 424 but moves down to 429, the wrong
		// way.
		float vy = GameObject.Find("Content").rigidbody.velocity.y + 40;
		// Multiplying by dir turns a downward push into a positive value, so one range serves both
		// directions.
		Assert.InRange(vy * dir, 333.3f * s - 0.01f, 666.7f * s + 0.01f);
		Play.NoErrors();
	}

	// An alpha of exactly 250 blends fast (0.2 of the way a frame), 70 medium (0.04), any other slowly (0.005).
	[Theory]
	[InlineData(250f, 0.2f)]
	[InlineData(70f, 0.04f)]
	[InlineData(100f, 0.005f)]
	public void RecipeColourBlendsByAlpha(float alpha, float rate)
	{
		Play.Scene("Cooking1");
		EngineHost.Step();
		// The expectation takes the dough's red as 0.95 before the call, and one call moves it
		// toward the added black by the rate: alpha 250 gives 0.95 × 0.8 = 0.76, compared to four
		// decimal places.
		Recipe().FindAdd("Nails", new Color(0, 0, 0, alpha));
		Assert.Equal(0.95f * (1 - rate), GameObject.Find("DoughPivot/Dough").renderer.material.color.r, 4);
		Assert.Equal(alpha, Recipe().recepie["Nails"].a);
	}

	// Cooking2 (screen): Shape1 (62,604) .. Shape6 (62,154), the tray around (682,204), the dough (312,184),
	// BagPink (972,584). From the mixing scene with a cut Gunpowder, as played.
	static void PlayToScene2()
	{
		Play.Scene("Cooking1");
		// Set to true before playing through; OvenBakesPopsToppingsOnceAndEnds expects the end of
		// the bake to turn it back to false.
		CookingMain.SAYINTRO = true;
		Cut(434, 574);
		EngineHost.Run(2);
		Click(952, 704);
	}

	// Straight into Cooking2 with these recipe entries.
	static CookingShapeManager Scene2(params string[] toppings)
	{
		Play.Scene("Cooking1");
		// One frame lets the mixing scene start before entries are added; each entry gets grey at
		// alpha 250.
		EngineHost.Step();
		foreach (string t in toppings)
			Recipe().FindAdd(t, new Color(0.5f, 0.5f, 0.5f, 250));
		// Cooking2 is loaded directly, with no cut and no next-stage click, and the entries added
		// above are read there.
		EngineHost.LoadScene("Cooking2");
		EngineHost.Step();
		return GameObject.Find("Shapes").GetComponent<CookingShapeManager>();
	}

	[Fact]
	public void IntroFadesInSpeaksAndDropsTheDough()
	{
		PlayToScene2();
		GameObject fade = GameObject.Find("CookingFade");
		// Right after the next-stage click the fade covers the scene and the first line has
		// played; 4.5 s later the fade is hidden at alpha 0, both further sounds have played, and
		// the dough has landed at world (-200, -200), which is screen (312, 184), with its
		// collider on.
		Assert.True(fade.renderer.enabled);
		Assert.Contains("sound 014_01", EngineHost.Played);
		EngineHost.Run(4.5f);
		Assert.False(fade.renderer.enabled);
		Assert.Equal(0f, fade.renderer.material.color.a);
		Assert.Contains("sound 014_02", EngineHost.Played);
		Assert.Contains("sound Dough_land", EngineHost.Played);
		Assert.Equal(new Vector3(-200, -200, 0), GameObject.Find("DoughPivot").transform.position);
		Assert.True(GameObject.Find("DoughPivot/Dough").collider.enabled);
		Play.NoErrors();
	}

	[Fact]
	public void ChooseCutterStampAndDragCookies()
	{
		PlayToScene2();
		EngineHost.Run(4.5f);
		CookingShapeManager csm = GameObject.Find("Shapes").GetComponent<CookingShapeManager>();
		// Choosing Shape1 at (62, 604) moves it to world (-250, 300) within half a second; the
		// click on the tray at (600, 200) then stamps one Cookie01 clone and shows the next-stage
		// button.
		Click(62, 604);
		EngineHost.Run(0.5f);
		Assert.Equal(new Vector3(-250, 300, 0), GameObject.Find("Shape1").transform.position);
		Click(600, 200);
		Assert.Equal("Cookie01(Clone)", csm.cookies[0].name);
		Assert.True(GameObject.Find("NextStageButton").renderer.enabled);
		// Dragging the dough from (312, 184) onto the tray at (750, 250) stamps a second cookie;
		// the drag that ends at (400, 600) off the tray adds none, which the list, the live
		// CookingCookie objects and the button's count all show.
		Down(312, 184);
		Move(750, 250);
		Up();
		Assert.Equal(2, csm.cookies.Count);
		Down(312, 184);
		Move(400, 600);
		Up();
		EngineHost.Run(1);
		Assert.Equal(2, csm.cookies.Count);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(CookingCookie)).Length);
		Assert.Equal(2, GameObject.Find("NextStageButton").GetComponent<CookingNextStageButton>().amountOfCookies);
		Play.NoErrors();
	}

	[Fact]
	public void FrostACookieAndSquirt()
	{
		PlayToScene2();
		Click(600, 200);
		// BagPink at (972, 584) takes up pink frosting; the next click on the cookie frosts it
		// with colour (1, 0.5, 0.8, 1), and a click away at (400, 650) squirts.
		Click(972, 584);
		EngineHost.Run(0.5f);
		Click(600, 200);
		GameObject frosting = GameObject.Find("Shapes").GetComponent<CookingShapeManager>().cookies[0].transform.FindChild("Frosting").gameObject;
		Assert.True(frosting.renderer.enabled);
		Assert.Equal(new Color(1, 0.5f, 0.8f, 1), frosting.renderer.material.color);
		Assert.Contains("sound Glacyr_cakes", EngineHost.Played);
		Click(400, 650);
		Assert.True(GameObject.Find("FrostingEmitter").GetComponent<ParticleSystem>().enableEmission);
		Play.NoErrors();
	}

	[Fact]
	public void OvenBakesPopsToppingsOnceAndEnds()
	{
		PlayToScene2();
		Click(600, 200);
		// Kept before the bake so the test can check that the baked cookie is destroyed.
		GameObject cookie = GameObject.Find("Shapes").GetComponent<CookingShapeManager>().cookies[0];
		Click(952, 704);
		Assert.Contains("sound 014_03", EngineHost.Played);
		Assert.True(GameObject.Find("OvenSceneBg/Pippi/Body").renderer.enabled);
		// 1.5 s into the bake the cookie stops growing; 8 s later it is gone, the oven component
		// is removed, the Gunpowder effect has sounded exactly three times and SAYINTRO is false
		// again.
		EngineHost.Run(1.5f);
		Assert.True(cookie.GetComponent<CookingCookie>().stopGrowth);
		EngineHost.Run(8);
		Assert.True(cookie == null);
		Assert.Null(Camera.main.GetComponent<CookingOven>());
		Assert.Equal(3, EngineHost.Played.FindAll(p => p.StartsWith("sound CookingEffectGunpowder")).Count);
		Assert.False(CookingMain.SAYINTRO);
		Play.NoErrors();
	}

	// A cookie stamped while the oven runs stays counted and readies the button for the next bake.
	[Fact]
	public void CookieStampedDuringTheBakeIsBakedNext()
	{
		CookingShapeManager csm = Scene2("Gunpowder");
		Click(600, 200);
		Click(952, 704);
		EngineHost.Run(1);
		// A second cookie is stamped one second into the running bake.
		Click(800, 100);
		// Read after that second stamp; the second bake must destroy this entry and bring the
		// button's count to 0.
		GameObject cookie = csm.cookies[0];
		EngineHost.Run(10);
		CookingNextStageButton button = GameObject.Find("NextStageButton").GetComponent<CookingNextStageButton>();
		Assert.Equal(1, button.amountOfCookies);
		Assert.True(button.renderer.enabled);
		Click(952, 704);
		EngineHost.Run(10);
		Assert.True(cookie == null);
		Assert.Equal(0, button.amountOfCookies);
		Play.NoErrors();
	}

	[Fact]
	public void TrayTakesAtMostSevenCookies()
	{
		CookingShapeManager csm = Scene2("Gunpowder");
		for (int i = 0; i < 8; i++)
			Click(500 + 50 * i, 150);
		Assert.Equal(7, csm.cookies.Count);
		Play.NoErrors();
	}

	// A held stamp grows the cookie by 2.4 % a frame until its scale, to one decimal, is 1.3 of the
	// prefab's (Cookie06: 1.0), or passes it when a step is wider than the rounding; then it stops for good.
	[Theory]
	[InlineData(604, 1, 1.3f)]
	[InlineData(154, 1, 1.0f)]
	[InlineData(604, 5.05f, 6.7f)]
	public void GrowStopsAtItsShapesSize(float shapeY, float prefabScale, float size)
	{
		CookingShapeManager csm = Scene2("Gunpowder");
		for (int i = 1; i <= 6; i++)
			((GameObject)Resources.Load("Cooking/Shapes/Cookie0" + i)).transform.localScale = Vector3.one * prefabScale;
		Click(62, shapeY);
		EngineHost.Run(0.5f);
		Down(600, 200);
		CookingCookie cookie = csm.cookies[0].GetComponent<CookingCookie>();
		// Steps while the stamp stays pressed, up to 100 frames, and stops as soon as growth has
		// stopped.
		for (int i = 0; i < 100 && !cookie.stopGrowth; i++)
			EngineHost.Step();
		Assert.Equal(size, (float)System.Math.Round(cookie.transform.localScale.x, 1));
		// Once growth has stopped, a further Grow call returns false.
		Assert.False(cookie.Grow());
		Play.NoErrors();
	}

	// Each spot index gets one topping, from the groups the recipe names; none without one.
	[Theory]
	[InlineData("Gunpowder", 3)]
	[InlineData("Gunpowder,Flowers", 3)]
	[InlineData("Sprinkles", 0)]
	public void ToppingSpotsAreSharedOutByTheRecipe(string recipe, int spots)
	{
		// Sprinkles names none of the three groups, so no spot gets a topping.
		CookingShapeManager csm = Scene2(recipe.Split(','));
		Click(600, 200);
		Transform cookie = csm.cookies[0].transform;
		// GrowIngredients is called directly rather than through a bake, so only the sharing out
		// of spots is checked.
		cookie.GetComponent<CookingCookie>().GrowIngredients();
		Assert.Equal(spots, cookie.GetComponentsInChildren<CookingIngredientGrow>().Length);
		for (int i = 0; i < spots; i++)
		{
			int taken = 0;
			// Child i of each group stands for spot i: exactly one group may hold a grower there,
			// and Contains on the recipe string checks that the recipe named that group.
			foreach (string group in new[] { "Gunpowder", "Flowers", "Nails" })
				if (cookie.FindChild(group).GetChild(i).GetComponent<CookingIngredientGrow>() != null)
				{
					Assert.Contains(group, recipe);
					taken++;
				}
			Assert.Equal(1, taken);
		}
		Play.NoErrors();
	}
}
