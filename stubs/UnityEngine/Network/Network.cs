// Stand-in for the engine's Network: peers on this machine. With no connection, or as a server alone, RPCs to
// All, AllBuffered and Server run locally: the single-player game runs as a lone server.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Network
	{
		public static bool useNat;
		public static string natFacilitatorIP = "127.0.0.1", connectionTesterIP = "127.0.0.1";
		public static int natFacilitatorPort = 50005, connectionTesterPort = 10737;
		public static int sendRate = 15;
		static NetworkPeerType peer = NetworkPeerType.Disconnected;
		static int myIndex;
		static int nextViewId = 1;
		static readonly Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();
		static readonly Queue<Action> pendingMessages = new Queue<Action>();

		public static NetworkPeerType peerType { get { return peer; } }
		public static bool isServer { get { return peer == NetworkPeerType.Server; } }
		public static bool isClient { get { return peer == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(myIndex); } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static double time { get { return Time.now; } }

		internal static int PortOf(int index) { return 0; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peer != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			peer = NetworkPeerType.Server;
			myIndex = 0;
			pendingMessages.Enqueue(() => Broadcast("OnServerInitialized"));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort) { return InitializeServer(connections, listenPort, false); }

		public static NetworkConnectionError Connect(HostData hostData) { return Connect(hostData.ip, hostData.port); }

		public static NetworkConnectionError Connect(string[] IPs, int remotePort) { return Connect(IPs.Length > 0 ? IPs[0] : "", remotePort); }

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			pendingMessages.Enqueue(() => Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed));
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect() { Disconnect(200); }

		public static void Disconnect(int timeout)
		{
			if (peer == NetworkPeerType.Disconnected)
				return;
			peer = NetworkPeerType.Disconnected;
			myIndex = 0;
			buffered.Clear();
			Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.PublicIPIsConnectable; }
		public static ConnectionTesterStatus TestConnection(bool forceTest) { return TestConnection(); }
		public static ConnectionTesterStatus TestConnectionNAT() { return TestConnection(); }

		public static int GetLastPing(NetworkPlayer player) { return 0; }
		public static int GetAveragePing(NetworkPlayer player) { return 0; }

		public static NetworkViewID AllocateViewID() { return new NetworkViewID(nextViewId++, myIndex); }

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			GameObject go = (GameObject)Object.Instantiate(prefab, position, rotation);
			foreach (NetworkView v in go.GetComponentsInChildren<NetworkView>(true))
			{
				v.group = group;
				v.viewID = AllocateViewID();
			}
			var info = new NetworkMessageInfo { from = player, time = time, view = go.networkView };
			foreach (Transform t in go.transform.Subtree())
				Messages.Send(t.gameObject, "OnNetworkInstantiate", info);
			return go;
		}

		public static void Destroy(GameObject go) { Object.Destroy(go); }

		public static void Destroy(NetworkViewID viewID)
		{
			NetworkView v = FindView(viewID);
			if (v != null)
				Object.Destroy(v.gameObject);
		}

		class BufferedRPC
		{
			public NetworkView view;
			public int viewId, owner, group;
			public string name;
			public object[] args;
		}

		static readonly List<BufferedRPC> buffered = new List<BufferedRPC>();

		public static void RemoveRPCs(NetworkPlayer player) { buffered.RemoveAll(b => b.owner == player.index); }
		public static void RemoveRPCs(NetworkPlayer player, int group) { buffered.RemoveAll(b => b.owner == player.index && b.group == group); }
		public static void RemoveRPCs(NetworkViewID viewID) { buffered.RemoveAll(b => b.viewId == viewID.id); }
		public static void RemoveRPCsInGroup(int group) { buffered.RemoveAll(b => b.group == group); }

		public static void DestroyPlayerObjects(NetworkPlayer player)
		{
			foreach (NetworkView v in new List<NetworkView>(views.Values))
				if (v.viewID.ownerIndex == player.index && v)
					Object.Destroy(v.gameObject);
		}

		internal static void Register(NetworkView v)
		{
			if (v.viewID.id != 0)
				views[v.viewID.id] = v;
		}

		internal static void Unregister(NetworkView v)
		{
			NetworkView found;
			if (v.viewID.id != 0 && views.TryGetValue(v.viewID.id, out found) && found == (object)v)
				views.Remove(v.viewID.id);
		}

		internal static NetworkView FindView(NetworkViewID id)
		{
			NetworkView v;
			return views.TryGetValue(id.id, out v) && v ? v : null;
		}

		internal static void SendRPC(NetworkView view, string name, RPCMode mode, NetworkPlayer? target, object[] args)
		{
			if ((mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered) && peer != NetworkPeerType.Disconnected)
				buffered.Add(new BufferedRPC { view = view, viewId = view.viewID.id, owner = myIndex, group = view.group, name = name, args = args });
			bool local = target.HasValue ? target.Value.index == myIndex
				: mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && peer != NetworkPeerType.Client);
			if (local)
				Deliver(view, name, args, player);
		}

		// Calls the RPC method on each script of the view's object, with a NetworkMessageInfo where it takes one.
		internal static void Deliver(NetworkView view, string name, object[] args, NetworkPlayer sender)
		{
			if (!view)
				return;
			var info = new NetworkMessageInfo { from = sender, time = time, view = view };
			bool found = false;
			foreach (Component c in view.gameObject.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed)
					continue;
				MethodInfo m = FindRPC(c.GetType(), name);
				if (m == null)
					continue;
				found = true;
				ParameterInfo[] ps = m.GetParameters();
				var call = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					call[i] = i < args.Length ? args[i] : ps[i].ParameterType == typeof(NetworkMessageInfo) ? (object)info : null;
				try
				{
					m.Invoke(c, call);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			}
			if (!found)
				Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + view.gameObject.name + "'");
		}

		static MethodInfo FindRPC(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.IsDefined(typeof(RPC), false))
						return m;
			return null;
		}

		static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Engine.LiveBehaviours())
				if (Messages.Has(b, message))
					Messages.Invoke(b, message, args);
		}

		// Scene views get ids in scene order, the same on every peer that loads the scene.
		internal static void AssignSceneViews()
		{
			int sceneId = 1;
			foreach (GameObject go in Engine.SceneObjects())
				foreach (Component c in go.components)
				{
					NetworkView v = c as NetworkView;
					if (v != null && v.viewID.id == 0)
						v.viewID = new NetworkViewID(-sceneId++, 0);
				}
		}

		// Called by the frame loop before FixedUpdate: connection messages and what other peers sent.
		internal static void Poll()
		{
			while (pendingMessages.Count > 0)
				pendingMessages.Dequeue()();
		}

		// Called by the frame loop after FixedUpdate: view state for the other peers.
		internal static void Serialize()
		{
		}

		internal static void Registered(string gameType, string name, string comment)
		{
		}

		internal static HostData[] ListHosts(string gameType)
		{
			return null;
		}
	}
}
