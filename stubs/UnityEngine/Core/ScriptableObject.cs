// Stand-in for the engine's ScriptableObject: a data object outside the scene; its OnEnable runs when it is made.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject()
		{
			System.Reflection.MethodInfo onEnable = Messages.Find(GetType(), "OnEnable");
			if (onEnable != null)
				onEnable.Invoke(this, null);
		}
	}
}
