/*
 * A plantable block with health. Once damage takes its health below zero, it hides itself, spawns
 * a pooled piece, and passes the break to the block directly above it in plane.buildings, so a
 * column collapses upward. Reset reactivates a broken block.
 */
using UnityEngine;
using BECodeLib;
public class StoneBlock : Block
{


    public GameObject piecePrefab;
	public float maxHealth = 50;
    float health;
    public override void Plant()
    {
        base.Plant();
        health = maxHealth;

        if (CrossScene.Instance().state == CrossScene.State.Game)
        {
            PiecePool.Instance().AddPrefab(piecePrefab);
        }
        

    }

    /// <summary>
    /// Health of exactly 0 does not break the block; the method returns true only on the breaking
    /// hit.
    /// </summary>
    public bool OnDamage(float d)
    {
        this.health -= d;
        if (health < 0)
        {
            Break();
            return true;
        }
        return false;
    }
    public virtual GameObject Break() //碎裂
    {
        this.gameObject.active = false;

        Vector3 v = transform.position;
        Quaternion q = transform.rotation;
      
        // A broken block is parked at the mirrored y, and Reset takes the absolute value of y to
        // bring it back.
        transform.position = new Vector3(transform.position.x,-transform.position.y,transform.position.z);

        GameObject go = PiecePool.Instance().NewPrefab(this.piecePrefab,v,q);

        if (posY + 1 < plane.blockNumY && plane.buildings[posX, posY + 1, posZ] != null)
        {
			plane.buildings[posX, posY + 1, posZ].NotifyFloorBreak();
        }
       return go;
    }

    public override void NotifyFloorBreak()
    {
        if(this.gameObject.active)
            Break();
    }

    public override void Reset()
    {
        if (this.gameObject.active)
        {
            return;
        }
        base.Reset();
        gameObject.active = true;
        health = maxHealth;

        this.transform.position = new Vector3(transform.position.x,Mathf.Abs(transform.position.y), transform.position.z);

    }

}
