// Stand-in for the engine's Mathf: float maths helpers with the engine's clamping rules.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Abs(float f) { return Math.Abs(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				value = min;
			else if (value > max)
				value = max;
			return value;
		}

		public static float Clamp01(float value)
		{
			if (value < 0f)
				return 0f;
			if (value > 1f)
				return 1f;
			return value;
		}

		// Blends from one angle in degrees to another the short way round.
		public static float LerpAngle(float from, float to, float t)
		{
			float delta = Repeat(to - from, 360f);
			if (delta > 180f)
				delta -= 360f;
			return from + delta * Clamp01(t);
		}

		public static float Repeat(float t, float length)
		{
			// Unity's Repeat clamps its result to the range 0 to length; this stub returns the raw
			// difference, which float rounding can leave slightly outside that range.
			return t - (float)Math.Floor(t / length) * length;
		}

	}
}
