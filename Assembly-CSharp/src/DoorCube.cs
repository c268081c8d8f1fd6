/*
 * Relays mouse enter, exit, over and down events from this child collider to the parent Block, so
 * the child responds like the block itself.
 */
using UnityEngine;

public class DoorCube : MonoBehaviour {

	private Block block;

	private void Start(){
		block = transform.parent.GetComponent<Block>();
	}

	private void OnMouseEnter(){
		block.OnMouseEnter();
	}

	private void OnMouseExit(){
		block.OnMouseExit() ;
	}

	private void OnMouseOver(){
		block.OnMouseOver();
	}

	private void OnMouseDown(){
		block.OnMouseDown();
	}
}
