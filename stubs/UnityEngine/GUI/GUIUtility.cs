// Stand-in for the engine's GUIUtility: which control has the keyboard, only held.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static int keyboardControl;
	}
}
