// Stand-in for the engine's LayerMask: layer names by number (the engine's built-in ones and those the host adds).
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		int mask;

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
		}

		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }

		// The host's project settings: a user layer's name.
		internal static void SetName(int layer, string name) { names[layer] = name; }
	}
}
