/*
 * Keeps one shared pool of ready-made copies of piece prefabs, keyed by prefab name. AddPrefab
 * records each child's local position and rotation once per name, then adds one hidden copy per
 * call until the name holds five. NewPrefab hands the copies out in turn, puts the children back
 * in their recorded poses, clears their velocities and places the copy. NewPrefab needs at least
 * one AddPrefab call for that name first.
 */
using UnityEngine;
using System.Collections.Generic;
public class PiecePool {
  static PiecePool instance=null;
  Dictionary< string,PrefabInfor > prefabPool=new Dictionary<string, PrefabInfor>();
  int prefabCapacity=5;
  public static PiecePool Instance(){
    if(instance==null){
      instance=new PiecePool();
    }
    return instance;
  }
  public static void Clear(){
    Instance().prefabPool.Clear();
  }
  public void AddPrefab(GameObject piecePrefab){
  if(!prefabPool.ContainsKey(piecePrefab.name)){
    prefabPool.Add(piecePrefab.name, new PrefabInfor());
    Transform ts=piecePrefab.transform;
    for(int i=0;i<ts.childCount;i++){
      prefabPool[piecePrefab.name].poss.Add(ts.GetChild(i).localPosition);
      prefabPool[piecePrefab.name].quats.Add(ts.GetChild(i).localRotation);
    }
  }
  // Each call adds at most one copy, so five calls are needed to fill a name's ring.
  if(prefabPool[piecePrefab.name].list.Count<prefabCapacity){
  GameObject go=(GameObject)GameObject.Instantiate(piecePrefab, new Vector3(10000,10000,10000), Quaternion.identity);
    go.active=false;
    prefabPool[piecePrefab.name].list.Add(go);
  }
  }
  public GameObject NewPrefab(GameObject piecePrefab, Vector3 pos, Quaternion q){
    PrefabInfor pInfor=prefabPool[piecePrefab.name];
    // With three copies and index 0, calls return slots 1, 2, 0, 1 and so on, so the first call
    // gets slot 1. Copies still in the scene are reused, which means a sixth request takes back a
    // piece that is already placed.
    pInfor.index=(pInfor.index+1)%pInfor.list.Count;
    int index=pInfor.index;
    GameObject go=pInfor.list[index];
    go.active=true;
    Transform ts=go.transform;
    for(int i=0;i<ts.childCount;i++){
      Transform tsc=ts.GetChild(i);
      tsc.gameObject.active=true;
      // poss and quats are filled by child index from the prefab, so the copy is expected to have
      // the same children in the same order.
      tsc.localPosition=pInfor.poss[i];
      tsc.localRotation=pInfor.quats[i];
      tsc.rigidbody.velocity=Vector3.zero;
    }
    ts.position=pos;
    ts.rotation=q;
    return go;
  }
  class PrefabInfor{
    public int index=0;
    public List<GameObject> list=new List<GameObject>();
    public List<Vector3> poss=new List<Vector3>();
    public List<Quaternion> quats=new List<Quaternion>();
  }

}
