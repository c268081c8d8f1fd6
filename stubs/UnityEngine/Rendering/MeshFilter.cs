// Stand-in for the engine's MeshFilter: holds the object's mesh; reading mesh makes the object's own copy, as the engine does.
namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		Mesh shared;
		[System.NonSerialized] bool owned;

		public Mesh sharedMesh
		{
			get { return shared; }
			set { shared = value; owned = false; }
		}

		public Mesh mesh
		{
			get
			{
				if (shared != null && !owned)
				{
					shared = (Mesh)Object.Instantiate(shared);
					owned = true;
				}
				return shared;
			}
			set { shared = value; owned = true; }
		}
	}
}
