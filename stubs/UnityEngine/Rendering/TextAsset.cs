// Stand-in for the engine's TextAsset: a file's bytes and text.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes = new byte[0];

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}
}
