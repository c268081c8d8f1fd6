/*
 * Registers its piece prefab with the pool at start during a game. When a MeleeObj hits it with a
 * squared relative speed of 50 or more (about 7.07 units per second), it spawns the piece in its
 * place and hides itself.
 */
using UnityEngine;



public class Piece : MonoBehaviour {
    public GameObject piecePrefab;
    void Start() {
        if (CrossScene.Instance().state == CrossScene.State.Game)
            PiecePool.Instance().AddPrefab(piecePrefab);
    }
    void OnCollisionEnter(Collision collisionInfo) {

        MeleeObj o = collisionInfo.contacts[0].otherCollider.GetComponent<MeleeObj>();
        if (!o || CrossScene.Instance().state != CrossScene.State.Game)
            return;
        if (collisionInfo.relativeVelocity.sqrMagnitude < 50)
            return;
        PiecePool.Instance().NewPrefab(piecePrefab, transform.position, transform.rotation);
        gameObject.active = false;

    }
}
