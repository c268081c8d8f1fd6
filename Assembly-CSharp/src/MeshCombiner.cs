/*
 * Merges the meshes under a GameObject into one mesh on that object. It gathers the MeshFilters of
 * the target and its children whose renderer is enabled and whose shared mesh is set. It converts
 * each of them into the target's local space and hides its renderer. The resulting mesh is then
 * assigned to the target, which gets a MeshFilter and MeshRenderer if it lacks them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshCombiner : ScriptableObject {
	public static bool generateTriangleStrips = false;
	
	static List<MeshCombineUtility.MeshInstance> intances;
	
	/// <summary>
	/// Combine to the specified target GameObject.
	/// combine children of target to this target, and add meshfilter/renderer
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	public static void Combine(GameObject target){
		Component[] filters = target.GetComponentsInChildren(typeof(MeshFilter));
		Matrix4x4 myTransform = target.transform.worldToLocalMatrix;
		intances = new List<MeshCombineUtility.MeshInstance>();
		for (int i=0;i<filters.Length;i++){
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				// The child goes from local to world space and then from world to target-local
				// space. For example, with a child at world (2,0,0) and an unrotated, unscaled
				// target at (1,0,0), the child's vertices shift by (1,0,0).
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				instance.subMeshIndex = 0;
			
				intances.Add (instance);
				// Hiding each source keeps its geometry from being drawn twice beside the merged
				// mesh.
				curRenderer.enabled = false;
			}
		}
		
		MeshFilter targetFilter = (MeshFilter)target.GetComponent( typeof( MeshFilter ) ) ;
		if (targetFilter == null) targetFilter = (MeshFilter)target.AddComponent( typeof( MeshFilter ) );
		if (target.renderer == null) target.AddComponent( typeof( MeshRenderer ) );
		targetFilter.mesh = MeshCombineUtility.Combine(intances.ToArray(), generateTriangleStrips);
		 target.renderer.enabled = true;
	}
}
