// Stand-in for the engine's Light: holds its colour and range; nothing is lit.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10;
	}
}
