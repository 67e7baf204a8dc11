/*
 * Two button kinds; an unset field defaults to Switch_Button, value 0.
 */
using UnityEngine;

public enum AC_ButtonTypes {
	Switch_Button,
	Regular_Button,
}
