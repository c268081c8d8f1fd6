// Stand-in for the engine's Light: holds its colour, range and intensity; nothing is lit.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10, intensity = 1;
	}
}
