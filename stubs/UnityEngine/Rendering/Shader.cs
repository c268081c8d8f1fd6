// Stand-in for the engine's Shader: a shader by name only.
namespace UnityEngine
{
	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
