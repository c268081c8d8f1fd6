// Stand-in for the engine's TrailRenderer: holds its values; nothing is drawn.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
		public float time, startWidth, endWidth;
	}
}
