/*
 * A block with health that breaks into a pooled piece prefab. Damage is applied only on the
 * server, and the owner of the network view tells the other peers by buffered RPC before breaking
 * locally. A break hides the block, mirrors it below the ground and breaks the active block
 * stacked directly on top, so a column falls from the bottom up.
 */
using UnityEngine;

public class StoneBlock : Block {
    public GameObject piecePrefab;
    public float maxHealth = 50;
    float health;
    public override void Plant() {
        base.Plant();
        health = maxHealth;
        if (CrossScene.Instance().state == CrossScene.State.Game)
            PiecePool.Instance().AddPrefab(piecePrefab);
    }
    public override void OnDamage(float d) {
        if (!Network.isServer)
            return;
        print("d=" + d);
        health -= d;
        // Breaks only once health falls below zero; health of exactly zero survives.
        if (health < 0)
            HostBreak();
    }
    public void HostBreak() {
        if (!plane.networkView.isMine)
            return;
        plane.networkView.GetComponents<NetworkView>()[0].RPC("BreakStoneBlock", RPCMode.OthersBuffered, (int)posX, (int)posY, (int)posZ);
        Break();

    }
    public virtual GameObject Break() {
        gameObject.active = false;
        Vector3 p = transform.position;
        Quaternion q = transform.rotation;
        // The y position is negated while the block is hidden, and Reset takes its absolute value
        // to put it back.
        transform.position = new Vector3(transform.position.x, -transform.position.y, transform.position.z);
        GameObject g = PiecePool.Instance().NewPrefab(piecePrefab, p, q);
        if (posY + 1 < plane.blockNumY && plane.buildings[(int)posX, posY + 1, (int)posZ])
            plane.buildings[(int)posX, posY + 1, (int)posZ].NotifyFloorBreak();
        return g;
    }
    public override void NotifyFloorBreak() {

        if (gameObject.active)
            Break();
    }
    public override void Reset() {
        if (gameObject.active)
            return;
        base.Reset();
        gameObject.active = true;

        health = maxHealth;
        transform.position = new Vector3(transform.position.x, Mathf.Abs(transform.position.y), transform.position.z);

    }
}
