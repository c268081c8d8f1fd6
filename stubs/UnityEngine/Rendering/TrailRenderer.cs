// Stand-in for the engine's TrailRenderer: nothing is drawn.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
	}
}
