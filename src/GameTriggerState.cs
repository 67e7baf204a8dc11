/*
 * Three trigger states; an unset field defaults to NotFound, value 0.
 */
using UnityEngine;

public enum GameTriggerState {

    NotFound, 
    Found,
    Unlocked
}
