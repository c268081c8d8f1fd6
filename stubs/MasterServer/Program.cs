// Stand-in for the engine's master server: the lobby where game servers register their rooms and players ask for
// the list. Listens on 127.0.0.1 at the port given on the command line (default 23466); one line a message,
// fields separated by tabs and escaped as URI data. A room lasts as long as its registration's connection.
//   REGISTER type name comment players limit port useNat     (the connection then stays open)
//   PLAYERS n                                                (the registered room's players now)
//   LIST type   ->   HOST type name comment players limit ip port useNat guid ... END
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

static class Program
{
	class Room
	{
		public string[] fields;
		public string ip, guid;
	}

	static readonly Dictionary<TcpClient, Room> rooms = new Dictionary<TcpClient, Room>();
	static int nextGuid = 1;

	static int Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 23466;
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("master server listening on 127.0.0.1:" + port);
		while (true)
		{
			TcpClient tcp = listener.AcceptTcpClient();
			var thread = new Thread(() => Serve(tcp));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	static void Serve(TcpClient tcp)
	{
		try
		{
			using (tcp)
			{
				var reader = new StreamReader(tcp.GetStream());
				var writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] f = line.Split('\t').Select(Uri.UnescapeDataString).ToArray();
					lock (rooms)
						switch (f[0])
						{
							case "REGISTER":
								var room = new Room { fields = f.Skip(1).ToArray(), ip = ((IPEndPoint)tcp.Client.RemoteEndPoint).Address.ToString(), guid = (nextGuid++).ToString() };
								rooms[tcp] = room;
								Console.WriteLine("registered " + room.fields[1] + " (" + room.fields[0] + ") at " + room.ip + ":" + room.fields[5]);
								break;
							case "PLAYERS":
								if (rooms.ContainsKey(tcp))
									rooms[tcp].fields[3] = f[1];
								break;
							case "LIST":
								foreach (Room r in rooms.Values.Where(r => r.fields[0] == f[1]))
								{
									string[] h = { "HOST", r.fields[0], r.fields[1], r.fields[2], r.fields[3], r.fields[4], r.ip, r.fields[5], r.fields[6], r.guid };
									writer.WriteLine(string.Join("\t", h.Select(Uri.EscapeDataString)));
								}
								writer.WriteLine("END");
								break;
						}
				}
			}
		}
		catch (Exception)
		{
		}
		lock (rooms)
		{
			Room room;
			if (rooms.TryGetValue(tcp, out room))
			{
				rooms.Remove(tcp);
				Console.WriteLine("dropped " + room.fields[1]);
			}
		}
	}
}
