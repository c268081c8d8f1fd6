/*
 * Singleton pool of inactive copies of piece prefabs, keyed by prefab name. AddPrefab records the
 * local position and rotation of each direct child of a prefab the first time that name is seen,
 * then adds one inactive instance per call until prefabCapacity is reached. NewPrefab hands out
 * pooled instances in round-robin order, reactivating them and restoring each child to the
 * recorded pose before placing the root. Because instances are reused, an object returned earlier
 * is moved again once the rotation wraps back to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PiecePool {
	private static PiecePool instance;
	private Dictionary<string, PrefabInfor> prefabPool = new Dictionary<string, PrefabInfor>();
	/// <summary>
	/// Calling AddPrefab five times fills a name's pool; later calls add nothing.
	/// </summary>
	private int prefabCapacity = 5;
	
	class PrefabInfor {
		public int index;
		public List<GameObject> list = new List<GameObject>();
		
		public List<Vector3> poss = new List<Vector3>();
		
		public List<Quaternion> quats = new List<Quaternion>();
	}
	
	public static PiecePool Instance() {
		if (instance == null) {
			instance = new PiecePool();
		}
		return instance;
	}
	
	/// <summary>
	/// Removes only the dictionary entries; this call destroys none of the pooled GameObjects.
	/// </summary>
	public static void Clear() {
		Instance().prefabPool.Clear();
	}
	
	public void AddPrefab(GameObject piecePrefab) {
		//prefab's name as key
		if (!prefabPool.ContainsKey(piecePrefab.name)) {
			prefabPool.Add(piecePrefab.name, new PrefabInfor());
			//save transform according to the prefab
			Transform ts = piecePrefab.transform;
			for (int i = 0; i < ts.childCount; i++) {
				prefabPool[piecePrefab.name].poss.Add(ts.GetChild(i).localPosition);
				prefabPool[piecePrefab.name].quats.Add(ts.GetChild(i).localRotation);
			}
		}
		
		//create new prefab,save in the list
		if (prefabPool[piecePrefab.name].list.Count < prefabCapacity) {
			// Spawned at a distant point and deactivated until NewPrefab hands it out.
			GameObject unitprefab = (GameObject)Object.Instantiate(piecePrefab, new Vector3(10000, 10000, 10000), Quaternion.identity);
			unitprefab.SetActive(false);
			prefabPool[piecePrefab.name].list.Add(unitprefab);
		}
	}
	
	public GameObject NewPrefab(GameObject piecePrefab, Vector3 pos, Quaternion q) {
		//the "first one" in the prefab list
		prefabPool[piecePrefab.name].index = (prefabPool[piecePrefab.name].index + 1) % prefabPool[piecePrefab.name].list.Count;
		int index = prefabPool[piecePrefab.name].index;
		
		GameObject rt = prefabPool[piecePrefab.name].list[index];
		rt.SetActive(true);
		//auto reset the prefab
		Transform ts = rt.transform;
		for (int i = 0; i < ts.childCount; i++) {
			Transform childTsTrans = ts.GetChild(i);
			childTsTrans.gameObject.SetActive(true);
			// Child i gets the pose recorded for child i, so the instance's child order must match
			// the prefab's.
			childTsTrans.localPosition = prefabPool[piecePrefab.name].poss[i];
			childTsTrans.localRotation = prefabPool[piecePrefab.name].quats[i];
			childTsTrans.rigidbody.velocity = Vector3.zero;
		}
		ts.position = pos;
		ts.rotation = q;
		return rt;
	}
}
