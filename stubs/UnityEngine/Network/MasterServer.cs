// Stand-in for the engine's MasterServer client: rooms registered with and listed by the lobby server stand-in
// (stubs/MasterServer) at ipAddress:port, over TCP, one line a message. A registration holds its connection open
// (the lobby drops the room when it ends) and reports the connected players as they change.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	public static class MasterServer
	{
		public static string ipAddress = "127.0.0.1";
		public static int port = 23466;
		static HostData[] hosts = new HostData[0];
		// Exchanges under way: while there are any, frames wait a little for the answers (Network.Poll).
		static int pending;
		// The open registration's lines to send, taken by its thread; done when the host unregisters.
		static BlockingCollection<string> registration;

		internal static bool busy { get { return Volatile.Read(ref pending) > 0; } }
		internal static bool registered { get { return registration != null; } }

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			if (!Network.isServer)
			{
				Debug.LogError("It's not possible to register a host until it is running.");
				return;
			}
			UnregisterHost();
			var lines = registration = new BlockingCollection<string>();
			lines.Add(Line("REGISTER", gameTypeName, gameName, comment, Players(), Network.maxConnections, Network.player.port, Network.useNat ? 1 : 0));
			Talk(true, (writer, reader) =>
			{
				foreach (string line in lines.GetConsumingEnumerable())
					writer.WriteLine(line);
			});
		}

		public static void UnregisterHost()
		{
			if (registration != null)
				registration.CompleteAdding();
			registration = null;
		}

		// The game server's players changed: the registered room shows the new count.
		internal static void PlayersChanged()
		{
			if (registration != null)
				registration.Add(Line("PLAYERS", Players()));
		}

		static int Players() { return Network.connections.Length + 1; }

		public static void RequestHostList(string gameTypeName)
		{
			Talk(false, (writer, reader) =>
			{
				writer.WriteLine(Line("LIST", gameTypeName));
				var list = new List<HostData>();
				string line;
				while ((line = reader.ReadLine()) != "END")
				{
					if (line == null)
						throw new IOException("The master server ended the connection");
					string[] f = line.Split('\t').Select(Uri.UnescapeDataString).ToArray();
					list.Add(new HostData
					{
						gameName = f[2], comment = f[3], connectedPlayers = int.Parse(f[4]), playerLimit = int.Parse(f[5]),
						ip = new[] { f[6] }, port = int.Parse(f[7]), useNat = f[8] == "1"
					});
				}
				Network.Post(() => hosts = list.ToArray());
			});
		}

		public static HostData[] PollHostList() { return hosts; }

		// A fresh engine: no registration, no list.
		internal static void Reset()
		{
			UnregisterHost();
			hosts = new HostData[0];
		}

		// Talks to the master server on a background thread; when it cannot be reached the scripts hear
		// OnFailedToConnectToMasterServer. The exchange counts as under way until it is done, or, for a
		// registration that stays open, until it is made.
		static void Talk(bool staysOpen, Action<StreamWriter, StreamReader> talk)
		{
			string ip = ipAddress;
			int at = port;
			Interlocked.Increment(ref pending);
			var thread = new Thread(() =>
			{
				bool counted = true;
				try
				{
					using (var tcp = new TcpClient())
					{
						tcp.Connect(ip, at);
						var writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
						var reader = new StreamReader(tcp.GetStream());
						if (staysOpen)
						{
							counted = false;
							Interlocked.Decrement(ref pending);
						}
						talk(writer, reader);
					}
				}
				catch (Exception)
				{
					Network.Post(() => Network.Broadcast("OnFailedToConnectToMasterServer", NetworkConnectionError.ConnectionFailed));
				}
				if (counted)
					Interlocked.Decrement(ref pending);
			});
			thread.IsBackground = true;
			thread.Start();
		}

		static string Line(string kind, params object[] fields)
		{
			return kind + string.Concat(fields.Select(f => "\t" + Uri.EscapeDataString(Convert.ToString(f, System.Globalization.CultureInfo.InvariantCulture))));
		}
	}
}
