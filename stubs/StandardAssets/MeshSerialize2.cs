// Stand-in for the outside script MeshSerialize2: writes a mesh to bytes and reads it back (vertices, normals, uv, optional tangents, sub-mesh triangles).
using System.IO;
using UnityEngine;

/// <summary>
/// WriteMesh packs a mesh into bytes, setting a flag bit for normals, UVs or tangents only when
/// that array has one entry per vertex and there is at least one vertex; ReadMesh reads back just
/// the flagged sections in the same order, then each sub-mesh's triangles.
/// </summary>
public static class MeshSerialize2
{
	const int Magic = 0x3248534D; // "MSH2"
	const byte HasNormals = 1, HasUV = 2, HasTangents = 4;

	// Layout, little-endian: magic, vertex count, sub-mesh count, flags byte; vertices, normals, uvs, tangents as floats;
	// then per sub-mesh its index count and indices.
	public static byte[] WriteMesh(Mesh mesh, bool saveTangents)
	{
		Vector3[] verts = mesh.vertices, norms = mesh.normals;
		Vector2[] uvs = mesh.uv;
		Vector4[] tans = mesh.tangents;
		int n = verts.Length;
		byte flags = 0;
		if (norms.Length == n && n > 0) flags |= HasNormals;
		if (uvs.Length == n && n > 0) flags |= HasUV;
		if (saveTangents && tans.Length == n && n > 0) flags |= HasTangents;
		var stream = new MemoryStream();
		using (var w = new BinaryWriter(stream))
		{
			w.Write(Magic);
			w.Write(n);
			w.Write(mesh.subMeshCount);
			w.Write(flags);
			foreach (Vector3 v in verts) { w.Write(v.x); w.Write(v.y); w.Write(v.z); }
			if ((flags & HasNormals) != 0)
				foreach (Vector3 v in norms) { w.Write(v.x); w.Write(v.y); w.Write(v.z); }
			if ((flags & HasUV) != 0)
				foreach (Vector2 v in uvs) { w.Write(v.x); w.Write(v.y); }
			if ((flags & HasTangents) != 0)
				foreach (Vector4 v in tans) { w.Write(v.x); w.Write(v.y); w.Write(v.z); w.Write(v.w); }
			for (int s = 0; s < mesh.subMeshCount; s++)
			{
				int[] tris = mesh.GetTriangles(s);
				w.Write(tris.Length);
				foreach (int t in tris) w.Write(t);
			}
		}
		return stream.ToArray();
	}

	public static Mesh ReadMesh(byte[] bytes)
	{
		using (var r = new BinaryReader(new MemoryStream(bytes)))
		{
			if (r.ReadInt32() != Magic)
				throw new InvalidDataException("not a MeshSerialize2 mesh");
			int n = r.ReadInt32(), subMeshes = r.ReadInt32();
			byte flags = r.ReadByte();
			var mesh = new Mesh();
			mesh.vertices = ReadVector3s(r, n);
			if ((flags & HasNormals) != 0) mesh.normals = ReadVector3s(r, n);
			if ((flags & HasUV) != 0)
			{
				var uvs = new Vector2[n];
				for (int i = 0; i < n; i++) uvs[i] = new Vector2(r.ReadSingle(), r.ReadSingle());
				mesh.uv = uvs;
			}
			if ((flags & HasTangents) != 0)
			{
				var tans = new Vector4[n];
				for (int i = 0; i < n; i++) tans[i] = new Vector4(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				mesh.tangents = tans;
			}
			mesh.subMeshCount = subMeshes;
			for (int s = 0; s < subMeshes; s++)
			{
				var tris = new int[r.ReadInt32()];
				for (int i = 0; i < tris.Length; i++) tris[i] = r.ReadInt32();
				mesh.SetTriangles(tris, s);
			}
			mesh.RecalculateBounds();
			return mesh;
		}
	}

	static Vector3[] ReadVector3s(BinaryReader r, int n)
	{
		var a = new Vector3[n];
		for (int i = 0; i < n; i++) a[i] = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
		return a;
	}
}
