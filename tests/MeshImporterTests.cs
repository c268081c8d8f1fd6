/*
 * Builds a folder on disk, runs the mesh importer's Import Directory dialog on it and checks what
 * lands in MeshSuit. Texture files plus a mesh subfolder of .obj files become one .besharp file
 * named after the folder, and MeshSuitLoader reads it back into textures and meshes named after
 * their files without extension. A folder without the mesh subfolder writes nothing.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MeshImporterTests
{
	/// <summary>
	/// Obj face indices count from 1, so "f 1 2 3 4" is one four-corner face over all four
	/// vertices.
	/// </summary>
	const string Quad = "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nf 1 2 3 4\n";
	const string Triangle = "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n";

	// The PNG signature followed by a few bytes of its own, so each texture's bytes can be told apart.
	static byte[] Png(byte tag) { return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, tag, tag, tag }; }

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
		byte[] wood = Png(1), metal = Png(2);
		File.WriteAllBytes("crate/wood.png", wood);
		File.WriteAllBytes("crate/metal.png", metal);
		File.WriteAllText("crate/mesh/quad.obj", Quad);
		File.WriteAllText("crate/mesh/triangle.obj", Triangle);
		Import("crate");
		Assert.True(File.Exists("MeshSuit/crate.besharp"));

		MeshSuit suit = MeshSuitLoader.Instance().Load("crate.besharp");
		// Sorted, since the tests do not rely on the suit's order.
		Assert.Equal(new[] { "metal", "wood" }, suit.textures.Select(t => t.name).OrderBy(x => x));
		// Each texture's PNG bytes come back byte for byte, told apart by their tag bytes.
		Assert.Equal(wood, suit.textures.Single(t => t.name == "wood").EncodeToPNG());
		Assert.Equal(metal, suit.textures.Single(t => t.name == "metal").EncodeToPNG());
		Assert.Equal(new[] { "quad", "triangle" }, suit.meshes.Select(x => x.name).OrderBy(x => x));
		// A second load of the same file returns the same suit object.
		Assert.Same(suit, MeshSuitLoader.Instance().Load("crate.besharp"));
	}

	[Fact]
	public void FolderWithoutMeshFolderWritesNothing()
	{
		Play.Start("MeshImporter");
		Directory.CreateDirectory("plain");
		File.WriteAllBytes("plain/wood.png", Png(1));
		Import("plain");
		Assert.Empty(Directory.GetFiles("MeshSuit"));
	}
}
