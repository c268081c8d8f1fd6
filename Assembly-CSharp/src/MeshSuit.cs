/*
 * Asset holding a named set of textures, meshes and sub-meshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshSuit:ScriptableObject {
	public List<Texture2D> textures;
	public List<Mesh> meshes;
	public List<Mesh> subMeshes;
}
