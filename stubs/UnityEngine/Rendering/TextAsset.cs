// Stand-in for the engine's TextAsset: a file's bytes.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes = new byte[0];
	}
}
