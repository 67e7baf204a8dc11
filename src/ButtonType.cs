/*
 * Mouse button choices, with none as a third option beside both buttons.
 */
using UnityEngine;

public enum ButtonType {
	leftMouse,
	rightMouse,
	none,
}
