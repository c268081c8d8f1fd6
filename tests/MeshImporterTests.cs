using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class MeshImporterTests
{
	const string Quad = "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nvt 0 0\nvt 1 0\nvt 1 1\nvt 0 1\nvn 0 0 1\nf 1/1/1 2/2/1 3/3/1 4/4/1\n";
	const string Cube = "v -1 -1 -1\nv 1 -1 -1\nv 1 1 -1\nv -1 1 -1\nv -1 -1 1\nv 1 -1 1\nv 1 1 1\nv -1 1 1\n"
		+ "vt 0 0\nvt 1 0\nvt 1 1\nvt 0 1\nvn 0 0 -1\nvn 0 0 1\nvn 0 -1 0\nvn 0 1 0\nvn -1 0 0\nvn 1 0 0\n"
		+ "f 1/1/1 4/4/1 3/3/1 2/2/1\nf 5/1/2 6/2/2 7/3/2 8/4/2\nf 1/1/3 2/2/3 6/3/3 5/4/3\n"
		+ "f 4/1/4 8/2/4 7/3/4 3/4/4\nf 1/1/5 5/2/5 8/3/5 4/4/5\nf 2/1/6 3/2/6 7/3/6 6/4/6\n";

	// A grey PNG of the given size: signature, IHDR, one stored zlib block of rows, IEND.
	static byte[] Png(int w, int h)
	{
		var raw = new byte[h * (w + 1)];
		var z = new List<byte> { 0x78, 0x01, 1 };
		z.AddRange(new[] { (byte)raw.Length, (byte)(raw.Length >> 8), (byte)~raw.Length, (byte)(~raw.Length >> 8) });
		z.AddRange(raw);
		uint a = 1, b = 0;
		foreach (byte x in raw) { a = (a + x) % 65521; b = (b + a) % 65521; }
		z.AddRange(BE((int)(b << 16 | a)));
		var png = new List<byte> { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
		Chunk(png, "IHDR", BE(w).Concat(BE(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }));
		Chunk(png, "IDAT", z);
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(List<byte> png, string type, IEnumerable<byte> data)
	{
		byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		uint c = 0xFFFFFFFF;
		foreach (byte x in body)
		{
			c ^= x;
			for (int k = 0; k < 8; k++)
				c = (c >> 1) ^ (0xEDB88320 & (uint)-(int)(c & 1));
		}
		png.AddRange(BE(body.Length - 4).Concat(body).Concat(BE((int)~c)));
	}

	static byte[] BE(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

	// Start the tool, Import Directory, select the folder in the browser, OK.
	static void Import(string folder)
	{
		Play.Click("Import Directory");
		Play.Click(folder);
		Play.Click("OK");
	}

	[Fact]
	public void FolderIsPackedIntoASuitAndLoadedBack()
	{
		Play.Start("MeshImporter");
		Directory.CreateDirectory("crate/mesh");
		byte[] wood = Png(2, 3), metal = Png(4, 1);
		File.WriteAllBytes("crate/wood.png", wood);
		File.WriteAllBytes("crate/metal.png", metal);
		File.WriteAllText("crate/mesh/quad.obj", Quad);
		File.WriteAllText("crate/mesh/cube.obj", Cube);
		Import("crate");
		Assert.True(File.Exists("MeshSuit/crate.besharp"));

		MeshSuit suit = MeshSuitLoader.Instance().Load("crate.besharp");
		Texture2D w = suit.textures.Single(t => t.name == "wood"), m = suit.textures.Single(t => t.name == "metal");
		Assert.Equal(2, suit.textures.Count);
		Assert.Equal(wood, w.EncodeToPNG());
		Assert.Equal(new[] { 2, 3, 4, 1 }, new[] { w.width, w.height, m.width, m.height });

		Assert.Equal(new[] { "cube", "quad" }, suit.meshes.Select(x => x.name).OrderBy(x => x));
		Mesh quad = suit.meshes.Single(x => x.name == "quad"), cube = suit.meshes.Single(x => x.name == "cube");
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) }, quad.vertices);
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) }, quad.uv);
		Assert.All(quad.normals, n => Assert.Equal(new Vector3(0, 0, 1), n));
		Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, quad.triangles);
		Mesh read = objReaderCSharpV4.Instance().ReadFile("crate/mesh/cube.obj");
		Assert.Equal(24, cube.vertexCount);
		Assert.Equal(read.vertices, cube.vertices);
		Assert.Equal(read.normals, cube.normals);
		Assert.Equal(read.uv, cube.uv);
		Assert.Equal(read.triangles, cube.triangles);

		Assert.Same(suit, MeshSuitLoader.Instance().Load("crate.besharp"));
	}

	[Fact]
	public void FolderWithoutMeshFolderWritesNothing()
	{
		Play.Start("MeshImporter");
		Directory.CreateDirectory("plain");
		File.WriteAllBytes("plain/wood.png", Png(1, 1));
		Import("plain");
		Assert.Empty(Directory.GetFiles("MeshSuit"));
	}
}
