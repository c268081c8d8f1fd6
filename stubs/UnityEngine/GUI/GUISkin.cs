// Stand-in for the engine's GUISkin: a set of styles that only hold values; any style name is found.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in customStyles)
				if (s != null && s.name == styleName)
					return s;
			return new GUIStyle { name = styleName };
		}
	}
}
