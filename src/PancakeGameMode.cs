/*
 * Two pancake modes; FryPancake is value 0 and the default.
 */
using UnityEngine;

public enum PancakeGameMode {
    FryPancake,
    DecoratePancake
}
