using UnityEngine;

/// <summary>
/// Holds the score multiplier and shows it in its exSpriteFont.
/// </summary>
public class ScoreMultiplierPlate : MonoBehaviour
{
	exSpriteFont multiplierFont;
	int multiplier;

	void Awake()
	{
		multiplierFont = GetComponentInChildren<exSpriteFont>();
		Reset();
	}

	public void SetMultiplier(int _multiplier)
	{
		multiplier = _multiplier;
		multiplierFont.text = multiplier.ToString();
	}

	public void IncreaseMultiplier(int _multiplier)
	{
		SetMultiplier(multiplier + _multiplier);
	}

	public int GetMultiplier()
	{
		return multiplier;
	}

	// A reset multiplier is 1, which leaves a score as it is.
	public void Reset()
	{
		SetMultiplier(1);
	}
}
