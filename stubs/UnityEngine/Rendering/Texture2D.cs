// Stand-in for the engine's Texture2D: LoadImage keeps the bytes and reads a PNG's size from its header.
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		byte[] data = new byte[0];

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public bool LoadImage(byte[] bytes)
		{
			data = (byte[])bytes.Clone();
			byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (bytes.Length < 24)
				return false;
			for (int i = 0; i < png.Length; i++)
				if (bytes[i] != png[i])
					return false;
			w = BigEndian(bytes, 16);
			h = BigEndian(bytes, 20);
			return true;
		}

		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

		public byte[] EncodeToPNG() { return (byte[])data.Clone(); }
	}
}
