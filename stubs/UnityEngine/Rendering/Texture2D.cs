// Stand-in for the engine's Texture2D: LoadImage keeps the image's bytes, EncodeToPNG gives them back.
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		byte[] data = new byte[0];

		public Texture2D(int width, int height) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }

		public bool LoadImage(byte[] bytes)
		{
			data = (byte[])bytes.Clone();
			return true;
		}

		public byte[] EncodeToPNG() { return (byte[])data.Clone(); }
	}
}
