// Stand-in for the engine's MeshRenderer.
namespace UnityEngine
{
	public sealed class MeshRenderer : Renderer
	{
	}
}
