/*
 * Three return destinations; PreviousLevel is value 0 and the default.
 */
using UnityEngine;

public enum GoBackTo {
	PreviousLevel,
	PreviousRoom,
	LogoScreen
}
