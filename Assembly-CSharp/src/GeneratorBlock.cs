/*
 * A block that spawns prefab four units above itself when planted. During a game it hides its own
 * renderer and, once the spawned object is gone, respawns it after generateTime seconds. The
 * pickup child is linked back to this block.
 */
using UnityEngine;
using BECodeLib;

public class GeneratorBlock : Block {

	private float timer;

	public GameObject prefab;


	//用户控制此对象，类似BirthTower
	public GameObject obj;
	public float generateTime=10f;	//秒

	public override void Plant ()
	{
		base.Plant ();
		if (CrossScene.Instance().state== CrossScene.State.Game){
			renderer.enabled = false;
		}

		Generate();
	}



	void Generate(){
		obj = (GameObject)Instantiate(prefab,transform.position+new Vector3(0,4,0),transform.rotation);

		obj.transform.Find("pickup").GetComponent<Pickup>().block = this;

		timer = 0;
	}


	protected override  void FixedUpdate ()
	{
		if (CrossScene.Instance().state != CrossScene.State.Game)return;
		// The timer only advances while no spawned object exists; Generate resets it to zero.
		if (obj )return ;
		if (timer > generateTime){
			Generate();
		}
		timer += Time.fixedDeltaTime;
	}
	void OnDisable(){
		if (obj)Destroy(obj);
	}

}
