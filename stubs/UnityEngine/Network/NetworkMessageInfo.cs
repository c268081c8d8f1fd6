// Stand-in for the engine's NetworkMessageInfo: who sent a message and when.
namespace UnityEngine
{
	public struct NetworkMessageInfo
	{
		internal NetworkPlayer from;
		internal double time;

		public NetworkPlayer sender { get { return from; } }
		public double timestamp { get { return time; } }
	}
}
