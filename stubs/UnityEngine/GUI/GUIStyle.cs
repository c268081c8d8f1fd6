// Stand-in for the engine's GUIStyle: only holds values.
namespace UnityEngine
{
	[System.Serializable]
	public sealed class GUIStyle
	{
		public string name = "";
	}
}
