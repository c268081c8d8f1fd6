// Stand-in for the engine's NetworkPlayer: a peer by its index (0 is the server).
namespace UnityEngine
{
	public struct NetworkPlayer
	{
		internal int index;

		internal NetworkPlayer(int index) { this.index = index; }

		/// <summary>
		/// Always loopback in this stub; the engine gives the peer's real IP address.
		/// </summary>
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return Network.PortOf(index); } }

		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}
}
