/*
 * Base for continuous weapons. Holding keyCode, or toggling with Fire, opens the particle emitter.
 * Each physics step while open costs energyCost and calls TakeEffect, which by default pushes the
 * robot opposite the part's forward direction. Running out of energy closes it. Open and Close
 * send their state to other peers only from the controlling peer.
 */
using UnityEngine;

//对body没有伤害的武器派生自此,作用力武器，喷火器,喷气枪，电击器，以后的全局武器
public class Thrust : Weapon
{
	protected GameObject emitter;//粒子发射系统
	private bool boolEnable; // 是否开启	
		
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		emitter=transform.Find("particle").gameObject;
		// Starting closed hides the emitter; this Close sends an RPC only online on the
		// controlling peer.
		Close();//默认关闭
	}
	public override void Update()
	{
		// On a peer that doesn't control this robot, state changes only through the Open and Close
		// RPCs.
		if(CrossScene.Instance().boolOnline&&!bodyMove.boolControl) return;
		if(bodyMove&&bodyMove.boolControl)
		{	
				//如果输入开启键
			if(Input.GetKeyDown(keyCode))
			{
				Open();
			}//如果关闭键
			else	if(Input.GetKeyUp(keyCode))
			{
				Close();
			}
		}
	}	
	
	//重写开火系统
	public override GameObject Fire()
	{
		if(boolEnable)//反转状态
			Close();
		else
			Open();
		
		return null;
	}
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if(CrossScene.Instance().boolOnline&&!bodyMove.boolControl) return;
		//如果开者，给father施加一个反作用力
		if(boolEnable)
		{
			// Energy is charged per physics step, not per second, so the drain rate depends on the
			// fixed timestep.
			if(member.energy<energyCost) //判断能量是否足够
				{
					Close();	
				}
			else
			{
				member.DamageEnergy(energyCost);
				TakeEffect();
			}
		}
	}
	
	protected virtual void TakeEffect(){

		//武器派生类派生时覆写
		bodyMove.Thrust(-strength*transform.TransformDirection(Vector3.forward));	
	}
	
	
	public void Open()
	{
		
		if(CrossScene.Instance().boolOnline)
			if(bodyMove.boolControl)
				net.RPC("RPCOpenThrust",RPCMode.Others,partIndex);
		// FixedUpdate reads boolEnable to decide whether to charge energy and apply the effect.
		boolEnable=true;
		emitter.SetActive(true);
	}
	
	public void Close()
	{
		
		if(CrossScene.Instance().boolOnline)
			if(bodyMove.boolControl)
				net.RPC("RPCCloseThrust",RPCMode.Others,partIndex);
		boolEnable=false;
		emitter.SetActive(false);
	}

}
