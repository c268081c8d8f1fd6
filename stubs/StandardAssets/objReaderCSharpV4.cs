// Stand-in for the outside script objReaderCSharpV4: reads a Wavefront OBJ file (v, vt, vn, f) into a Mesh.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class objReaderCSharpV4
{
	static objReaderCSharpV4 instance;

	public static objReaderCSharpV4 Instance()
	{
		if (instance == null)
			instance = new objReaderCSharpV4();
		return instance;
	}

	// Each distinct v/vt/vn corner becomes one vertex; polygons are split into a triangle fan.
	public Mesh ReadFile(string path)
	{
		var pos = new List<Vector3>();
		var tex = new List<Vector2>();
		var nrm = new List<Vector3>();
		var verts = new List<Vector3>();
		var uvs = new List<Vector2>();
		var norms = new List<Vector3>();
		var hasNormal = new List<bool>();
		var tris = new List<int>();
		var corners = new Dictionary<string, int>();
		bool missingNormal = false;
		char[] space = { ' ', '\t' };
		using (var reader = new StreamReader(path))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string[] p = line.Trim().Split(space, StringSplitOptions.RemoveEmptyEntries);
				if (p.Length == 0)
					continue;
				switch (p[0])
				{
				case "v": pos.Add(new Vector3(Num(p, 1), Num(p, 2), Num(p, 3))); break;
				case "vt": tex.Add(new Vector2(Num(p, 1), Num(p, 2))); break;
				case "vn": nrm.Add(new Vector3(Num(p, 1), Num(p, 2), Num(p, 3))); break;
				case "f":
					var face = new List<int>();
					for (int i = 1; i < p.Length; i++)
					{
						string[] s = p[i].Split('/');
						int v = Index(s, 0, pos.Count), vt = Index(s, 1, tex.Count), vn = Index(s, 2, nrm.Count);
						string key = v + "/" + vt + "/" + vn;
						int at;
						if (!corners.TryGetValue(key, out at))
						{
							at = verts.Count;
							corners[key] = at;
							verts.Add(pos[v]);
							uvs.Add(vt < 0 ? Vector2.zero : tex[vt]);
							norms.Add(vn < 0 ? Vector3.zero : nrm[vn]);
							hasNormal.Add(vn >= 0);
							missingNormal |= vn < 0;
						}
						face.Add(at);
					}
					for (int i = 2; i < face.Count; i++)
					{
						tris.Add(face[0]);
						tris.Add(face[i - 1]);
						tris.Add(face[i]);
					}
					break;
				}
			}
		}
		var mesh = new Mesh();
		mesh.name = Path.GetFileNameWithoutExtension(path);
		mesh.vertices = verts.ToArray();
		mesh.uv = uvs.ToArray();
		mesh.triangles = tris.ToArray();
		if (missingNormal)
		{
			// Recalculated normals fill the corners the file gave none for.
			mesh.RecalculateNormals();
			Vector3[] made = mesh.normals;
			for (int i = 0; i < made.Length; i++)
				if (hasNormal[i])
					made[i] = norms[i];
			mesh.normals = made;
		}
		else
			mesh.normals = norms.ToArray();
		mesh.RecalculateBounds();
		return mesh;
	}

	static float Num(string[] p, int i)
	{
		return i < p.Length ? float.Parse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture) : 0f;
	}

	// 1-based index, or negative counting back from the end of what was read so far; -1 when absent.
	static int Index(string[] s, int i, int count)
	{
		if (i >= s.Length || s[i].Length == 0)
			return -1;
		int n = int.Parse(s[i], CultureInfo.InvariantCulture);
		return n < 0 ? count + n : n - 1;
	}
}
