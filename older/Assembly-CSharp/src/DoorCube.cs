/*
 * Passes mouse enter, exit, over and down events from this child collider to the Block on its
 * parent.
 */
using UnityEngine;

public class DoorCube : MonoBehaviour {

    private Block block;

	void Start () {
        block = transform.parent.GetComponent<Block>();
	}
	
    void OnMouseEnter()
    {
        block.OnMouseEnter();
    }
    void OnMouseExit()
    {
        block.OnMouseExit();
    }
    void OnMouseOver()
    {
        block.OnMouseOver();
    }
    void OnMouseDown()
    {
        block.OnMouseDown();
    }

}
