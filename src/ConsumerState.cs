/*
 * Three consumer states; Idle is value 0 and so the default.
 */
using UnityEngine;

public enum ConsumerState {
    Idle,
    Consuming,
    Reacting
}
