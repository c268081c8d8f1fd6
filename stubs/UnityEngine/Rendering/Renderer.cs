// Stand-in for the engine's Renderer: holds its materials and whether it is on; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];
		[System.NonSerialized] bool owned;

		// The object's own copies, made on first use as the engine does.
		public Material[] materials
		{
			get
			{
				if (!owned)
				{
					for (int i = 0; i < mats.Length; i++)
						if (mats[i] != null)
							mats[i] = new Material(mats[i]);
					owned = true;
				}
				return (Material[])mats.Clone();
			}
			set { mats = (Material[])value.Clone(); owned = true; }
		}

		public Material material
		{
			get
			{
				if (mats.Length == 0)
					mats = new[] { new Material(Shader.Find("Diffuse")) };
				Material[] own = materials;
				return own[0];
			}
			set { mats = new[] { value }; owned = true; }
		}
	}
}
