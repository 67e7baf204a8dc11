/*
 * Thirteen decoration kinds; Empty is last, while Ball is the default.
 */
using UnityEngine;

public enum DecorationType {
    Ball ,
    Candle,
    Classic,
    Cookie,
    Glitter,
    Special,
    Top1,
    Top2,
    Top3,
    Top4,
    Top5,
    Top6,
    Empty
}
