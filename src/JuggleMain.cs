using UnityEngine;
using System.Collections;
//
// On the main camera of the juggling scene: counts the taps, keeps the score, ends the round when a
// piece breaks and brings the restart button.
public class JuggleMain : MonoBehaviour
{
	//
	// Prefabs (inspector).
	public GameObject scoreIndicatorPrefab; // The "+1" text (JuggleScoreIndicator).
	public GameObject restartButtonPrefab;  // JuggleRestartButtonClick.
	//
	public bool gameOver;
	public ArrayList juggleObjectHistory = new ArrayList();
	//
	private int clickCounter;
	private int score;
	private bool areYouReady = true; // The first throw of a round gets the first line.
	private JuggleScoreCounter scoreCounter;
	//
	void Awake()
	{
		// The pieces play their clinks and shatters on this one.
		gameObject.AddComponent<GeneralSoundPlayer>();
	}
	//
	void Start()
	{
		// The score text is the scene object "Score", where the porcelain counter also starts.
		scoreCounter = GameObject.Find("Score").GetComponent<JuggleScoreCounter>();
	}
	//
	public void AddToJuggleObjectHistory(GameObject g)
	{
		juggleObjectHistory.Add(g);
	}
	//
	public void AddToClickCounter()
	{
		clickCounter++;
		// Each tap is worth one point, which the indicator adds when it reaches the score.
		scoreCounter.IndicateScore(1, scoreIndicatorPrefab);
	}
	//
	public void AddToScore(int n)
	{
		score += n;
		scoreCounter.ChangeScore(score);
	}
	//
	public void IndicateThisGameObjectDestroy(Vector3 position, GameObject g)
	{
		// Only the first broken piece ends the round (two may break in one frame).
		if(gameOver)
		{
			return;
		}
		gameOver = true;
		// The button appears where its prefab stands; the place of the break is not used.
		Instantiate(restartButtonPrefab);
	}
	//
	public void RestartGame()
	{
		// A fresh round is the scene loaded anew, as the rope walking's replay does.
		Application.LoadLevel(Application.loadedLevel);
	}
	//
	public bool GetYouReady()
	{
		return areYouReady;
	}
	//
	public void SetAreYouReady(bool b)
	{
		areYouReady = b;
	}
}
