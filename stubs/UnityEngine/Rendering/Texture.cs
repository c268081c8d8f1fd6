// Stand-in for the engine's Texture: a named image with a size; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w = 1, h = 1;

		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}
}
