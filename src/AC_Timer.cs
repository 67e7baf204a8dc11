using UnityEngine;

/// <summary>
/// Counts up the seconds of game time since its Start.
/// </summary>
public class AC_Timer : MonoBehaviour
{
	float timerValue;

	void Start()
	{
		timerValue = 0;
	}

	void Update()
	{
		timerValue += Time.deltaTime;
	}

	public float GetTimerValue()
	{
		return timerValue;
	}
}
