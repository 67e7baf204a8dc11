/*
 * Pancake quality grades; none is value 0 and so the default.
 */
using UnityEngine;

public enum PancakeQuality{
	none,
	undone,
	perfect,
	ok,
	burned
}
