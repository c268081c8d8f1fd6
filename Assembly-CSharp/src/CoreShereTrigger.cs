/*
 * Forwards trigger entries on the sphere to the CoreTower on the sibling Base, looking it up again
 * if it has not been found yet.
 */
using UnityEngine;

public class CoreShereTrigger : MonoBehaviour {

	private CoreTower tower;
	private void Start(){
		tower = transform.parent.Find ("Base").GetComponent<CoreTower>() ;
	} 
	
	private void OnTriggerEnter(Collider other){
		if (! tower){
			Start();
		}
		tower.OnSphereTrigger(other);
	}

}
