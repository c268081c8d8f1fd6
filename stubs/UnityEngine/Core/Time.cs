// Stand-in for the engine's Time: advances by a fixed step per frame, not by the wall clock, so a run repeats exactly.
namespace UnityEngine
{
	public static class Time
	{
		internal static float now;
		static float fixedStep = 0.02f;

		public static float time { get { return now; } }
		public static float deltaTime { get { return Engine.FrameStep; } }
		public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value; } }
		internal static int frameCount;
	}
}
