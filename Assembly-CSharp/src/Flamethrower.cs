using UnityEngine;

public class Flamethrower : Thrust {

	// Use this for initialization
	protected override void Start () {
		base.Start();
		// The flame object is not removed when its lifetime ends, so its teamMember is reset here.
		emitter.GetComponent<Flame>().teamMember = member; //由于火焰的TTL不是自动删除，所以要重设teamMember
	}
	
	protected override void TakeEffect(){ }
}
