// Stand-in for the engine's Mesh: real vertex, normal, uv, tangent and triangle arrays, sub-meshes and bounds; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		Vector4[] tans = new Vector4[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };
		Bounds box;

		public Vector3[] vertices
		{
			get { return (Vector3[])verts.Clone(); }
			set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); }
		}

		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Vector4[] tangents { get { return (Vector4[])tans.Clone(); } set { tans = value == null ? new Vector4[0] : (Vector4[])value.Clone(); } }

		public int[] triangles
		{
			get
			{
				var all = new List<int>();
				foreach (int[] t in subMeshes)
					all.AddRange(t);
				return all.ToArray();
			}
			set
			{
				// Unlike the engine, which rejects indices past the vertex array, this stub stores
				// any indices.
				subMeshes = new List<int[]> { value == null ? new int[0] : (int[])value.Clone() };
			}
		}

		public int subMeshCount
		{
			get { return subMeshes.Count; }
			set
			{
				while (subMeshes.Count < value)
					subMeshes.Add(new int[0]);
				if (subMeshes.Count > value)
					subMeshes.RemoveRange(value, subMeshes.Count - value);
			}
		}

		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }

		public void SetTriangles(int[] triangles, int submesh)
		{
			// The engine rejects a sub-mesh index past subMeshCount; this stub grows the list to
			// fit.
			if (submesh >= subMeshes.Count)
				subMeshCount = submesh + 1;
			subMeshes[submesh] = (int[])triangles.Clone();
		}

		public Bounds bounds { get { return box; } set { box = value; } }

		public void RecalculateBounds()
		{
			if (verts.Length == 0)
			{
				box = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			box = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts)
				box.Encapsulate(v);
		}

		public void RecalculateNormals()
		{
			var n = new Vector3[verts.Length];
			int[] tris = triangles;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 face = Vector3.Cross(verts[tris[i + 1]] - verts[tris[i]], verts[tris[i + 2]] - verts[tris[i]]);
				n[tris[i]] += face;
				n[tris[i + 1]] += face;
				n[tris[i + 2]] += face;
			}
			for (int i = 0; i < n.Length; i++)
				n[i] = n[i].normalized;
			norms = n;
		}
	}
}
