// Stand-in for the engine's NetworkMessageInfo: who sent a message, when, and to which view.
namespace UnityEngine
{
	public struct NetworkMessageInfo
	{
		internal NetworkPlayer from;
		internal double time;
		internal NetworkView view;

		public NetworkPlayer sender { get { return from; } }
		public double timestamp { get { return time; } }
		public NetworkView networkView { get { return view; } }
	}
}
