/*
 * Shows a score and a multiplier that slide in to the camera's top-right corner on Awake. The
 * score is held only as the text of the ScoreText child, so IncreaseScore and GetScore parse it
 * back, while multiplier calls pass to the MultiplierBg child's ScoreMultiplierPlate.
 */
using UnityEngine;

public class A0016_ScorePlate : MonoBehaviour
{
	private exSpriteFont scoreFont;
	private ScoreMultiplierPlate scoreMultiplierPlate;
	
	public Camera myCamera;
	
	private void Awake()
	{
		scoreFont = transform.FindChild("ScoreText").GetComponent<exSpriteFont>();
		scoreMultiplierPlate = transform.FindChild("MultiplierBg").GetComponent<ScoreMultiplierPlate>();
		Reset();
		Show();
	}
	
	public void Show()
	{
		// xPos is the world x of the screen's right edge, and yPos is the world y of its top edge.
		float xPos = myCamera.ScreenToWorldPoint( new Vector3(Screen.width, 0,0)).x;
		float yPos = myCamera.ScreenToWorldPoint( new Vector3(0, Screen.height,0)).y;
		// This starts 300 units right of and 150 units above that corner, 7 units along z from the
		// camera, then eases into the corner over 1.5 s after 0.5 s.
		transform.position = new Vector3(xPos + 300, yPos + 150, myCamera.transform.position.z + 7);
		iTween.MoveTo( gameObject, iTween.Hash("x", xPos, "y", yPos, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
	}
	
	public void SetScore( int _score )
	{
		scoreFont.text = _score.ToString();
	}
	
	public void IncreaseScore( int _score = 1 )
	{
		// For example, text "12" with _score 3 becomes "15".
		scoreFont.text = (int.Parse (scoreFont.text) + _score).ToString();
	}
	
	public int GetScore()
	{
		return int.Parse (scoreFont.text);
	}
	
	public void SetMultiplier( int _multiplier )
	{
		scoreMultiplierPlate.SetMultiplier(_multiplier);
	}
	
	public void IncreaseMultiplier( int _multiplier = 1 )
	{
		scoreMultiplierPlate.IncreaseMultiplier(_multiplier);
	}
	
	public int GetMultiplier()
	{
		return scoreMultiplierPlate.GetMultiplier();
	}
	
	public void ResetMultiplier()
	{
		scoreMultiplierPlate.Reset();
	}
	
	public void Reset()
	{
		scoreFont.text = "0";
	}
}
