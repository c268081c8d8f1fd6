// Stand-in for the engine's LineRenderer: holds its points (two, as the engine's default); nothing is drawn.
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}
}
