/*
 * An asset holding lists of textures, meshes and sub-meshes, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshSuit : ScriptableObject {
    public List<Texture2D> textures;
    public List<Mesh> meshes,subMeshes;
}
