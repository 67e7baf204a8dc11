using UnityEngine;

/// <summary>
/// A coin hidden in a room (the coin manager's coin prefab): a click on it collects it.
/// </summary>
public class Coin : MonoBehaviour
{
	void Start()
	{
		InputManager.Instance.ThrowMouseEvent += MouseInputHandler;
	}

	void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
	{
		if(triggeringObject == gameObject && eventType == MouseEventType.IsClicked)
		{
			CoinGameManager.instance.OnCoinCollected();
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
	}
}
