// Stand-in for the engine's ScriptableObject: a data object outside the scene.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
