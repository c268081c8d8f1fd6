// Stand-in for the engine's MeshCollider: the bounds of its mesh.
namespace UnityEngine
{
	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override Bounds LocalBounds
		{
			get
			{
				if (sharedMesh == null)
				{
					MeshFilter mf = GetComponent<MeshFilter>();
					if (mf != null)
						return mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds();
				}
				return sharedMesh != null ? sharedMesh.bounds : new Bounds();
			}
		}
	}
}
