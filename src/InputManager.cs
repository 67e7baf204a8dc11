using UnityEngine;

/// <summary>
/// Raises a mouse event for the collider under the pointer when a mouse button goes down.
/// </summary>
public class InputManager : MonoBehaviour
{
	public delegate void MouseEventHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit);

	public event MouseEventHandler ThrowMouseEvent;

	static InputManager instance;

	/// <summary>
	/// The scene's manager, or a new one kept across loads when there is none.
	/// </summary>
	public static InputManager Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject go = new GameObject("InputManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<InputManager>();
			}
			return instance;
		}
	}

	void Awake()
	{
		if(instance == null)
			instance = this;
	}

	void Update()
	{
		ButtonType buttonType;
		if(Input.GetMouseButtonDown(0))
			buttonType = ButtonType.leftMouse;
		else if(Input.GetMouseButtonDown(1))
			buttonType = ButtonType.rightMouse;
		else
			return;

		if(ThrowMouseEvent == null || Camera.main == null)
			return;

		RaycastHit hit;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000))
			ThrowMouseEvent(hit.collider.gameObject, MouseEventType.IsClicked, buttonType, hit);
	}
}
