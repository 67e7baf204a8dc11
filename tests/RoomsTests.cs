/*
 * Checks the room scenes' coin game, present and promotion button, the coin bag sizes and
 * RandomPool. Each test loads scenes on EngineHost with chosen PlayerPrefs, then reads objects,
 * prefs, played entries and output lines. The promotion tests run a local PromoServer on a free
 * loopback port, and the static constructor points http_proxy at that port. Start resets the
 * engine and seeds prefs before the first load. Load changes scene within the same run, so state
 * carries over. Both step one frame so the scene's scripts have started before any check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

public class RoomsTests
{
	// The promotion server's port; a run reaches it through the HTTP proxy setting, read once per process.
	static readonly int Port = FreePort();

	static RoomsTests()
	{
		// Set in the static constructor, so it is in place before any test of this class loads a
		// scene.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
	}

	static int FreePort()
	{
		// Port 0 lets the OS pick a free port. The listener stops at once so PromoServer can bind
		// that number later.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// The scene started with the saved prefs of a player who has the coin game on and that many coins.
	static void Start(string scene, int coins)
	{
		EngineHost.Reset();
		Scenes.RegisterAll();
		// 1 turns the coin game on. The switch-off test sets 0 in the middle of a run.
		PlayerPrefs.SetInt("VV_ShowCoinsGameTrigger", 1);
		PlayerPrefs.SetInt("VV_CoinsCollected", coins);
		EngineHost.LoadScene(scene);
		EngineHost.Step();
	}

	static void Load(string scene)
	{
		EngineHost.LoadScene(scene);
		EngineHost.Step();
	}

	static void Tap(GameObject go)
	{
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step();
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step();
	}

	static Coin[] Coins()
	{
		// FindObjectsOfType returns Object[], hence the Cast.
		return UnityEngine.Object.FindObjectsOfType(typeof(Coin)).Cast<Coin>().ToArray();
	}

	static Vector3[] Spots(string name)
	{
		Transform t = GameObject.Find(name).transform;
		// Positions of the named object's direct children, in child order, which serve as the
		// allowed spots for coins and the present.
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).position).ToArray();
	}

	static bool Shown()
	{
		// Only usable while the coin game runs, since instance is null otherwise.
		return CoinGameManager.instance.renderer.enabled;
	}

	static int Bag()
	{
		GameObject[] bags = GameObject.Find("CoinBag").GetComponent<CoinBag>().coins;
		// Index of the first active bag, or -1 when none shows. For example, 49 → -1, 50–99 → 0,
		// 100–499 → 1, 500–999 → 2, 1000 → 3.
		return Array.FindIndex(bags, b => b.active);
	}

	static void Stop(WebApplication server)
	{
		// Waits for the stop to finish before the test returns, so the port is released.
		server.StopAsync().Wait();
	}

	static List<string> Lines()
	{
		List<string> lines = new List<string>();
		// Collects each line written from this point on. Call it before loading, or startup lines
		// are missed.
		EngineHost.Output += lines.Add;
		return lines;
	}

	[Fact]
	public void CoinsHideInRoomsAndCollectedOnesAreCountedSavedSpokenAndBagged()
	{
		// Starts at 98 so the second coin reaches exactly 100, where a different sound plays and
		// the bag index moves from 0 to 1.
		Start("Room6_Sleeping", 98);
		Assert.True(Shown());
		Assert.Contains("anim CoinCounterRollDown", EngineHost.Played);
		Assert.Contains("sound 024_00_1", EngineHost.Played);
		Assert.Equal(0, Bag());
		Load("Room3_Kitchen");
		Assert.True(Shown());
		Coin[] coins = Coins();
		// A room shows one to three coins, each on a different spawn point.
		Assert.InRange(coins.Length, 1, 3);
		Assert.Subset(new HashSet<Vector3>(Spots("CoinSpawnPoints")), new HashSet<Vector3>(coins.Select(c => c.transform.position)));
		Assert.Equal(coins.Length, coins.Select(c => c.transform.position).Distinct().Count());
		// One tap adds one to the saved count at once and updates the counter text.
		Tap(coins[0].gameObject);
		Assert.Equal(99, PlayerPrefs.GetInt("VV_CoinsCollected"));
		Assert.Equal("99", CoinGameManager.instance.GetComponentInChildren<exSpriteFont>().text);
		Assert.Contains("sound CoinDrop", EngineHost.Played);
		Load("Garden");
		Assert.False(Shown());
		Load("Room6_Sleeping");
		Assert.True(Shown());
		Assert.Equal(0, Bag());
		Tap(Coins()[0].gameObject);
		Assert.Equal(100, CoinGameManager.instance.GetNrofCollectedCoins());
		Assert.Equal(100, PlayerPrefs.GetInt("VV_CoinsCollected"));
		Assert.Contains("sound 024_100", EngineHost.Played);
		Assert.Equal(1, Bag());
		Play.NoErrors();
	}

	[Fact]
	public void TheCoinGameIsSwitchedOffByItsKey()
	{
		Start("Room6_Sleeping", 10);
		// Switching the key off mid-run takes effect at the next load: no manager and no coins.
		PlayerPrefs.SetInt("VV_ShowCoinsGameTrigger", 0);
		Load("Room3_Kitchen");
		Assert.Null(CoinGameManager.instance);
		Assert.Empty(Coins());
		Load("Room6_Sleeping");
		// Gives the scene's scripts a further frame before checking that neither the manager nor
		// the bag exists.
		EngineHost.Step();
		Assert.Null(CoinGameManager.instance);
		Assert.Null(GameObject.Find("CoinBag"));
		Play.NoErrors();
	}

	[Fact]
	public void ThePresentShowsOnlyInItsRoomAtARandomSpotAndAClickFindsIt()
	{
		List<string> lines = Lines();
		Play.Scene("Garden");
		EngineHost.Step();
		GameObject present = GameObject.Find("ChristmasPresent");
		Assert.False(present.renderer.enabled);
		Assert.Equal(1, present.GetComponent<exSprite>().index);
		Load("Room6_Sleeping");
		Assert.False(present.renderer.enabled);
		Load("Room3_Kitchen");
		Assert.True(present.renderer.enabled);
		// The present shows only in Room3_Kitchen, at one of its location children.
		Assert.Contains(present.transform.position, Spots("ChristmasPresentLocations"));
		Tap(present);
		Assert.Contains("Clicked present!", lines);
		Assert.Equal(1, PlayerPrefs.GetInt("PresentFound_2"));
		// Compared with == because a destroyed Unity object still compares equal to null.
		Assert.True(present == null);
		Play.NoErrors();
	}

	[Fact]
	public void ThePromotionButtonShowsTheFetchedIconAndAClickOpensThePageAfterItsSoundAndAnimation()
	{
		WebApplication server = PromoServer.Start(Port);
		try
		{
			List<string> lines = Lines();
			Play.Scene("Garden");
			GameObject button = GameObject.Find("CrossPromoButton");
			// 0.1 s is enough for the fetch to finish and the button to enable.
			EngineHost.Run(0.1f);
			Assert.True(button.collider.enabled);
			Assert.Equal(1, button.renderer.material.mainTexture.width);
			Assert.Contains("anim CrossPromoShow", EngineHost.Played);
			Tap(button);
			Assert.Contains("sound CrossPromoSound", EngineHost.Played);
			Assert.Contains("anim CrossPromoClick", EngineHost.Played);
			Assert.Null(button.GetComponent<InlineWebViewHelper>());
			// The web view helper is added only after this wait, once the click sound and
			// animation have had time.
			EngineHost.Run(0.5f);
			Assert.Equal("http://xp.promo.example/?app=A0038_vvk", button.GetComponent<InlineWebViewHelper>().url);
			Assert.Contains("InlineWebViewHelper: showing http://xp.promo.example/?app=A0038_vvk", lines);
			Play.NoErrors();
		}
		finally
		{
			Stop(server);
		}
	}

	// A fetched icon lasts a day: back in its scene the button shows without a new request. A failed
	// fetch logs the error, keeps the button hidden and is tried again on the next visit.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheIconIsFetchedOnceADay(bool serverRunning)
	{
		WebApplication server = serverRunning ? PromoServer.Start(Port) : null;
		try
		{
			// A baseline, because Requests is not reset between tests.
			int before = PromoServer.Requests;
			List<string> lines = Lines();
			Play.Scene("Garden");
			GameObject button = GameObject.Find("CrossPromoButton");
			EngineHost.Run(0.1f);
			// Leaving for the kitchen hides the button. Back in Garden it shows again only if the
			// first fetch worked.
			Load("Room3_Kitchen");
			Assert.False(button.renderer.enabled);
			Load("Garden");
			EngineHost.Run(0.1f);
			Assert.Equal(serverRunning, button.renderer.enabled);
			// With the server up, only the first visit makes a request. With it down, each visit
			// tries again and logs one WWW error, two in all.
			Assert.Equal(serverRunning ? 1 : 0, PromoServer.Requests - before);
			Assert.Equal(serverRunning ? 0 : 2, lines.Count(l => l.StartsWith("WWW error: ")));
			Play.NoErrors();
		}
		finally
		{
			if (server != null) Stop(server);
		}
	}

	[Theory]
	[InlineData(49, -1)]
	[InlineData(50, 0)]
	[InlineData(99, 0)]
	[InlineData(100, 1)]
	[InlineData(499, 1)]
	[InlineData(500, 2)]
	[InlineData(999, 2)]
	[InlineData(1000, 3)]
	public void TheCoinBagShowsTheSizeForTheTotal(int total, int bag)
	{
		Start("Room6_Sleeping", total);
		Assert.Equal(bag, Bag());
		Play.NoErrors();
	}

	[Fact]
	public void RandomPoolDrawsEveryNumberOnceARound()
	{
		RandomPool pool = new RandomPool(5);
		// Each round of five draws, once sorted, is exactly 0 to 4, so no number repeats within a
		// round.
		for (int round = 0; round < 3; round++)
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Enumerable.Range(0, 5).Select(i => pool.GetRandomNumber()).OrderBy(n => n));
	}
}
