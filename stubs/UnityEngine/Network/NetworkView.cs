// Stand-in for the engine's NetworkView: a networked object's id, observed component and RPCs.
namespace UnityEngine
{
	public sealed class NetworkView : Behaviour
	{
		public Component observed;
		public int group;
		[System.NonSerialized] NetworkViewID id;

		public NetworkViewID viewID
		{
			get { return id; }
			set
			{
				Network.Unregister(this);
				id = value;
				Network.Register(this);
			}
		}

		public bool isMine { get { return id.isMine; } }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Network.SendRPC(this, name, mode, null, args);
		}

		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			Network.SendRPC(this, name, RPCMode.Server, target, args);
		}

		public static NetworkView Find(NetworkViewID viewID) { return Network.FindView(viewID); }

		internal override void OnEngineDestroy() { Network.Unregister(this); }
	}
}
