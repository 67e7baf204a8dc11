/*
 * Shows at most one of four coin bag objects, chosen by the saved coin count, and switches itself
 * off when the coin game trigger preference is zero.
 */
using UnityEngine;

public class CoinBag : MonoBehaviour
{
	public GameObject[] coins;
	
	void Awake()
	{
		if(PlayerPrefs.GetInt("VV_ShowCoinsGameTrigger") == 0)
			gameObject.SetActiveRecursively(false);
	}
	
	// Use this for initialization
	void Start () {
		ShowCollectedCoins();
	}
	
	//called when coin collected and when game starts
	public void ShowCollectedCoins ()
	{
		int nrofCoins = PlayerPrefs.GetInt("VV_CoinsCollected");
		int index = GetCoinsIndex(nrofCoins);
		for(int i=0;i<4;i++)
		{
			if(i == index)
				coins[i].active = true;
			else
				coins[i].active = false;				
		}
	}
	
	/// <summary>
	/// Maps the count to a bag tier, for example 120 coins gives 1, while 49 gives -1, which leaves
	/// all four bags hidden.
	/// </summary>
	private int GetCoinsIndex(int nrofCoins)
	{
		if(nrofCoins >= 1000) return 3;
		else if(nrofCoins >= 500) return 2;
		else if(nrofCoins >= 100) return 1;
		else if(nrofCoins >= 50) return 0;
		else return -1;
	}
}
