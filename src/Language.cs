/*
 * Three language codes plus none; sv is value 0, the default.
 */
using UnityEngine;
public enum Language{
	sv,
	de,
	en,
	none
}
