/*
 * A placed sub-mesh piece of a model, saved to and loaded from a BECode tree. Save writes a "mesh"
 * node holding the bind position and normal in the parent, meshIndex and rotationZ. It also writes
 * a "sons" node with each son saved recursively. Load reads the fields back, takes the mesh and
 * textures from the MeshSuit, and attaches the piece to uplevel at the bound position and facing.
 * It then builds each child from a prefab made by CreateManage and loads it with this transform as
 * its parent.
 */
using UnityEngine;
using BECodeLib;

public class SubMesh : BasicObj 
{
	public override void ShowUI(bool b)
	{
		GetComponent<SubMeshUI>().enabled = b;	
	}
	
	protected override void ChangeMesh (MeshSuit suit)
	{
		GetComponent<MeshFilter>().mesh = suit.subMeshes[meshIndex];
	}
	
	public override void Save(BECode be)
	{
		be.AddNode<string>("mesh","SubMesh");
			
			be.GetLastSon();
				be.AddNode<Vector3>("pos",bindPosInParent);
				be.AddNode<Vector3>("n", bindNormalInParent);
				be.AddNode<int>("meshIndex",meshIndex);
				be.AddNode<float>("rotationZ", rotationZ);
				be.AddNode<byte>("sons",(byte)sons.Count);
				be.GetLastSon();
					foreach(BasicObj son in sons)
					{
						son.Save(be);
					}
				be.ToParent("mesh");
			be.ToParent();
		
	}
	
	public override void Load(BECode be, Transform uplevel,MeshSuit suit)
	{	
		// Each field read returns the cursor to this piece's node, named "mesh" as Save writes it,
		// so the reads do not depend on one another's order.
		be.GetSon("pos");
			be.Read<Vector3>(ref bindPosInParent);
		be.ToParent("mesh");

		be.GetSon("n");
			be.Read<Vector3>(ref bindNormalInParent);
		be.ToParent("mesh");

		be.GetSon("meshIndex");
			be.Read<int>(ref meshIndex);
		be.ToParent("mesh");
		
		be.GetSon("rotationZ");
			be.Read<float>(ref rotationZ);
		be.ToParent("mesh");
		
		ChangeMesh(suit);
		
		if(!GetComponent<MeshCollider>())
			gameObject.AddComponent<MeshCollider>();
		// The collider reuses the mesh just set by ChangeMesh, so hits match the shape shown.
		GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
		
		foreach(Texture2D tex in suit.textures)
		{
			renderer.material.SetTexture(tex.name,tex);
		}
		
		if(uplevel != null)
		{
			Vector3 pos = uplevel.localToWorldMatrix.MultiplyPoint(bindPosInParent);
			Vector3 n = uplevel.localToWorldMatrix.MultiplyVector(bindNormalInParent);
			transform.position = pos;
			ResetRotation(n);
			gameObject.active = false;
			gameObject.layer = LayerMask.NameToLayer("Default");
			parent = uplevel;
			uplevel.GetComponent<BasicObj>().AddSon(this);
			transform.parent = uplevel;
			gameObject.active = true;
		}
		
		be.GetSon("sons");
			// The son count is a single byte, matching the cast in Save.
			byte len = 0;
			be.Read<byte>(ref len);
			for(byte i=0;i<len;i++)
			{
				be.GetSon(i);
				GameObject prefab = GameObject.Find("CreatingObjs").GetComponent<CreateManage>().CreatePrefab("SubMesh");
				BasicObj creatingObj = prefab.GetComponent<BasicObj>();
				creatingObj.Load(be,transform,suit);
				be.ToParent("sons");
			}
		be.ToParent("mesh");
	
	}
}
