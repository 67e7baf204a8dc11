/*
 * Four pour states; Idle is value 0 and so the default.
 */
using UnityEngine;

public enum PourState {
    Idle,
    ReadyingToPour,
    Pouring,
    Returning
}
