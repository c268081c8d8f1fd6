/*
 * The base class for damageable team units. It tracks team, health, damage rate and an optional
 * super mode, and syncs health and death through Unity's NetworkView. Only the owning peer changes
 * health, and death and score changes go out as RPCs. Parts registered with AddGameObj are
 * addressed by list index in the NetFire and CutDown RPCs.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamMember : MonoBehaviour {
	public int playerIndex;
	public Team team;
	public bool boolDie=false;
	bool m_boolSuper=false;
	public bool boolSuper{
		get{return m_boolSuper;}
		set{
			if(hasSuperMode)
				m_boolSuper=value;
		}
	}
	public TeamMember focusEnemy;
	public bool boolCanDamage=true;
	public float superDamageRate=1;
	public bool hasSuperMode=true;
	public bool boolCanCut=true;
	List<GameObj> gameObjs=new List<GameObj>();
	protected float m_damageRate=1;
	public float damageRate{
		get{
			if(!m_boolSuper)
				return m_damageRate;
			return m_damageRate*superDamageRate;
		}
		set{
			m_damageRate=value;
		}
	}
	public float maxHealth=100;
	protected float m_health=1;
	NetworkView net;
	public GameObject explosion;
	public virtual void Start(){
		m_health=maxHealth;
		// net is null outside a network session or when the view is disabled, so the health setter
		// then skips its ownership check.
		if(!GetComponent<NetworkView>().enabled)
			net=null;
		else
			net=GetComponent<NetworkView>();
		if(!(Network.isServer || Network.isClient))
			net=null;
	}
	public virtual void AddKillScore(TeamMember other){
		focusEnemy=null;
		ScoreUI ui=GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
		if(ui){
			ScoreUI.PlayerInfor info=ui.GetPlayer(playerIndex);
			ui.networkView.RPC ("NetChangeScore", RPCMode.All, playerIndex, info.death, ++info.kills, ++info.score);
		}
	}
	public bool DamageHP(float d){
		if(!boolCanDamage || m_boolSuper || health<=0)
			return false;
		health=m_health-d;
		// Returns true only for the hit that takes health to zero. Units that are already dead,
		// invulnerable or in super mode take no damage.
		return m_health<=0;
	}
	
	public float health{
		get{return m_health;}
		set{
			if(net && !net.isMine)
				return;
			m_health=Mathf.Max(0, Mathf.Min(value, maxHealth));
			if(m_health<=0)
				OnDie(false);
		}
	}
	public void AddGameObj(GameObj obj){
		obj.partIndex=gameObjs.Count;
		gameObjs.Add(obj);
	}
	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info){
		if(stream.isWriting){
			// Serialize reads or writes through the same ref, so the owner sends health and the
			// other peers receive it.
			stream.Serialize(ref m_health);
		}else{
			stream.Serialize(ref m_health);
		}
	}

	public void Suicide(){
		foreach(GameObj obj in gameObjs){
			BodyObj bodyObj=obj as BodyObj;
			if(bodyObj){
				bodyObj.OnCut(m_health*10000);
			}
		}
		OnDie(true);
	}
	
	public virtual void OnDie(bool boolexplode){
		if(boolDie)
			return;
		if(boolexplode){
			Transform trans=transform.Find("Shoulder");
			Instantiate(explosion, trans.position, trans.rotation);
		}
		// Only the owner broadcasts NetDie and counts the death. The other peers run OnDie with
		// isMine false, so they do not send it again.
		if(GetComponent<NetworkView>().isMine){
			GetComponent<NetworkView>().RPC("NetDie", RPCMode.Others, boolexplode);
			ScoreUI ui=GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
			ScoreUI.PlayerInfor info=ui.GetPlayer(playerIndex);
			ui.networkView.RPC ("NetChangeScore", RPCMode.All, playerIndex, ++info.death, info.kills, info.score);
		}
	}

	[RPC]
	private void NetFire(int partIndex, Vector3 pos, Quaternion rot){
		if(partIndex>=gameObjs.Count)
			return;
		Weapon weapon=gameObjs[partIndex] as Weapon;
		if(!weapon)
			return;
		weapon.Fire(pos, rot);
	}
	[RPC]
	private void CutDown(int partIndex){
		if(partIndex>=gameObjs.Count)
			return;
		BodyObj obj=gameObjs[partIndex] as BodyObj;
		if(!obj)
			return;
		obj.CutDown();
	}
	[RPC]
	private void NetDie(bool boolexplode){
		OnDie(boolexplode);
	}
}
