/*
 * Opens the main UI on its Anim tab when the body's foot enters this trigger after having left it.
 * boolReady is set on exit and cleared after each opening, so each exit allows one opening.
 */
using UnityEngine;

public class PlatformTrigger : MonoBehaviour {
    bool boolReady;
	// Use this for initialization
	void Start () {

    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject == GameObject.Find("/Body/Foot"))
            boolReady = true;
    }
    void OnTriggerEnter(Collider other) {
        if (!boolReady)
            return;
        if (other.gameObject == GameObject.Find("/Body/Foot")) {
            MainUI mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
            mainUI.enabled = true;
            mainUI.toolbarInt = MainUI.State.Anim;

            boolReady = false;
        }
    }
}
