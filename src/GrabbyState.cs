/*
 * Four grab states; Idle is value 0 and so the default.
 */
using UnityEngine;

public enum GrabbyState {
    Idle,
    Grabbed,
    Returning,
    Inactive
}
