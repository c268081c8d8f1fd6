/*
 * A retractable blade. Fire toggles whether the blade is out, and Change plays the draw or sheathe
 * animation and sound and sets whether the collider is solid. Power drains while out and refills
 * while in. Reaching 50 disables the blade (trigger collider, dark colour) until power climbs
 * above 60. Online, only the controlling peer runs this loop and sends state to the others by RPC.
 */
using UnityEngine;
//剑鞘
//可收起，防止误伤己方队员
public class Scabbard : Weapon {
	public Collider dragger;
	private bool boolOut=false;
	//音效
	public AudioClip drawClip;
	public AudioClip backClip;
	/// <summary>
	/// Kept within 0 to 100 by the clamps in FixedUpdate.
	/// </summary>
	private float power=100;//充电多少
	public float fillRate=5; // 充电多少/秒
	public float coldRate=20;// 消耗多少/秒
	private bool boolActive=true; //是否启用
	
	public Scabbard()
	{
		
	}
	
	void Awake(){
		dragger = transform.Find("cut").GetComponent<BoxCollider>();
		// Starts with the active orange colour.
		dragger.renderer.material.color = new Color(255.0f/255.0f,105.0f/255.0f,0f/255.0f,1f);
	}
	
	protected override void FixedUpdate()
	{
		
		base.FixedUpdate();

		if(CrossScene.Instance().state == CrossScene.State.ManEditor){
			// In the editor the blade collider may be missing or replaced, so it is re-fetched.
			if(!transform.Find("cut").GetComponent<BoxCollider>())  return;
			if(!dragger) dragger = transform.Find("cut").GetComponent<BoxCollider>();
		}
		if(CrossScene.Instance().boolOnline&&!bodyMove.boolControl)
			return;
		
		if(boolOut)
		{
			power-=coldRate*Time.fixedDeltaTime;
			power=Mathf.Max(0,power);
			// From full power the blade lasts (100-50)/20=2.5 seconds out, then needs about
			// (60-50)/5=2 seconds in before it is active again.
			if(boolActive&&power<=50)
				SetActive(false);
		}
		else
		{
			power+=fillRate*Time.fixedDeltaTime;
			power=Mathf.Min(100,power);
			if(!boolActive&&power>60)
				SetActive(true);
		}
	}
	
	//设置状态
	public void SetActive(bool b)
	{
		// SetActive goes to Others, while Fire's RPC goes to All, so the sender applies Change
		// through its own RPC.
		if(CrossScene.Instance().boolOnline)
			if(bodyMove.boolControl)
				net.RPC("RPCScabbardSetActive",RPCMode.Others,partIndex,b);

		if(b)
		{
			dragger.renderer.material.color = new Color(255.0f/255.0f,105.0f/255.0f,0f/255.0f,1f);
		}
		else
		{
			// A disabled blade always becomes a trigger and passes through things; re-enabling
			// does not make it solid until the next draw through Change.
			dragger.isTrigger=true;
			dragger.renderer.material.color = new Color(55.0f/255.0f,23.0f/255.0f,0f,0f);
		}
		boolActive=b;
	}
	
	public override GameObject Fire()
	{
		// The new state is flipped first, so both the RPC and Change receive the updated value.
		boolOut = !boolOut;
		
		if(CrossScene.Instance().boolOnline)
		{
			if(bodyMove.boolControl)
				net.RPC("RPCScabbardChange",RPCMode.All,partIndex,boolOut);
		}
		else
		{
			Change(boolOut);	
		}
		

		return null;
	}
	
	public void Change(bool boolOut){
		this.boolOut = boolOut;
		if(!boolOut)
		{
			dragger.isTrigger=true;
			dragger.animation.Play("dragger back");
			// The one-shot sound is skipped while another sound is still playing.
			if(!audio.isPlaying)
			audio.PlayOneShot(backClip);
		}
		else
		{
			// A drawn blade becomes solid only while it is active.
			if(boolActive)
				dragger.isTrigger=false;			
			
			dragger.animation.Play("dragger");	
			if(!audio.isPlaying)
			audio.PlayOneShot(drawClip);
		}
	}
}
