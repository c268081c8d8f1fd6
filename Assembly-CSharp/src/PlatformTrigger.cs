/*
 * Arms when the robot's foot leaves the trigger and shows the particle; the next time the foot
 * enters, it opens MainUI on the animation tab and disarms.
 */
using UnityEngine;

public class PlatformTrigger : MonoBehaviour
{
	bool boolReady;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnTriggerExit(Collider other){
		if (other.gameObject==GameObject.Find("/Body/Foot")){
			boolReady=true;
			transform.Find("particle").gameObject.active=true;
		}
	}
	
	void OnTriggerEnter(Collider other){
		// Entries before the foot has first left are ignored.
		if (!boolReady) return;
		
		if (other.gameObject==GameObject.Find("/Body/Foot")){
			MainUI mainUI=GameObject.Find("/Main Camera").GetComponent<MainUI>();
			mainUI.enabled=true;
			mainUI.toolbarInt=MainUI.State.Anim;
			
			boolReady=false;
			transform.Find("particle").gameObject.active=false;
		}
	}
}
