/*
 * Aims and fires a turret. About once a second ChangeMind picks the nearest enemy collider on the
 * Player layer within range, sets the barrel pitch for that distance and fires if the cooldown has
 * passed. FixedUpdate turns the base toward the chosen enemy on every step.
 */
using UnityEngine;

public class WeaponBuildingAI : MonoBehaviour {
	public float sensorRadius=20f;	//传感器半径
	public float sensorMinDis=2f;	//传感器探测范围内移动物体的最小距离
	
	private BuildingMember teamMember;

	public float bulletSpeedRate=0.85f;	//由于预瞄的不完全，稍稍将弹速调慢
	public float fireElapse=3;	//两次开火之间的最小间隔

	public Transform focusEnemy;
	private float changeMindTimer;
	
	private Weapon weapon;
	private WeaponBuilding building;

	private SphereJoint jointBase;
	private SphereJoint jointWeapon;	//建筑炮口下拉的joint

	private float bulletSpeed;	//当前建筑炮弹的发射速度
	private float lastFireTime;
	
	// Use this for initialization
	void Awake () {
		building = transform.Find("Base").GetComponent<WeaponBuilding>();
		weapon=building.GetComponent<WeaponBuilding>().weapon.GetComponent<Weapon>();
		
		bulletSpeed = weapon.bulletSpeed*bulletSpeedRate;

		jointBase = building.GetComponent<SphereJoint>();
		jointWeapon = weapon.GetComponent<SphereJoint>();
		
		teamMember=GetComponent<BuildingMember>();
		
		//调整感应器的大小为sensorRadius
		Transform sensor = transform.Find("Sphere").transform;
		Vector3 sensorSize = new Vector3(sensorRadius,sensorRadius/20,sensorRadius);
		sensor.localScale = sensorSize * 2 / 3;//方法未知。不过经过我的计算，所得到的sphere是实际直径的3/2，那么缩放因子应当为2/3
		
		// A random start spreads the first search over the first second.
		changeMindTimer=Random.Range(0f,1);
	}
	
	void OnDrawGizmosSelected(){
		if (!enabled) return;
		
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position,sensorRadius);
	}

	//在sensorRadius找到最近， 并且距离大于sensorMinDis的enemy
	void ChangeMind(){
 		LayerMask mask = 1<<LayerMask.NameToLayer("Player");
		Collider[] srcEnemies = Physics.OverlapSphere(transform.position, sensorRadius, mask);
		float minDis=float.MaxValue;
		
		focusEnemy=null;
		
		foreach (Collider e in srcEnemies){
			if (building.collider == e) continue;
			
			Transform bodyTrans = e.transform.parent;
			// Each hit collider's parent must carry a TeamMember.
			if (teamMember.team != bodyTrans.GetComponent<TeamMember>().team){
				Vector3 dV=building.transform.position-e.transform.position; float dis=dV.magnitude;
				if (dis<sensorMinDis) continue;
				
				if (dis<minDis){
					focusEnemy=e.transform;
					minDis=dis;
				}
			}
		}
		
		if (focusEnemy){
			// From range R = v² sin2θ / g: R 20, g 9.81 and speed 20 give sin2θ 0.49 and a pitch
			// near 14.7 degrees; beyond the shell's reach the pitch is clamped to 45.
			float sin2Theta=minDis*-Physics.gravity.y/bulletSpeed/bulletSpeed;
			float degX=Mathf.Asin(Mathf.Min(sin2Theta,1))*Mathf.Rad2Deg/2;
			jointWeapon.angle=new Vector3(degX,0,0);
			
			// Firing is only checked here, so shots come at most once per search, and the first
			// shot needs fireElapse seconds from the start.
			if (lastFireTime>fireElapse){
				lastFireTime=0;
				weapon.Fire();
			}
		}
	}
	
	void FixedUpdate () {
		changeMindTimer+=Time.fixedDeltaTime;
		if (changeMindTimer>1){
			changeMindTimer=0;
			ChangeMind();
		}
		
		lastFireTime+=Time.fixedDeltaTime;
		
		if (!focusEnemy) return;
		
		Vector3 direct=focusEnemy.position-weapon.transform.position;
		// Vector3.Angle is unsigned, 0 to 180, so the sign of x picks the side: an enemy along +x
		// gives 90, one along -x gives 270.
		float deg=Vector3.Angle(Vector3.forward,direct);
		
		if (direct.x<0){
			jointBase.angle=new Vector3(0,0,180+deg);
		}else{
			jointBase.angle=new Vector3(0,0,180-deg);
		}
	}
}
