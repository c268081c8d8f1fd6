/*
 * Turns a click on one of three boards under a RobotViewPlatform into a platform Rotate call,
 * picking direction and target from the platform's state (0 to 2).
 */
using UnityEngine;

public class Board : MonoBehaviour {
    public int index;
    RobotViewPlatform platform;
	// Use this for initialization
	void Start () {
        platform = transform.parent.GetComponent<RobotViewPlatform>();
	}
	
    public void MouseDown()
    {
        int ins, del;
        bool clockwise;
        // With state 0, a click on board 1 gives ins 2, del 1 and counterclockwise. Any other
        // board gives ins 1, del 2 and clockwise.
        if ((platform.state + 1) % 3 == index)
        {
            ins = (platform.state + 2) % 3;
            del = (platform.state + 1) % 3;
            clockwise = false;
        }
        else
        {
            ins = (platform.state + 1) % 3;
            del = (platform.state + 2) % 3;
            clockwise = true;
        }

        platform.Rotate(clockwise,ins,del);
    }
	

}
