// Stand-in for the engine's HostData: a room as the master server lists it.
namespace UnityEngine
{
	public sealed class HostData
	{
		public bool useNat;
		public string gameName = "", comment = "";
		public int connectedPlayers, playerLimit, port;
		public string[] ip = new string[0];
	}
}
