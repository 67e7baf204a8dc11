using UnityEngine;
using System;

/// <summary>
/// Small math helpers.
/// </summary>
public static class MATH
{
	/// <summary>
	/// Rounds each component to the given number of decimals (midpoints to even, as Math.Round).
	/// </summary>
	public static Vector3 RoundToDecimals(Vector3 v, int decimals)
	{
		return new Vector3((float)Math.Round(v.x, decimals), (float)Math.Round(v.y, decimals), (float)Math.Round(v.z, decimals));
	}
}
