// Stand-in for the outside script MeshCombineUtility: merges mesh instances, each moved by its matrix, into one mesh.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Appends each instance's vertices, moved by its matrix, and its submesh's triangles, shifted past
/// earlier vertices; normals, UVs and tangents are set only when some mesh has a full set.
/// </summary>
public static class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// generateStrips is ignored: the result is always plain triangles.
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		var verts = new List<Vector3>();
		var norms = new List<Vector3>();
		var uvs = new List<Vector2>();
		var tans = new List<Vector4>();
		var tris = new List<int>();
		bool anyNormals = false, anyUV = false, anyTangents = false;
		foreach (MeshInstance c in combines)
		{
			if (c.mesh == null)
				continue;
			Vector3[] v = c.mesh.vertices, n = c.mesh.normals;
			Vector2[] uv = c.mesh.uv;
			Vector4[] t = c.mesh.tangents;
			int offset = verts.Count;
			anyNormals |= n.Length == v.Length && v.Length > 0;
			anyUV |= uv.Length == v.Length && v.Length > 0;
			anyTangents |= t.Length == v.Length && v.Length > 0;
			for (int i = 0; i < v.Length; i++)
			{
				verts.Add(c.transform.MultiplyPoint(v[i]));
				norms.Add(n.Length == v.Length ? c.transform.MultiplyVector(n[i]).normalized : Vector3.zero);
				uvs.Add(uv.Length == v.Length ? uv[i] : Vector2.zero);
				if (t.Length == v.Length)
				{
					Vector3 d = c.transform.MultiplyVector(new Vector3(t[i].x, t[i].y, t[i].z));
					tans.Add(new Vector4(d.x, d.y, d.z, t[i].w));
				}
				else
					tans.Add(Vector4.zero);
			}
			if (c.subMeshIndex >= 0 && c.subMeshIndex < c.mesh.subMeshCount)
				foreach (int i in c.mesh.GetTriangles(c.subMeshIndex))
					tris.Add(i + offset);
		}
		var mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = verts.ToArray();
		if (anyNormals) mesh.normals = norms.ToArray();
		if (anyUV) mesh.uv = uvs.ToArray();
		if (anyTangents) mesh.tangents = tans.ToArray();
		mesh.triangles = tris.ToArray();
		return mesh;
	}
}
