/*
 * Plays the TeaParty scene through EngineHost's simulated mouse and clock, and checks grabbing,
 * pouring, serving, tasting and the inventory. At gives an object's screen point and Guest the
 * centre of a guest's collider bounds, so drops land on the body. Press, Release and Drag each
 * advance one step per input change, and Hold keeps the button down while the pot follows the
 * pointer. Start waits 2.5 s into the scene before any input. Most tests read component fields and
 * count exact lines in EngineHost.Played; the taste and parser tests call the game code directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TeaPartyTests
{
	static Vector3 At(string path) { return Camera.main.WorldToScreenPoint(GameObject.Find(path).transform.position); }
	static Vector3 Guest(string name) { return Camera.main.WorldToScreenPoint(GameObject.Find(name).collider.bounds.center); }
	static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	static int Count(string line) { return EngineHost.Played.Count(p => p == line); }

	static void Press(Vector3 at) { EngineHost.MousePosition = at; EngineHost.SetMouseButton(0, true); EngineHost.Step(); }
	static void Release() { EngineHost.SetMouseButton(0, false); EngineHost.Step(); }
	/// <summary>
	/// The pointer moves while the button is held for one step, so the grabbed object follows
	/// before it is let go.
	/// </summary>
	static void Drag(Vector3 from, Vector3 to) { Press(from); EngineHost.MousePosition = to; EngineHost.Step(); Release(); }

	// Holds the pot's spout over the cup for `seconds`, still held after.
	static void Hold(string pot, string cup, float seconds)
	{
		Press(At(pot));
		Transform t = GameObject.Find(pot).transform;
		// The pot is pressed at its own position, so moving the pointer by cup minus spout brings
		// its PouringPoint child onto the cup, as long as the pot keeps its offset from the
		// pointer.
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(t.position - t.FindChild("PouringPoint").position + GameObject.Find(cup).transform.position);
		EngineHost.Run(seconds);
	}

	static void Start() { Play.Scene("TeaParty"); EngineHost.Run(2.5f); }

	[Fact]
	public void GreetingAfterOneAndAHalfSecondsThenCoverOpens()
	{
		Play.Scene("TeaParty");
		// The expected greeting clip follows the Settings date checks, so the test holds on any
		// day.
		string greeting = Settings.IsChristmasDay() ? "019_01" : Settings.IsBirthday() ? "019_02" : "019_00";
		EngineHost.Run(1f);
		// An empty cup or a pot offered to Pippi does not cut the greeting off; treats are out of reach.
		Drag(At("Cup1"), Guest("Pippi"));
		Drag(At("CoffeePot"), Guest("Pippi"));
		Drag(At("Candy"), Guest("Tommy"));
		Assert.Equal(GrabbyState.Idle, Get<BakeryGrabby>("Plate/Candy").state);
		// Despite the three drags, the greeting is heard only between 1 s and 1.5 s, and exactly
		// once.
		Assert.Equal(0, Count("sound " + greeting));
		EngineHost.Run(0.5f);
		Assert.Equal(1, Count("sound " + greeting));
		EngineHost.Run(1.6f);
		Assert.Equal(1, Count("sound 019_03"));
		// At 3.1 s, after 019_03, the candy can be grabbed.
		Press(At("Plate/Candy"));
		Assert.Equal(GrabbyState.Grabbed, Get<BakeryGrabby>("Plate/Candy").state);
		Play.NoErrors();
	}

	[Fact]
	public void LetGoOnNothingSlidesBackInHalfASecond()
	{
		Start();
		Vector3 home = GameObject.Find("Cup1").transform.position;
		// The cup is dropped on an empty point of the screen.
		Drag(At("Cup1"), new Vector3(500, 450, 0));
		// At 0.3 s the cup is still moving; by 0.55 s it is exactly home, so the slide ends within
		// about half a second.
		EngineHost.Run(0.3f);
		Assert.NotEqual(home, GameObject.Find("Cup1").transform.position);
		EngineHost.Run(0.25f);
		Assert.Equal(home, GameObject.Find("Cup1").transform.position);
		Play.NoErrors();
	}

	[Theory]
	[InlineData("CoffeePot", "Cup1", LiquidType.Coffee, "CoffeePotPouring")]
	[InlineData("LemonadeJug", "Cup2", LiquidType.Lemonade, "LemonadeJugPouring")]
	public void PotParksBesideCupAndFillsItWithItsLiquid(string pot, string cup, LiquidType liquid, string anim)
	{
		Start();
		Hold(pot, cup, 1f);
		ContainerGrabby c = Get<ContainerGrabby>(cup);
		Assert.Equal(PourState.Pouring, Get<PouringGrabby>(pot)._pourState);
		// The parked height above the cup depends on the liquid, 121 for coffee and 116 for
		// lemonade, compared to three decimals.
		Assert.Equal(c.transform.position.y + (liquid == LiquidType.Coffee ? 121 : 116), GameObject.Find(pot).transform.position.y, 3);
		Assert.Equal(liquid, c.LiquidType);
		// After 1 s of pouring the level lies between 0 and 29, the value an overfilled cup stops
		// at.
		Assert.InRange(c.currentLiquidLevel, 0f, 29f);
		Assert.Equal(1, Count("anim " + anim));
		Play.NoErrors();
	}

	[Fact]
	public void TooMuchSpillsLocksTheCupAndRecovers()
	{
		Start();
		// 2.3 s overfills the cup: it locks as Inactive at level 29. The pot is still held over
		// it, and 2.6 s later the spill sound plays a second time.
		Hold("CoffeePot", "Cup1", 2.3f);
		Assert.Equal(1, Count("sound Pour_too_much_coffee"));
		Assert.Equal(GrabbyState.Inactive, Get<ContainerGrabby>("Cup1").state);
		Assert.Equal(29f, Get<ContainerGrabby>("Cup1").currentLiquidLevel);
		EngineHost.Run(2.6f);
		Assert.Equal(2, Count("sound Pour_too_much_coffee"));
		Play.NoErrors();
	}

	[Fact]
	public void PotMovedOffWhileGlidingToCupDoesNotPour()
	{
		Start();
		Hold("CoffeePot", "Cup1", 0.2f);
		// The pointer leaves 0.2 s into the glide, so no pouring animation starts and the cup's
		// level stays at -3.
		EngineHost.MousePosition = new Vector3(600, 300, 0);
		EngineHost.Run(0.8f);
		Assert.Equal(0, Count("anim CoffeePotPouring"));
		Assert.Equal(PourState.Idle, Get<PouringGrabby>("CoffeePot")._pourState);
		Assert.Equal(-3f, Get<ContainerGrabby>("Cup1").currentLiquidLevel);
		Play.NoErrors();
	}

	[Theory]
	[InlineData("Pippi", "CoffeePot", "Drink", "Delicious")]
	[InlineData("Tommy", "CoffeePot", "Drink", "Disgusting")]
	[InlineData("Annika", "LemonadeJug", "Drink", "Delicious")]
	[InlineData("HerrNilsson", "CoffeePot", "HerrNDrinking", "HerrNDisgusting")]
	[InlineData("LillaGubben", "LemonadeJug", "LillaGDrinking", "LillaGSinging")]
	public void CupDroppedOnGuestIsDrunkAndJudged(string guest, string pot, string drink, string reaction)
	{
		Start();
		// Fill for 1 s, let go, wait 0.6 s, then drop the cup on the guest; 2.6 s covers the drink
		// and the reaction.
		Hold(pot, "Cup1", 1f);
		Release();
		EngineHost.Run(0.6f);
		Drag(At("Cup1"), Guest(guest));
		EngineHost.Run(2.6f);
		Assert.Equal(1, Count("anim " + drink));
		Assert.Equal(1, Count("anim " + reaction));
		Assert.Equal(LiquidType.Empty, Get<ContainerGrabby>("Cup1").LiquidType);
		Assert.Equal(ConsumerState.Idle, Get<Consumer>(guest).consumerState);
		Play.NoErrors();
	}

	[Fact]
	public void TreatsAreEatenJudgedAndTheEmptyPlateIsRemarked()
	{
		Start();
		// Each row holds a treat, a guest, and '|'-separated endings, any one of which a new log
		// line may end with.
		string[,] serve = { { "Cookie", "Pippi", "019_13|019_14" }, { "SpicyCookie", "Annika", "Hot" }, { "Candy", "Tommy", "Happy|Delicious" }, { "Pancake", "LillaGubben", "LillaGIdle" } };
		for (int i = 0; i < 4; i++)
		{
			// The log's length is noted first, so only lines from this serve are searched.
			int from = EngineHost.Played.Count;
			Drag(At("Plate/" + serve[i, 0]), Guest(serve[i, 1]));
			EngineHost.Run(3f);
			Assert.Null(GameObject.Find("Plate/" + serve[i, 0]));
			Assert.Contains(EngineHost.Played.Skip(from), p => serve[i, 2].Split('|').Any(r => p.EndsWith(" " + r)));
			// 019_04 must appear only after the fourth serve, once the plate is empty.
			Assert.Equal(i == 3 ? 1 : 0, Count("sound 019_04"));
		}
		Play.NoErrors();
	}

	[Fact]
	public void UnusedCandyAndPancakeGoBackToTheInventory()
	{
		Start();
		int candies = Inventory.Instance.candies.Count, pancakes = Inventory.Instance.pancakes.Count;
		Drag(At("Plate/Candy"), Guest("Tommy"));
		EngineHost.Run(2.5f);
		// The first reload gives back one pancake but no candy.
		EngineHost.LoadScene("TeaParty");
		Assert.Equal(candies, Inventory.Instance.candies.Count);
		Assert.Equal(pancakes + 1, Inventory.Instance.pancakes.Count);
		EngineHost.Run(0.1f);
		// After a short run, a second reload adds one candy, whose value 3 ends the list.
		EngineHost.LoadScene("TeaParty");
		Assert.Equal(candies + 1, Inventory.Instance.candies.Count);
		Assert.Equal(3, Inventory.Instance.candies.Last());
		Play.NoErrors();
	}

	[Theory]
	[InlineData("Pippi", "spicy=80;salty=45;sweet=65", true)]
	[InlineData("Pippi", "spicy=81", false)]
	[InlineData("Pippi", "Pancake4", true)]
	[InlineData("Tommy", "sweet=40;extreme=10;spicy=90", true)]
	[InlineData("Tommy", "sweet=40;extreme=11", false)]
	[InlineData("Tommy", "PancakeCream2", true)]
	[InlineData("Tommy", "Pancake2", false)]
	[InlineData("Annika", "sweet=35;spicy=10;salty=10;vegetable=100", true)]
	[InlineData("Annika", "Pancake2;discusting=1", true)]
	[InlineData("HerrNilsson", "fruits=40;sweet=100", true)]
	[InlineData("HerrNilsson", "fruits=40;salty=1", false)]
	[InlineData("HerrNilsson", "Pancake4", false)]
	[InlineData("LillaGubben", "vegetable=70;sweet=10;salty=10", true)]
	[InlineData("LillaGubben", "Pancake1", true)]
	public void EachGuestsTasteRules(string guest, string treat, bool enjoys)
	{
		Start();
		// Pancakes take their recipe from the sprite frame named by the first token, and any
		// further token only sets discusting to 1; cookies parse the whole string with SetRecepie.
		BakeryGrabby g = Get<BakeryGrabby>(treat.StartsWith("Pancake") ? "Plate/Pancake" : "Plate/Cookie");
		if (treat.StartsWith("Pancake"))
		{
			exSprite sprite = g.GetComponent<exSprite>();
			sprite.index = sprite.atlas.GetIndexByName(treat.Split(';')[0]);
			g.ProduceFakeRecepieForPancake();
			g.consumable.discusting = treat.Contains(";") ? 1 : 0;
		}
		else
			g.SetRecepie(treat);
		Consumer c = Get<Consumer>(guest);
		// IsEnjoyable is found and invoked by reflection on the guest's runtime type.
		Assert.Equal(enjoys, (bool)c.GetType().GetMethod("IsEnjoyable").Invoke(c, new object[] { g.consumable }));
	}

	[Theory]
	[InlineData("sweet=60;spicy=10;hasNails=true;type=cookie", 60, 10, true)]
	[InlineData(" sweet = 7 ;nonsense;unknown=3", 7, 0, false)]
	[InlineData("", 0, 0, false)]
	public void RecipeParserReadsNamedPairs(string recepie, int sweet, int spicy, bool nails)
	{
		Consumable c = RecepieParser.RetrieveValuesFromRecepie(recepie);
		Assert.Equal(sweet, c.sweet);
		Assert.Equal(spicy, c.spicy);
		Assert.Equal(nails, c.hasNails);
	}
}
