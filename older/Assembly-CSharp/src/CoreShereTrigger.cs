/*
 * Forwards every trigger entry on the range sphere to the CoreTower on the sibling "Base" object.
 */
using UnityEngine;

public class CoreShereTrigger : MonoBehaviour {

    private CoreTower tower;

    void Start()
    {
        tower = transform.parent.Find("Base").GetComponent<CoreTower>();
    }

    void OnTriggerEnter(Collider other)
    {
        // A trigger can fire before Start has run, so the tower is looked up on demand.
        if (!tower)
            Start();

        tower.OnSphereTrigger(other);
    }
}
