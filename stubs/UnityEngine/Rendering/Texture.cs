// Stand-in for the engine's Texture: a named image; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
