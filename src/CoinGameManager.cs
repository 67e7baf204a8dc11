/*
 * Keeps one coin counter on screen across scene loads and saves its count in player preferences.
 * Start reads the saved count, sets the counter's position and shows it only in the sleeping room.
 * After each later scene load, it destroys itself when the trigger preference is zero, or scatters
 * coins and shows itself in rooms. Each collected coin raises the count, saves it, refreshes the
 * coin bag and plays a spoken count.
 */
using UnityEngine;

public class CoinGameManager : MonoBehaviour
{
	public GameObject coinPrefab;
	public static CoinGameManager instance = null;
	int coinsCollected;
    exSpriteFont spriteFont;
	exSprite[] coinSprites;
	bool rolledDown = false;
	
	public AudioClip coinDrop;
	Vector3 parentPosition;
	
	public Transform collectPoint;
	
	void Awake ()
	{
		//only one instance at a time
		if (instance != null)
		{
			print ("There is already an instance!");
			// A second copy removes its whole parent at once, so the counter that already persists
			// stays the only one.
			DestroyImmediate (transform.parent.gameObject);
		}
		   
	}
	
	// Use this for initialization
	void Start ()
	{
		coinsCollected = PlayerPrefs.GetInt("VV_CoinsCollected");
		
		// Fix render queue
		Renderer[] pr = GetComponentsInChildren<Renderer>();
		foreach (Renderer p in pr) p.material.renderQueue = 30000;
		
		spriteFont = GetComponentInChildren<exSpriteFont>();
		spriteFont.text = coinsCollected.ToString();
		
		coinSprites = GetComponentsInChildren<exSprite>();
		
		instance = this;
		// The parent persists, not just this object, because Show moves the parent and attaches it
		// to the camera.
		DontDestroyOnLoad(transform.parent.gameObject);

		AutoPlace();
		
		if(Application.loadedLevelName == "Room6_Sleeping")
		{
			Show(true);
		}
		else
			Show(false);
	}
	
	void OnLevelWasLoaded()
	{
		if(PlayerPrefs.GetInt("VV_ShowCoinsGameTrigger") == 0)
		{
			Destroy(gameObject);
			return;
		}
		
		if(Settings.CurrentLevelIsRoom())
		{
			HideCoinsInRoom();
			//for some reason, does not work on Start()/Awake()
			spriteFont.renderCamera = Camera.main;
			Show(true);
		}
		else
			Show(false);
	}
	
	//called when a coin is collected
	public void OnCoinCollected()
	{
		AudioSource.PlayClipAtPoint(coinDrop, Vector3.zero);
		// The count stops at 99999, but a spoken count is still tried for every coin.
		if(coinsCollected < 99999)
		{
			coinsCollected++;
			spriteFont.text = coinsCollected.ToString();
			
			//save to prefs
			PlayerPrefs.SetInt("VV_CoinsCollected", coinsCollected);
			
			//if sleeping level, update coin bag
			UpdateCoinBag();
		}
		
		PippiCount();
	}
	
	public void PippiCount()
	{	
		AudioClip count = null;
		// Counts up to 40, 100 and 500 have their own clips. Any other count plays one of five
		// lines about 35 percent of the time, since Range(0, 100) gives 0 to 99.
		if(coinsCollected <= 40)
			count = Localizer.GetSound("024_" + coinsCollected);
		else if(coinsCollected == 100)
			count = Localizer.GetSound("024_100");
		else if(coinsCollected == 500)
			count = Localizer.GetSound("024_500");
		else
		{
			int chance = UnityEngine.Random.Range(0, 100);
			if(chance < 35)
			{	
				int lineNr = UnityEngine.Random.Range(1,6);
				count = Localizer.GetSound("024_4" + lineNr);
			}
		}
		
		if(count != null) AudioSource.PlayClipAtPoint(count, Vector3.zero);
	}
	
	public void Show(bool show)
	{
		GetComponent<Renderer>().enabled = show;
		foreach(exSprite s in coinSprites)
			s.renderer.enabled = show;
		
		spriteFont.renderer.enabled = show;
		
		// The parent returns to the stored position and follows the main camera. The animation and
		// intro line play only on the first show.
		if(show)
		{
			transform.parent.position = parentPosition;
			transform.parent.parent = Camera.main.transform;
			if(!rolledDown)
			{
				rolledDown = true;
				animation.Play();
				GameIntro();
			}
		}
	}
	
	public int GetNrofCollectedCoins()
	{
		return coinsCollected;
	}
	
	void HideCoinsInRoom()
	{	
		GameObject coinSpawnPoints = GameObject.Find("CoinSpawnPoints");
		if(coinSpawnPoints != null)
		{
			// Integer Range excludes its upper bound, so this places one to three coins.
			int nrofCoins = UnityEngine.Random.Range(1, 4);
			RandomPool pool = new RandomPool(coinSpawnPoints.transform.childCount);
			for(int i=0;i<nrofCoins;i++)
			{
				GameObject newCoin = (GameObject)Instantiate(coinPrefab);
				Transform spawnPoint = coinSpawnPoints.transform.GetChild(pool.GetRandomNumber());
				newCoin.transform.position = spawnPoint.position;
			}
		}
	}
	
	void AutoPlace()
	{
		// With a 1024 by 768 screen, f is about 1.33 and left is -512, so the counter's centre
		// sits its half-width right of that edge.
		float f = (float)Screen.width/(float)Screen.height;
		float left = -(f*768f)/2f;
		
		float distance = left + renderer.bounds.extents.x;
		float height = 768/2 + renderer.bounds.extents.y;
		
		parentPosition = new Vector3(distance, height, transform.parent.position.z);
		
		transform.parent.position = parentPosition;
	}
	
	void GameIntro()
	{
		AudioClip s;
		PippiCharacter pippi = GameObject.Find("Pippi").GetComponent<PippiCharacter>();
		
		// The first-play flag is saved only when the character is free, so a skipped intro line
		// repeats next time.
		if(PlayerPrefs.GetInt("VV_PlayedCoinsBefore") == 0)
		{
			if(!pippi.IsBusy())
				PlayerPrefs.SetInt("VV_PlayedCoinsBefore", 1);
			
			s = Localizer.GetSound("024_00_1");
		}
		else
			s = Localizer.GetSound("024_00_2");
		
		if(!pippi.IsBusy()) pippi.Comment(s);
	}
	
	void UpdateCoinBag()
	{
		//in sleeping level, update coin bag
		if(Application.loadedLevelName == "Room6_Sleeping")
		{
			CoinBag cb = GameObject.Find("CoinBag").GetComponent<CoinBag>();
			cb.ShowCollectedCoins();
		}
	}
	
	void OnDestroy()
	{
		if(instance == this)
			instance = null;
	}
}
