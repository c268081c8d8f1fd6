// Stand-in for the engine's Random: random numbers from one generator with a fixed seed, so a run repeats exactly.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rng = new System.Random(0);

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Rng = new System.Random(value);
			}
		}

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

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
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

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					float sq = v.sqrMagnitude;
					if (sq <= 1f && sq > 1e-4f)
						return v / (float)System.Math.Sqrt(sq);
				}
			}
		}

		// A uniformly distributed rotation (Shoemake's method).
		public static Quaternion rotation
		{
			get
			{
				double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * 2 * System.Math.PI, u3 = s_Rng.NextDouble() * 2 * System.Math.PI;
				double a = System.Math.Sqrt(1 - u1), b = System.Math.Sqrt(u1);
				return new Quaternion((float)(a * System.Math.Sin(u2)), (float)(a * System.Math.Cos(u2)), (float)(b * System.Math.Sin(u3)), (float)(b * System.Math.Cos(u3)));
			}
		}
	}
}
