/*
 * A clicked board asks its parent RobotViewPlatform to turn toward or away from it.
 */
using UnityEngine;

public class Board : MonoBehaviour {
	public int index;
	
	private RobotViewPlatform platform;

	// Use this for initialization
	void Start () {
		platform=transform.parent.GetComponent<RobotViewPlatform>();
	}
	
	public void MouseDown(){
		int toindex,delindex;
		bool clockwise;
		// With state 0, board 1 turns to face 2 backward and clears face 1; any other board turns
		// to face 1 forward and clears face 2.
		if ((platform.state+1)%3==index){
			toindex=(platform.state+2)%3;
			delindex=(platform.state+1)%3;
			clockwise=false;
		}else{
			toindex=(platform.state+1)%3;
			delindex=(platform.state+2)%3;
			clockwise=true;
		}
		platform.Rotate(clockwise,toindex,delindex);
	}
}
