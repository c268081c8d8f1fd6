// Stand-in for the engine's MasterServer client: rooms registered with and listed by the lobby server stand-in (stubs/MasterServer).
namespace UnityEngine
{
	public static class MasterServer
	{
		public static string ipAddress = "127.0.0.1";
		public static int port = 23466;
		public static bool dedicatedServer;
		static HostData[] hosts = new HostData[0];

		public static void RegisterHost(string gameTypeName, string gameName) { RegisterHost(gameTypeName, gameName, ""); }

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			Network.Registered(gameTypeName, gameName, comment);
		}

		public static void UnregisterHost() { Network.Registered(null, null, null); }

		public static void RequestHostList(string gameTypeName) { hosts = Network.ListHosts(gameTypeName) ?? hosts; }

		public static HostData[] PollHostList() { return hosts; }

		public static void ClearHostList() { hosts = new HostData[0]; }
	}
}
