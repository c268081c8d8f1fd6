/*
 * Drives a player or AI robot through a CharacterController in either walk or vehicle mode.
 * FixedUpdate turns input into moveDirection, adds gravity, moves the controller and then damps
 * horizontal speed. External impulses arrive through Push. Rushes arrive through Rush, which also
 * starts a slow-down period. LateUpdate orbits the camera around the controlled robot.
 */
using UnityEngine;

public class RobotMove : BodyMove {
	public float speed=0.4f;
	public float rushSpeed=40;
	public float maxSpeed2=100f;
	public float jumpSpeed = 12.0f;
	public float gravity = 20.0f;
	public float damping=0.1f;
	bool grounded;
	Vector3 moveDirection=Vector3.zero;
	Vector3 jumpDir=Vector3.up;
	CharacterController controller;
	
	public bool boolVehicleMode;
	float vehicleRPM;
	public float maxVehicleSpeed2=2500;
	public float vehicleDamping=0.05f;
	public float vehicleTorque=0.02f;
	public float rotY;
	float timer;
	public float vehicleMaxSpeed=2;
	public float slowSpeed=0.1f;
	KeyCode lastPressKey;
	float lastPressTime;
	
	protected override void Start ()
	{
		base.Start ();
		controller=GetComponent<CharacterController>();
		timer=Time.time;
	}
	void LateUpdate(){
		float dt=Mathf.Min (Time.time-timer, 0.03333333f);
		if(boolControl){
			if(!boolVehicleMode){
				rotY+=dt*Input.GetAxis("Mouse X")*turnSpeed;
			}
			pitch+=dt*Input.GetAxis("Mouse Y")*turnSpeed;
			pitch=Mathf.Min(pitch, 45);
			pitch=Mathf.Max(pitch, -45);
			
			// The camera sits cameraDis behind the robot on local -X, tilted by pitch around local
			// Z, and looks at a point 3 units above the robot.
			Vector3 camPos=Quaternion.AngleAxis(pitch, Vector3.forward) * Vector3.left*cameraDis;
			Vector3 camFocus=(transform.position+new Vector3(0,3,0));
			cam.transform.position=camFocus+transform.TransformDirection(camPos);
			cam.transform.LookAt(camFocus);
			cameraDis+=-Input.GetAxis("Mouse ScrollWheel")*0.1f;
			cameraDis=Mathf.Min(cameraDis, cameraDisMax);
			cameraDis=Mathf.Max(cameraDis, cameraDisMin);
		}
	}
	protected override void FixedUpdate(){
		if(boolControl){
			if(!boolVehicleMode){
				Walk(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
			}else{
				float speed=moveDirection.magnitude;
				if(grounded){
					if(Input.GetAxis("Vertical")>0)
						vehicleRPM+=vehicleTorque;
					else if(Input.GetAxis("Vertical")<0)
						vehicleRPM-=vehicleTorque*0.2f;
				}
				// RPM is clamped to between -0.2 and 1 times vehicleMaxSpeed. Reversing
				// accelerates at a fifth of the torque, and RPM decays by 1% each step.
				vehicleRPM=Mathf.Min(vehicleRPM, vehicleMaxSpeed);
				vehicleRPM=Mathf.Max(vehicleRPM, -0.2f*vehicleMaxSpeed);
				// Steering slows as speed grows: the turn factor 20/(speed+2) is 10 at rest and 1
				// at speed 18.
				transform.RotateAround(Vector3.up, Time.fixedDeltaTime*Input.GetAxis("Horizontal")*20/(speed+2));
				rotY=transform.rotation.eulerAngles.y;
				Vector3 force=transform.TransformDirection(new Vector3(0,0,vehicleRPM));
				vehicleRPM*=0.99f;
				
				moveDirection+=force;
				
			}
			if (grounded) {
				if(Input.GetButton("Jump") ){
					// Jumping is blocked while slowTimer runs after a rush.
					if(slowTimer<=0)
						moveDirection+=jumpDir * jumpSpeed;  
				}
			}
		}
		Vector3 rot=transform.rotation.eulerAngles;
		rot.y=rotY;
		transform.rotation=Quaternion.Euler(rot);
		
		moveDirection.y -= gravity * Time.fixedDeltaTime;
			
		CollisionFlags flags = controller.Move(moveDirection * Time.fixedDeltaTime);
		// Landing zeroes vertical speed so gravity does not build up while grounded.
		if ((flags & CollisionFlags.CollidedBelow) != 0) {
			grounded=true;
			moveDirection.y=0;
		}else{
			grounded=false;
		}
		if((flags & CollisionFlags.CollidedSides)==CollisionFlags.CollidedSides && boolVehicleMode){
			float v=0;
			moveDirection.z=v;
			moveDirection.x=v;
			vehicleRPM=0;
		}
		//damping for walk mode
		if(grounded && !boolVehicleMode){
			// Walk damping keeps 90% of horizontal speed per grounded step, so the robot coasts in
			// the air. Vehicle damping applies on every step.
			moveDirection.x*=(1-damping);
			moveDirection.z*=(1-damping);
		}
		//damping for vehicle mode
		if(boolVehicleMode){
			moveDirection.x*=(1-vehicleDamping);
			moveDirection.z*=(1-vehicleDamping);
		}
		base.FixedUpdate();
	}
	private void TestRush(KeyCode key, float x, float y){
		if(Input.GetKeyDown(key)){
			// A second press of the same key within 0.5 s triggers a rush. Clearing lastPressKey
			// stops a third press from chaining another.
			if(lastPressKey==key && Time.time-lastPressTime<0.5f){
				Rush(x, y);
				lastPressKey=KeyCode.None;
			}else{
				lastPressKey=key;
				lastPressTime=Time.time;
			}
		}
	}
	public void Walk(float z, float x){
		if(grounded){
			// Forward input maps to local +X, because Walk receives Horizontal as z and Vertical
			// as x. Acceleration stops once squared speed reaches maxSpeed2, which is 10 units/s
			// by default.
			Vector3 moveDir=transform.TransformDirection(new Vector3(x, 0, -z));
			if(moveDirection.sqrMagnitude<maxSpeed2){
				if(slowTimer>0){
					moveDirection+=moveDir*slowSpeed;
				}else{
					moveDirection+=moveDir*speed;
				}
			}
		}
	}
	private void Rush(float x, float z){
		if(slowTimer>0)
			return;
		Vector3 moveDir=transform.TransformDirection(new Vector3(x, 0, z));
		moveDirection+=moveDir*rushSpeed;
		slowTimer=1.5f;
		if(x!=0){
			cam.GetComponent<MotionBlur>().enabled=true;
			blurTimer=0.5f;
		}
	}
	public override void Push(Vector3 v){
		float f=v.magnitude;
		if(f>10 && boolControl){
			cam.GetComponent<MotionBlur>().enabled=true;
			blurTimer=0.5f;
			if(f>2111){
				v.Normalize();
				v*=211;
			}
		}
		moveDirection+=v;
	}
}
