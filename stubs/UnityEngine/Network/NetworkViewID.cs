// Stand-in for the engine's NetworkViewID: a view's number and the peer that made it.
namespace UnityEngine
{
	public struct NetworkViewID
	{
		internal int id;
		internal int ownerIndex;

		internal NetworkViewID(int id, int owner)
		{
			this.id = id;
			ownerIndex = owner;
		}

		public bool isMine { get { return ownerIndex == Network.player.index; } }

		public override bool Equals(object o) { return o is NetworkViewID && ((NetworkViewID)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "ViewID " + ownerIndex + " " + id; }
	}
}
