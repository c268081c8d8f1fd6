// Stand-in for the engine's LineRenderer: holds its points, widths and colours; nothing is drawn.
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		Vector3[] points = new Vector3[0];
		public float startWidth, endWidth;
		public Color startColor = Color.white, endColor = Color.white;

		public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }

		public void SetPosition(int index, Vector3 position) { points[index] = position; }

		public Vector3 GetPosition(int index) { return points[index]; }

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
	}
}
