// Stand-in for the engine's Network: peers on this machine over TCP (127.0.0.1). A server listens at the port its
// script names and clients join it. RPCs, Network.Instantiate, destroys and view state travel as messages; the
// server relays what clients send and keeps the buffered ones for players who join later. Sockets are read on
// background threads; what arrives is handled on the main thread, in Poll, before FixedUpdate. With no connection,
// or as a server alone, RPCs to All, AllBuffered and Server run locally: the single-player game runs as a lone server.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Network
	{
		public static bool useNat;
		public static string natFacilitatorIP = "127.0.0.1", connectionTesterIP = "127.0.0.1";
		public static int natFacilitatorPort = 50005, connectionTesterPort = 10737;
		// While the network is in use, a frame lasts at least this long in real time (Poll waits out the rest),
		// so that frames run by a command span the time the other peers need to answer.
		const int FrameWaitMs = 5;
		// The views' state is sent this many times a second.
		const int SendRate = 15;

		static NetworkPeerType peer = NetworkPeerType.Disconnected;
		static int myIndex;
		static int nextViewId = 1;
		static readonly Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();

		// Work for the main thread, handed in by the socket threads (and by the main thread itself).
		static readonly object gate = new object();
		static readonly Queue<Action> inbox = new Queue<Action>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double timeOffset;
		static long lastPollMs;
		static float lastStateTime = float.MinValue;

		// The server's side: its listener and a link to each client by player index.
		static TcpListener listener;
		internal static int maxConnections;
		static int listenPort;
		static int nextPlayer = 1;
		static readonly SortedDictionary<int, NetLink> clients = new SortedDictionary<int, NetLink>();
		// A client's side: its link to the server, and the attempt under way (older attempts' news is dropped).
		static NetLink server;
		static int attempt;

		const byte Welcome = 1, Refused = 2, Rpc = 3, Spawn = 4, PlayerDestroyed = 6, Removed = 7,
			State = 8, Ping = 9, Pong = 10, Bye = 11;

		public static NetworkPeerType peerType { get { return peer; } }
		public static bool isServer { get { return peer == NetworkPeerType.Server; } }
		public static bool isClient { get { return peer == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(myIndex); } }

		public static NetworkPlayer[] connections
		{
			get
			{
				if (peer == NetworkPeerType.Server)
					return clients.Keys.Select(i => new NetworkPlayer(i)).ToArray();
				if (peer == NetworkPeerType.Client)
					return new[] { new NetworkPlayer(0) };
				return new NetworkPlayer[0];
			}
		}

		// Seconds on the server's clock: a client adopts the server's offset when it joins and at each round trip.
		public static double time
		{
			get
			{
				lock (gate)
					return Clock() + timeOffset;
			}
		}

		static double Clock() { return clock.Elapsed.TotalSeconds; }

		static bool Online { get { return peer == NetworkPeerType.Server || peer == NetworkPeerType.Client; } }

		internal static int PortOf(int index)
		{
			if (peer == NetworkPeerType.Server)
				return index == 0 ? listenPort : LinkTo(index) != null ? LinkTo(index).RemotePort : 0;
			return index == 0 && server != null ? server.RemotePort : 0;
		}

		static NetLink LinkTo(int index)
		{
			NetLink link;
			if (peer == NetworkPeerType.Server)
				return clients.TryGetValue(index, out link) ? link : null;
			return index == 0 && peer == NetworkPeerType.Client ? server : null;
		}

		internal static void Post(Action action)
		{
			lock (gate)
				inbox.Enqueue(action);
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peer != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			TcpListener l = new TcpListener(IPAddress.Loopback, listenPort);
			try
			{
				l.Start();
			}
			catch (SocketException e)
			{
				Debug.LogError("Failed to initialize network interface. Is the listen port already in use? (" + e.Message + ")");
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			listener = l;
			Network.listenPort = ((IPEndPoint)l.LocalEndpoint).Port;
			maxConnections = connections;
			peer = NetworkPeerType.Server;
			myIndex = 0;
			lock (gate)
				timeOffset = 0;
			var thread = new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient tcp = l.AcceptTcpClient();
						Post(() => Accepted(l, tcp));
					}
				}
				catch (Exception)
				{
				}
			});
			thread.IsBackground = true;
			thread.Start();
			Post(() => Broadcast("OnServerInitialized"));
			return NetworkConnectionError.NoError;
		}

		// A client knocked: it gets its player index, the server's clock and the buffered calls, then the scripts hear of it.
		static void Accepted(TcpListener l, TcpClient tcp)
		{
			if (l != listener)
			{
				tcp.Close();
				return;
			}
			if (clients.Count >= maxConnections)
			{
				var refused = new NetLink(tcp, -1);
				refused.Send(Message(Refused, w => w.Write((int)NetworkConnectionError.TooManyConnectedPlayers)));
				refused.Close();
				refused.Start((link, m) => { }, link => { });
				return;
			}
			int index = nextPlayer++;
			var client = new NetLink(tcp, index);
			clients[index] = client;
			client.Send(Message(Welcome, w => { w.Write(index); w.Write(time); }));
			foreach (BufferedCall b in buffered)
				client.Send(b.message);
			SendPing(client);
			client.Start(Received, Ended);
			Broadcast("OnPlayerConnected", new NetworkPlayer(index));
			MasterServer.PlayersChanged();
		}

		public static NetworkConnectionError Connect(HostData hostData) { return Connect(hostData.ip, hostData.port); }

		public static NetworkConnectionError Connect(string[] IPs, int remotePort) { return Connect(IPs.Length > 0 ? IPs[0] : "", remotePort); }

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			if (peer == NetworkPeerType.Client || peer == NetworkPeerType.Connecting)
				return NetworkConnectionError.AlreadyConnectedToServer;
			if (peer == NetworkPeerType.Server)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			if (string.IsNullOrEmpty(IP))
				return NetworkConnectionError.EmptyConnectTarget;
			peer = NetworkPeerType.Connecting;
			int mine = ++attempt;
			var thread = new Thread(() =>
			{
				var tcp = new TcpClient();
				try
				{
					tcp.Connect(IP, remotePort);
				}
				catch (Exception)
				{
					tcp.Close();
					Post(() => FailedToConnect(mine, null, NetworkConnectionError.ConnectionFailed));
					return;
				}
				Post(() => Connected(mine, tcp));
			});
			thread.IsBackground = true;
			thread.Start();
			return NetworkConnectionError.NoError;
		}

		static void Connected(int mine, TcpClient tcp)
		{
			if (mine != attempt || peer != NetworkPeerType.Connecting)
			{
				tcp.Close();
				return;
			}
			server = new NetLink(tcp, 0);
			server.Start(Received, Ended);
		}

		static void FailedToConnect(int mine, NetLink link, NetworkConnectionError error)
		{
			if (mine != attempt || peer != NetworkPeerType.Connecting)
				return;
			if (link != null)
				link.Close();
			server = null;
			peer = NetworkPeerType.Disconnected;
			Broadcast("OnFailedToConnect", error);
		}

		public static void Disconnect() { Disconnect(200); }

		public static void Disconnect(int timeout)
		{
			if (peer == NetworkPeerType.Disconnected)
				return;
			bool wasOnline = Online, wasServer = isServer;
			CloseAll(Message(Bye, w => { }));
			if (wasServer)
				MasterServer.UnregisterHost();
			if (wasOnline)
				Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		static void CloseAll(byte[] farewell)
		{
			if (server != null)
			{
				if (farewell != null)
					server.Send(farewell);
				server.Close();
			}
			foreach (NetLink link in clients.Values)
			{
				if (farewell != null)
					link.Send(farewell);
				link.Close();
			}
			if (listener != null)
				listener.Stop();
			server = null;
			listener = null;
			clients.Clear();
			buffered.Clear();
			peer = NetworkPeerType.Disconnected;
			myIndex = 0;
			attempt++;
			lock (gate)
				timeOffset = 0;
		}

		// A fresh engine: every link closed without a word to the scripts, and nothing left to handle.
		internal static void Reset()
		{
			CloseAll(null);
			lock (gate)
				inbox.Clear();
			MasterServer.Reset();
		}

		public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.PublicIPIsConnectable; }
		public static ConnectionTesterStatus TestConnectionNAT() { return TestConnection(); }

		// The last round trip to that player in ms (measured each second), -1 when there is none.
		public static int GetLastPing(NetworkPlayer player)
		{
			if (player.index == myIndex)
				return 0;
			NetLink link = LinkTo(player.index);
			return link != null ? link.ping : -1;
		}

		// Ids are unique across peers: each player numbers its own from index * 1000000 (scene views are negative).
		public static NetworkViewID AllocateViewID() { return new NetworkViewID(myIndex * 1000000 + nextViewId++, myIndex); }

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			GameObject template = prefab is Component ? ((Component)prefab).gameObject : (GameObject)prefab;
			int[] ids = template.GetComponentsInChildren<NetworkView>(true).Select(v => AllocateViewID().id).ToArray();
			if (Online)
			{
				int owner = myIndex;
				double stamp = time;
				byte[] m = Message(Spawn, w =>
				{
					w.Write(owner);
					w.Write(template.name);
					NetLink.Write(w, position);
					NetLink.Write(w, rotation);
					w.Write(group);
					w.Write(stamp);
					w.Write(ids.Length);
					foreach (int id in ids)
						w.Write(id);
				});
				if (isServer)
				{
					buffered.Add(new BufferedCall { message = m, owner = owner, group = group, viewIds = ids });
					SendToClients(m, null);
				}
				else
					server.Send(m);
			}
			return Create(template, position, rotation, group, myIndex, ids, time);
		}

		// Copies the template with the given view ids (set before the copy wakes), then sends it OnNetworkInstantiate.
		static GameObject Create(GameObject template, Vector3 position, Quaternion rotation, int group, int owner, int[] ids, double stamp)
		{
			GameObject go = null;
			Engine.Build(() =>
			{
				go = (GameObject)Object.Instantiate(template, position, rotation);
				NetworkView[] vs = go.GetComponentsInChildren<NetworkView>(true);
				for (int i = 0; i < vs.Length && i < ids.Length; i++)
				{
					vs[i].group = group;
					vs[i].viewID = new NetworkViewID(ids[i], owner);
				}
			});
			var info = new NetworkMessageInfo { from = new NetworkPlayer(owner), time = stamp };
			foreach (Transform t in go.transform.Subtree().ToArray())
				Messages.Send(t.gameObject, "OnNetworkInstantiate", info);
			return go;
		}

		public static void DestroyPlayerObjects(NetworkPlayer player)
		{
			Tell(Message(PlayerDestroyed, w => w.Write(player.index)));
			DestroyObjectsOf(player.index);
		}

		static void DestroyObjectsOf(int index)
		{
			foreach (NetworkView v in views.Values.ToArray())
				if (v && v.viewID.id > 0 && v.viewID.ownerIndex == index)
					Object.Destroy(v.gameObject);
		}

		// The server's buffer: calls replayed, in order, to each player who joins.
		class BufferedCall
		{
			public byte[] message;
			public int owner, group;
			public int[] viewIds;
		}

		static readonly List<BufferedCall> buffered = new List<BufferedCall>();

		public static void RemoveRPCs(NetworkPlayer player, int group) { RemoveBuffered(1, player.index, group, 0); }
		public static void RemoveRPCs(NetworkViewID viewID) { RemoveBuffered(2, 0, 0, viewID.id); }

		// A client asks the server, which holds the buffer.
		static void RemoveBuffered(int how, int owner, int group, int viewId)
		{
			if (isClient)
			{
				server.Send(Message(Removed, w => { w.Write(how); w.Write(owner); w.Write(group); w.Write(viewId); }));
				return;
			}
			buffered.RemoveAll(b => how == 1 ? b.owner == owner && b.group == group : b.viewIds.Contains(viewId));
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
			args = args ?? new object[0];
			int to = target.HasValue ? target.Value.index : -1;
			if (Online && to != myIndex)
			{
				int sender = myIndex;
				double stamp = time;
				byte[] m = Message(Rpc, w =>
				{
					w.Write(sender);
					w.Write(view.viewID.id);
					w.Write(view.viewID.ownerIndex);
					w.Write(view.group);
					w.Write(name);
					w.Write(target.HasValue ? -1 : (int)mode);
					w.Write(to);
					w.Write(stamp);
					NetLink.WriteAll(w, args);
				});
				if (isClient)
					server.Send(m);
				else if (target.HasValue)
				{
					if (LinkTo(to) != null)
						LinkTo(to).Send(m);
				}
				else
				{
					if (mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered)
						buffered.Add(new BufferedCall { message = m, owner = sender, group = view.group, viewIds = new[] { view.viewID.id } });
					if (mode != RPCMode.Server)
						SendToClients(m, null);
				}
			}
			bool local = target.HasValue ? to == myIndex
				: mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && peer != NetworkPeerType.Client && peer != NetworkPeerType.Connecting);
			if (local)
				Deliver(view, name, args, player, time);
		}

		// Calls the RPC method on each script of the view's object, with a NetworkMessageInfo where it takes one.
		internal static void Deliver(NetworkView view, string name, object[] args, NetworkPlayer sender, double stamp)
		{
			if (!view)
				return;
			var info = new NetworkMessageInfo { from = sender, time = stamp };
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
				catch (ArgumentException)
				{
					Debug.LogError("RPC " + name + " on '" + view.gameObject.name + "': its arguments do not match the function's parameters");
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

		internal static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Engine.LiveBehaviours().ToArray())
				if (!b.destroyed && Messages.Has(b, message))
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

		static byte[] Message(byte kind, Action<BinaryWriter> write)
		{
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write(kind);
			write(w);
			w.Flush();
			return ms.ToArray();
		}

		static void SendToClients(byte[] m, NetLink except)
		{
			foreach (NetLink link in clients.Values)
				if (link != except)
					link.Send(m);
		}

		// A message for every other peer: a client hands it to the server, which passes it on.
		static void Tell(byte[] m)
		{
			if (isServer)
				SendToClients(m, null);
			else if (isClient)
				server.Send(m);
		}

		static void SendPing(NetLink link)
		{
			link.lastPingSent = Clock();
			link.Send(Message(Ping, w => w.Write(clock.Elapsed.Ticks)));
		}

		// On a link's reading thread: round trips are answered and measured at once, the rest waits for the main thread.
		static void Received(NetLink link, byte[] m)
		{
			var r = new BinaryReader(new MemoryStream(m));
			byte kind = r.ReadByte();
			if (kind == Ping)
			{
				long ticks = r.ReadInt64();
				link.Send(Message(Pong, w => { w.Write(ticks); w.Write(time); }));
				return;
			}
			if (kind == Pong)
			{
				double rtt = (clock.Elapsed.Ticks - r.ReadInt64()) / (double)TimeSpan.TicksPerMillisecond;
				double remoteTime = r.ReadDouble();
				link.ping = (int)Math.Round(rtt);
				if (link.index == 0)
					lock (gate)
						if (link == server && peer == NetworkPeerType.Client)
							timeOffset = remoteTime + rtt / 2000 - Clock();
				return;
			}
			Post(() => Handle(link, kind, m, r));
		}

		static void Ended(NetLink link)
		{
			Post(() => LinkEnded(link));
		}

		static void LinkEnded(NetLink link)
		{
			if (link.closedHere)
				return;
			NetLink known;
			if (isServer && clients.TryGetValue(link.index, out known) && known == link)
			{
				clients.Remove(link.index);
				Broadcast("OnPlayerDisconnected", new NetworkPlayer(link.index));
				MasterServer.PlayersChanged();
			}
			else if (link == server && peer == NetworkPeerType.Connecting)
				FailedToConnect(attempt, link, NetworkConnectionError.ConnectionFailed);
			else if (link == server)
			{
				CloseAll(null);
				Broadcast("OnDisconnectedFromServer", link.byeReceived ? NetworkDisconnection.Disconnected : NetworkDisconnection.LostConnection);
			}
		}

		// On the main thread: what another peer sent.
		static void Handle(NetLink link, byte kind, byte[] m, BinaryReader r)
		{
			if (link.closedHere)
				return;
			switch (kind)
			{
				case Welcome:
					if (link != server || peer != NetworkPeerType.Connecting)
						return;
					myIndex = r.ReadInt32();
					double serverTime = r.ReadDouble();
					lock (gate)
						timeOffset = serverTime - Clock();
					peer = NetworkPeerType.Client;
					SendPing(link);
					Broadcast("OnConnectedToServer");
					break;
				case Refused:
					FailedToConnect(attempt, link, (NetworkConnectionError)r.ReadInt32());
					break;
				case Bye:
					link.byeReceived = true;
					break;
				case Rpc:
					ReceiveRPC(link, m, r);
					break;
				case Spawn:
					ReceiveInstantiate(link, m, r);
					break;
				case PlayerDestroyed:
					if (isServer)
						SendToClients(m, link);
					DestroyObjectsOf(r.ReadInt32());
					break;
				case Removed:
					if (isServer)
						RemoveBuffered(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
					break;
				case State:
					ReceiveState(link, m, r);
					break;
			}
		}

		// The server runs what is meant for it and passes on what is meant for others; a client runs what it gets.
		static void ReceiveRPC(NetLink link, byte[] m, BinaryReader r)
		{
			int sender = r.ReadInt32();
			var id = new NetworkViewID(r.ReadInt32(), r.ReadInt32());
			int group = r.ReadInt32();
			string name = r.ReadString();
			int mode = r.ReadInt32(), to = r.ReadInt32();
			double stamp = r.ReadDouble();
			object[] args = NetLink.ReadAll(r).ToArray();
			if (isServer)
			{
				if (mode < 0)
				{
					if (to != 0)
					{
						if (LinkTo(to) != null)
							LinkTo(to).Send(m);
						return;
					}
				}
				else
				{
					if (mode == (int)RPCMode.AllBuffered || mode == (int)RPCMode.OthersBuffered)
						buffered.Add(new BufferedCall { message = m, owner = sender, group = group, viewIds = new[] { id.id } });
					if (mode != (int)RPCMode.Server)
						SendToClients(m, link);
				}
			}
			NetworkView view = FindView(id);
			if (view == null)
				Debug.LogWarning("Could't invoke RPC function '" + name + "' because the networkView '" + id + "' doesn't exist");
			else
				Deliver(view, name, args, new NetworkPlayer(sender), stamp);
		}

		static void ReceiveInstantiate(NetLink link, byte[] m, BinaryReader r)
		{
			int owner = r.ReadInt32();
			string prefab = r.ReadString();
			var position = (Vector3)NetLink.Read(r);
			var rotation = (Quaternion)NetLink.Read(r);
			int group = r.ReadInt32();
			double stamp = r.ReadDouble();
			var ids = new int[r.ReadInt32()];
			for (int i = 0; i < ids.Length; i++)
				ids[i] = r.ReadInt32();
			if (isServer)
			{
				buffered.Add(new BufferedCall { message = m, owner = owner, group = group, viewIds = ids });
				SendToClients(m, link);
			}
			GameObject template = Engine.Templates().FirstOrDefault(t => t.name == prefab);
			if (template == null)
				Debug.LogError("Network.Instantiate: there is no prefab named '" + prefab + "' here");
			else
				Create(template, position, rotation, group, owner, ids, stamp);
		}

		// Called by the frame loop before FixedUpdate: connection messages and what other peers sent. While other
		// players are about (connected, connecting, a registered room, the master server asked) it first waits out the
		// rest of FrameWaitMs since the last frame, for traffic to come; a lone server runs at full speed.
		internal static void Poll()
		{
			if (peer == NetworkPeerType.Client || peer == NetworkPeerType.Connecting || clients.Count > 0 || MasterServer.busy || MasterServer.registered)
			{
				long wait = lastPollMs + FrameWaitMs - clock.ElapsedMilliseconds;
				if (wait > 0)
					Thread.Sleep((int)wait);
			}
			lastPollMs = clock.ElapsedMilliseconds;
			foreach (NetLink link in clients.Values.Concat(server != null ? new[] { server } : new NetLink[0]).ToArray())
				if (Clock() - link.lastPingSent >= 1)
					SendPing(link);
			while (true)
			{
				Action next;
				lock (gate)
				{
					if (inbox.Count == 0)
						break;
					next = inbox.Dequeue();
				}
				try
				{
					next();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// Called by the frame loop after FixedUpdate, SendRate times a second: the state of the views this peer owns,
		// from the observed Transform (position, rotation) or the observed script's OnSerializeNetworkView.
		internal static void Serialize()
		{
			if (!(isClient || isServer && clients.Count > 0))
				return;
			if (Time.now - lastStateTime < 1f / SendRate - 0.001f && Time.now >= lastStateTime)
				return;
			lastStateTime = Time.now;
			double stamp = time;
			foreach (NetworkView v in views.Values.ToArray())
			{
				if (!v || !v.isMine || !v.enabled || !v.gameObject.activeInHierarchy || !v.observed)
					continue;
				var values = new List<object>();
				Transform t = v.observed as Transform;
				if (t != null)
				{
					values.Add(t.position);
					values.Add(t.rotation);
				}
				else if (Messages.Has(v.observed, "OnSerializeNetworkView"))
					Messages.Call(v.observed, "OnSerializeNetworkView", new BitStream(values, true), new NetworkMessageInfo { from = player, time = stamp });
				if (values.Count == 0)
					continue;
				int sender = myIndex, id = v.viewID.id;
				Tell(Message(State, w => { w.Write(sender); w.Write(id); w.Write(stamp); NetLink.WriteAll(w, values); }));
			}
		}

		static void ReceiveState(NetLink link, byte[] m, BinaryReader r)
		{
			int sender = r.ReadInt32(), id = r.ReadInt32();
			double stamp = r.ReadDouble();
			List<object> values = NetLink.ReadAll(r);
			if (isServer)
				SendToClients(m, link);
			NetworkView v;
			if (!views.TryGetValue(id, out v) || !v || v.isMine || !v.enabled || !v.gameObject.activeInHierarchy || !v.observed)
				return;
			Transform t = v.observed as Transform;
			if (t != null)
			{
				if (values.Count >= 2 && values[0] is Vector3 && values[1] is Quaternion)
				{
					t.position = (Vector3)values[0];
					t.rotation = (Quaternion)values[1];
				}
			}
			else if (Messages.Has(v.observed, "OnSerializeNetworkView"))
				Messages.Call(v.observed, "OnSerializeNetworkView", new BitStream(values, false), new NetworkMessageInfo { from = new NetworkPlayer(sender), time = stamp });
		}
	}
}
