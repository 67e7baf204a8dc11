using UnityEngine;

/// <summary>
/// One finger (or the mouse) as the tea party's grab items see it.
/// </summary>
public class GenericTouch {
	// Screen pixels; a Vector3 like Input.mousePosition (z unused), so it goes to ScreenToWorldPoint as is.
	public Vector3 position;
}
