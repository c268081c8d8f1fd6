// Stand-in for the engine's Random: random numbers from one generator with a fixed seed, so a run repeats exactly.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random(0);

		// A fresh engine starts the same numbers again.
		internal static void Reset() { s_Rng = new System.Random(0); }

		// 0 to 1, both ends included.
		public static float value
		{
			get { return s_Rng.Next(0x1000001) / (float)0x1000000; }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded; when max < min the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min < max)
				return s_Rng.Next(min, max);
			if (min > max)
				return s_Rng.Next(max, min) + 1;
			return min;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}

	}
}
