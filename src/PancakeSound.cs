/*
 * Four pancake sound cues; FryIntro is value 0 and the default.
 */
using UnityEngine;

public enum PancakeSound{
    FryIntro,
    FlipInstruction,
    DecorationIntro,
    SaveInstruction

}
