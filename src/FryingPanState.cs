/*
 * Five frying pan states; Empty is value 0 and the default.
 */
using UnityEngine;

public enum FryingPanState {
    Empty,
    Filling,
    Frying,
    Idle,
    OffScreen
}
