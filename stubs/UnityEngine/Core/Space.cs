// Stand-in for the engine's Space: world or self for Transform's moves.
namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }
}
