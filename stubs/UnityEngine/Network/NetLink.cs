// Part of the network stand-in, not an engine class: one TCP link between two peers on this machine, carrying
// length-prefixed messages, and the values that RPCs and view state carry in them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	sealed class NetLink
	{
		readonly TcpClient tcp;
		readonly NetworkStream stream;
		readonly object writeLock = new object();
		// The player at the other end (0: the server).
		internal readonly int index;
		// Closed by this side: its end is no news. The other side said goodbye before its end.
		internal volatile bool closedHere, byeReceived;
		// The last round trip in ms, -1 before the first; when this side last asked for one (main thread).
		internal volatile int ping = -1;
		internal double lastPingSent = double.MinValue;

		internal NetLink(TcpClient tcp, int index)
		{
			this.tcp = tcp;
			this.index = index;
			tcp.NoDelay = true;
			stream = tcp.GetStream();
		}

		internal int RemotePort
		{
			get
			{
				try { return ((IPEndPoint)tcp.Client.RemoteEndPoint).Port; }
				catch (Exception) { return 0; }
			}
		}

		// Reads messages on a background thread and hands each to received; closed is called once, when the link ends.
		internal void Start(Action<NetLink, byte[]> received, Action<NetLink> closed)
		{
			var thread = new Thread(() =>
			{
				try
				{
					var reader = new BinaryReader(stream);
					while (true)
					{
						int length = reader.ReadInt32();
						byte[] message = reader.ReadBytes(length);
						if (message.Length < length || length == 0)
							break;
						received(this, message);
					}
				}
				catch (Exception)
				{
				}
				tcp.Close();
				closed(this);
			});
			thread.IsBackground = true;
			thread.Name = "network link " + index;
			thread.Start();
		}

		internal void Send(byte[] message)
		{
			lock (writeLock)
			{
				try
				{
					stream.Write(BitConverter.GetBytes(message.Length), 0, 4);
					stream.Write(message, 0, message.Length);
				}
				catch (Exception)
				{
					// The reader sees the end and reports it.
					tcp.Close();
				}
			}
		}

		// Ends the link from this side: what was sent still arrives, then the other side closes and so does the reader.
		internal void Close()
		{
			closedHere = true;
			try
			{
				tcp.Client.Shutdown(SocketShutdown.Send);
			}
			catch (Exception)
			{
				tcp.Close();
			}
		}

		// Values: a tag, then the value.
		internal static void Write(BinaryWriter w, object v)
		{
			if (v is int) { w.Write((byte)0); w.Write((int)v); }
			else if (v is float) { w.Write((byte)1); w.Write((float)v); }
			else if (v is string) { w.Write((byte)2); w.Write((string)v); }
			else if (v is bool) { w.Write((byte)3); w.Write((bool)v); }
			else if (v is Vector3) { var a = (Vector3)v; w.Write((byte)4); w.Write(a.x); w.Write(a.y); w.Write(a.z); }
			else if (v is Quaternion) { var q = (Quaternion)v; w.Write((byte)5); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
			else if (v is NetworkViewID) { var id = (NetworkViewID)v; w.Write((byte)6); w.Write(id.id); w.Write(id.ownerIndex); }
			else if (v is NetworkPlayer) { w.Write((byte)7); w.Write(((NetworkPlayer)v).index); }
			else if (v == null) w.Write((byte)10);
			else throw new ArgumentException("A network message cannot carry a " + v.GetType().Name);
		}

		internal static object Read(BinaryReader r)
		{
			switch (r.ReadByte())
			{
				case 0: return r.ReadInt32();
				case 1: return r.ReadSingle();
				case 2: return r.ReadString();
				case 3: return r.ReadBoolean();
				case 4: return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				case 5: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				case 6: return new NetworkViewID(r.ReadInt32(), r.ReadInt32());
				case 7: return new NetworkPlayer(r.ReadInt32());
				default: return null;
			}
		}

		internal static void WriteAll(BinaryWriter w, IList<object> values)
		{
			w.Write(values.Count);
			foreach (object v in values)
				Write(w, v);
		}

		internal static List<object> ReadAll(BinaryReader r)
		{
			int n = r.ReadInt32();
			var values = new List<object>(n);
			for (int i = 0; i < n; i++)
				values.Add(Read(r));
			return values;
		}
	}
}
