/*
 * Five game states; Intro is value 0 and so the default.
 */
using UnityEngine;

public enum BdayGameState {
    Intro,
    ChooseToy,
    ChooseWrapping,
    ChooseBow,
    Outro
}
