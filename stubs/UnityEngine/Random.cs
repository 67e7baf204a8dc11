// Stand-in for the Unity engine's Random.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// 0..1, both ends included.
		public static float value { get { return s_Rng.Next(16777217) / 16777216f; } }

		// Inclusive: a value between min and max, in either order.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max exclusive; min == max gives min; min > max gives a value in (max, min].
		public static int Range(int min, int max)
		{
			if (min < max) return min + s_Rng.Next(max - min);
			if (min > max) return min - s_Rng.Next(min - max);
			return min;
		}
	}
}
