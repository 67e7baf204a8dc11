// Stand-in for the Unity engine's Mathf.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Offers only a few of Unity's Mathf members.
	/// </summary>
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		// t is clamped to 0..1, as in Unity 3/4.
		public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }
	}
}
