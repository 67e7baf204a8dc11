/*
 * Five character identifiers; Pippi is value 0 and the default.
 */
using UnityEngine;
public enum CharacterID {
	Pippi,
    Tommy,
    Annika,
    HerrNilsson,
    LillaGubben
}
