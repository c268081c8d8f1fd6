/*
 * In the game state it registers its prefab with PiecePool at start; when a MeleeObj hits it hard
 * enough, it spawns a pooled piece at its own pose and deactivates itself.
 */
using UnityEngine;
using BECodeLib;
public class Piece : MonoBehaviour {


    public GameObject piecePrefab;
	// Use this for initialization
	void Start () {

        if (CrossScene.Instance().state == CrossScene.State.Game)
        {
            PiecePool.Instance().AddPrefab(piecePrefab);
        }
	}
    void OnCollisionEnter( Collision collisionInfo)
    {
        MeleeObj o = collisionInfo.contacts[0].otherCollider.GetComponent<MeleeObj>();
        if (!o || CrossScene.Instance().state != CrossScene.State.Game)
        {
            return;
        }


        // The relative speed must reach about 7.07, the square root of 50.
        if (collisionInfo.relativeVelocity.sqrMagnitude < 50)
        {
            return;
        }
        PiecePool.Instance().NewPrefab(piecePrefab,this.transform.position,transform.rotation);
        this.gameObject.active = false;
    }
}
