/*
 * Drives a wheeled robot as an arcade car. Input sets motor, brake and steer, and HandlePhysics
 * turns them into braking, engine and cornering forces on the rigidbody. UpdateWheels spins and
 * seats the wheel meshes over WheelColliders created at Start. Those colliders get zero-stiffness
 * friction, so all grip and turning comes from the forces computed here. Each FixedUpdate reads
 * input, runs physics on the ground or only the engine in the air, updates wheels and audio, then
 * runs BodyMove's timers. LateUpdate orbits the camera, aims the shoulder joint and handles jumps
 * paid for with energy.
 */
using UnityEngine;


public class CarMove : BodyMove {
	
	public Transform wheelFR;
	public Transform wheelFL;
	public Transform wheelBR;
	public Transform wheelBL;

	public Transform groundDustEffect;
	private class WheelData  {
		public float rotation;
		public WheelCollider coll;
		public Transform graphic;
		public float lastSkidMark = -1.0f;
		public float maxSteerAngle;
		public bool powered;
		public bool handbraked;
		public Quaternion originalRotation;
	};
	
	private float engineRPM = 0;
	private float steerVelo = 0;
	private float brake = 0;
	private float handbrake	= 0;
	private float steer = 0;
	private float motor	= 0;
	private bool onGround = false;
	
	private float cornerSlip = 0;
	private float driveSlip	= 0;
	
	private float wheelRPM = 0;
	
	public float maxCornerAccel = 10;
	public float maxBrakeAccel = 10;
	
	private WheelData[] wheels;
	public float cogY = -0.5f;

	private int gear = 1;
	public float minRPM = 700;
	public float maxRPM = 6000;
	public float maxTorque = 8;
	public float shiftDownRPM = 2500;
	public float shiftUpRPM = 5500;
	/// <summary>
	/// gear indexes this array: 0 is reverse with its negative ratio, and 1 to 4 are forward gears.
	/// </summary>
	public float[] gearRatios = new float[] { -.5f, 2.66f, 1.78f, 1.3f, 1 };
	public float finalDriveRatio = 3.4f;
	
	public float handlingTendency = 0.7f;
	
	private float wheelY;
	private float rev;
	private float twist;
	
	public float suspensionDistance = 0.1f;
	public float springs = 1000;
	public float dampers = 200;
	public float wheelRadius = 0.3f;
	public float steerSpeed = 1;

	public GameObject footObj;

	public float jumpEnergyCost = 20;
	void OnEnable () {
		rigidbody.isKinematic = false;
	}

	void OnDisable () {
		rigidbody.isKinematic = true;
	}

	protected override void Start () {
		base.Start ();
		// Wheels 0 and 1 are the front pair and steer up to 30 degrees. Wheels 2 and 3 are the
		// rear pair, driven and handbraked.
		wheels = new WheelData[4] { new WheelData(), new WheelData(), new WheelData(), new WheelData() };
		wheels[0].graphic = wheelFL;
		wheels[1].graphic = wheelFR;
		wheels[2].graphic = wheelBL;
		wheels[3].graphic = wheelBR;
		wheels[0].maxSteerAngle = 30;
		wheels[1].maxSteerAngle = 30;
		wheels[2].powered = true;
		wheels[3].powered = true;
		wheels[2].handbraked = true;
		wheels[3].handbraked = true;
		foreach (WheelData w in wheels) {
			if (w.graphic == null)
				Debug.Log ("You need to assign all four wheels for the car script!");
			if (!w.graphic.transform.IsChildOf (transform))
				Debug.Log ("Wheels need to be children of the Object with the car script");
			w.originalRotation = w.graphic.localRotation;
			GameObject wheelObj = new GameObject("WheelCollider");
			wheelObj.transform.parent = transform;
			wheelObj.transform.position = w.graphic.position;
			w.coll = wheelObj.AddComponent<WheelCollider>();
			w.coll.suspensionDistance = suspensionDistance;
			JointSpring spring = new JointSpring();
			spring.spring = springs;
			spring.damper = dampers;
			w.coll.suspensionSpring = spring;
			WheelFrictionCurve sf = new WheelFrictionCurve();
			// Zero stiffness removes the colliders' own tyre friction; HandlePhysics supplies that
			// force instead.
			sf.stiffness = 0;
			w.coll.forwardFriction = sf;
			w.coll.sidewaysFriction = sf;
			w.coll.radius = wheelRadius;
		}
		wheelY = wheels[0].graphic.localPosition.y;
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, cogY, rigidbody.centerOfMass.z);
		gear = 1;
	}

	void UpdateWheels () {
		// Handbrake slip grows with speed and is capped at 1; at speed 5 with full handbrake it is
		// 0.5.
		float handbrakeSlip = this.handbrake * rigidbody.velocity.magnitude * 0.1f;
		if (handbrakeSlip > 1.0f)
			handbrakeSlip = 1.0f;
		float slip = 0;
		
		onGround = false;
		foreach (WheelData w in wheels) {
			// Spin advances wheelRPM/60 turns per second times 360 degrees, signed by -rev.
			// Mathf.Repeat keeps the angle within 0 to 360.
			w.rotation += wheelRPM / 60 * -rev * 360 * Time.fixedDeltaTime;
			w.rotation = Mathf.Repeat(w.rotation, 360);
			w.graphic.localRotation = Quaternion.Euler(w.rotation, w.maxSteerAngle * steer, 0) * w.originalRotation;
			if (w.coll.isGrounded) {
				onGround = true;
			}
			float localSlip = cornerSlip + (w.powered ? driveSlip : 0) + (w.handbraked ? handbrakeSlip : 0);
			slip += localSlip;
			
			WheelHit wheelHit;
			if (w.coll.GetGroundHit(out wheelHit)) {
				w.graphic.localPosition -= new Vector3(0, Vector3.Dot(w.graphic.position - wheelHit.point, transform.up) - w.coll.radius, 0);
				
				if (localSlip > .5f && wheelHit.collider.tag=="Dusty" && groundDustEffect) {
					groundDustEffect.position = wheelHit.point;
					groundDustEffect.particleEmitter.worldVelocity = rigidbody.velocity*0.5f;
					groundDustEffect.particleEmitter.minEmission = (localSlip-.5f)*3;
					groundDustEffect.particleEmitter.maxEmission = (localSlip-.5f)*3;
					groundDustEffect.particleEmitter.Emit();
				}
			} else {
				w.lastSkidMark = -1;
			}
		}
		slip /= wheels.Length;
	}

	void AutomaticTransmission () {
		if (gear > 0) {
			// Shifting happens only in forward gears. It goes up above shiftUpRPM as far as the
			// last ratio, and down below shiftDownRPM no lower than gear 1.
			if (engineRPM > shiftUpRPM && gear < gearRatios.Length-1) {
				gear++;
			}
			
			if (engineRPM < shiftDownRPM && gear > 1) {
				gear--;
			}
		}
	}

	float CalcEngine () {
		if (brake+handbrake>.1f) {
			motor = 0;
		}
		if (!onGround) {
			// In the air the engine revs freely, rising when motor exceeds 0.3 and falling
			// otherwise, and produces no drive force.
			engineRPM += (motor-.3f)*25000 * Time.deltaTime;
			engineRPM = Mathf.Clamp(engineRPM, minRPM, maxRPM);
			return 0;
		}

		AutomaticTransmission();
		// On the ground engine speed follows the wheels; wheelRPM 400 in gear 1 gives 400 × 2.66 ×
		// 3.4 ≈ 3618. In reverse the result is negative and is raised to minRPM.
		engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;
		if (engineRPM < minRPM)
			engineRPM = minRPM;

		if (engineRPM < maxRPM) {
		
			// i maps RPM onto -1 to 1, so torquePoint peaks at 1 at maxRPM/2 and falls to 0.5 at 0
			// and at maxRPM. In reverse, the negative ratio makes torqueMul push backwards.
			float i = 2*(engineRPM/maxRPM)-1;
			float torquePoint = .5f * (-i*i+2);
			float torqueMul = gearRatios[gear] * finalDriveRatio / wheelRadius;
			
			return motor * maxTorque * torquePoint * torqueMul;
		} else {
			return 0;
		}
	}

	void HandlePhysics () {
		Vector3 vel = rigidbody.velocity;
		wheelRPM = vel.magnitude * 60 * 0.5f;
		// Yaw rate is zeroed every step; turning comes only from the Rotate call at the end.
		rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x, 0, rigidbody.angularVelocity.z);

		Vector3 beforeForward = transform.TransformDirection(Vector3.forward);
		Vector3 beforeForwardProj = Vector3.Normalize(new Vector3(beforeForward.x, 0, beforeForward.z));
		Vector3 groundVelocity = new Vector3(vel.x, 0, vel.z);

		rev = Mathf.Sign(Vector3.Dot(groundVelocity, beforeForwardProj));
		// Braking while rolling backwards, or while nearly stopped (squared ground speed under
		// 0.5), selects reverse.
		if (!(rev >= 0) || groundVelocity.sqrMagnitude < .5f) {
			if (brake > 0.1f) {
				gear = 0;
			}
		}

		// In reverse, brake and motor swap roles. Pressing forward while moving forward or nearly
		// stopped then returns to gear 1.
		if (gear == 0) {
			float tmp = brake;
			brake = motor;
			motor = tmp;
			if (!(rev <= 0) || groundVelocity.sqrMagnitude < .5f) {
				if (brake > 0.1f) {
					gear = 1;
				}
			}
		}
		Vector3 gforce = beforeForwardProj * CalcEngine();
		float totalBrake = brake + handbrake * .5f;
		if (totalBrake > 1) totalBrake = 1;
		// Handbrake counts half and the total is capped at 1, so deceleration never exceeds
		// maxBrakeAccel.
		Vector3 bforce = -groundVelocity.normalized * totalBrake * rigidbody.mass * maxBrakeAccel;

		beforeForwardProj *= groundVelocity.magnitude;


		beforeForwardProj = Quaternion.AngleAxis(steer*30, Vector3.up) * beforeForwardProj;
		beforeForwardProj *= rev;
		
		// The corner force pulls ground velocity toward the steered facing, limited to
		// maxCornerAccel. cornerSlip is the cube of the fraction used, so 5 of 10 gives 0.125.
		float velCornerDif = (groundVelocity - beforeForwardProj).magnitude;
		float cornerAccel = maxCornerAccel;
		if (cornerAccel > velCornerDif) {
			cornerAccel = velCornerDif;
		}
		Vector3 cforce = -(groundVelocity-beforeForwardProj).normalized * cornerAccel * rigidbody.mass;

		cornerSlip = Mathf.Pow(cornerAccel/maxCornerAccel, 3);

		rigidbody.AddForceAtPosition(bforce + gforce + cforce, transform.position + transform.up * wheelY);

		
		float hand = 1 + handbrake * 4;
		if (rev < 0 )
			hand = 1;
		// Steering responds faster at low speed: the factor is 16 when stopped and 2 at speed 7,
		// before the handbrake multiplier.
		float rotSpeedFactor = (15 / (2 * vel.magnitude + 1) + 1) * hand;
		
		float highSpeedTendency = 1 - handlingTendency * cornerSlip;
		if (rev * steer * steerVelo < 0)
			highSpeedTendency = 1;
		float maxAccelRotSpeed = 2 * Time.fixedDeltaTime * hand * highSpeedTendency;
		
		float velMag = vel.magnitude;
		float velMagFac = (velMag>=1) ? Mathf.Pow(vel.magnitude, 0.3f) : velMag;
		float nvelSteerVelo = rev * steer * velMagFac * 0.5f * Time.fixedDeltaTime * hand;
		if (vel.magnitude < 0.1f)
			nvelSteerVelo = 0;
		
		if (nvelSteerVelo > steerVelo) {
			
			steerVelo += 0.02f * Time.fixedDeltaTime * rotSpeedFactor;
			if (nvelSteerVelo < steerVelo) steerVelo = nvelSteerVelo;
		} else {
			
			steerVelo -= 0.02f * Time.fixedDeltaTime * rotSpeedFactor;
			if (nvelSteerVelo > steerVelo) steerVelo = nvelSteerVelo;
		}
		steerVelo = Mathf.Clamp(steerVelo, -maxAccelRotSpeed, maxAccelRotSpeed);
		// steerVelo is in radians per step, and 57.295788 converts it to degrees.
		transform.Rotate (Vector3.up * steerVelo * 57.295788f);
	}

	protected override void FixedUpdate () {
		if (boolControl) {
			// While slowed or not controlled, all inputs are zeroed and the car coasts.
			if (slowTimer <= 0) {
				brake = Mathf.Clamp01(-Input.GetAxis ("Vertical"));
				steer = Input.GetAxis ("Horizontal") * steerSpeed;
				motor = Mathf.Clamp01(Input.GetAxis ("Vertical"));
			} else {
				motor = 0;
				steer = 0;
				brake = 0;
				handbrake = 0;
			}
		} else {
			motor = 0;
			steer = 0;
			brake = 0;
			handbrake = 0;
		}

		if (onGround) {
			HandlePhysics ();
		} else {
			CalcEngine();
		}
			
		UpdateWheels ();

		// Full throttle at maxRPM gives a pitch and volume of 1.5.
		audio.pitch = 0.5f + 0.2f * motor + 0.8f * engineRPM / maxRPM;
		audio.volume = 0.5f + 0.8f * motor + 0.2f * engineRPM / maxRPM;

		base.FixedUpdate ();
	}

	void Detonate () {
		foreach (WheelData w in wheels) {
			w.coll.gameObject.active = false;
		}
		this.enabled = false;
	}

	// 镜头
	void LateUpdate () {
		// Frame time is capped at 1/30 s before mouse input is applied.
		float dTime = Mathf.Min (Time.deltaTime, 0.033333333f);
		if (boolControl) {
			twist += dTime * Input.GetAxis ("Mouse X") * turnSpeed / Mathf.Deg2Rad;
			pitch -= dTime * Input.GetAxis ("Mouse Y") * turnSpeed / Mathf.Deg2Rad;
		
			// 不翻转
			pitch = Mathf.Min (pitch, 45);
			pitch = Mathf.Max (pitch, -45);

			Vector3 camOffset = Quaternion.AngleAxis(pitch, Vector3.right) * Vector3.back * cameraDis;
			camOffset = Quaternion.AngleAxis(twist, Vector3.up) * camOffset;
			
			Vector3 lookPnt = transform.position + new Vector3(0, 2, 0);
			cam.transform.position = lookPnt + camOffset;
			cam.transform.LookAt (lookPnt);
			cameraDis += -Input.GetAxis ("Mouse ScrollWheel") * 0.1f;
			cameraDis = Mathf.Min (cameraDis, cameraDisMax);
			cameraDis = Mathf.Max (cameraDis, cameraDisMin);

			// The camera offset is brought into the car's local space and flattened. Its angle
			// from forward plus 180 turns the shoulder toward the view direction, and the x side
			// sets the sign.
			Vector3 bodyFoward = transform.worldToLocalMatrix.MultiplyVector(camOffset);
			bodyFoward.y = 0;
			float ang = 180 + Vector3.Angle(bodyFoward, Vector3.forward);
			if (bodyFoward.x < 0) ang = -ang;
			shoulderJoint.angle = new Vector3 (0, -ang, 0);
			// A jump needs and spends jumpEnergyCost energy, then adds a local velocity change of
			// 10 upward plus the movement axes.
			if (Input.GetButtonDown("Jump") && member.energy>=jumpEnergyCost) {
				member.DamageEnergy(jumpEnergyCost);
				rigidbody.AddRelativeForce(new Vector3(Input.GetAxis("Horizontal"),1,Input.GetAxis("Vertical"))*10, ForceMode.VelocityChange);
			}
		}
	}
}
