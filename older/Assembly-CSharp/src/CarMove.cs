/*
 * Arcade car controller built on BodyMove. Each physics step it reads input and simulates engine,
 * gearbox, braking and cornering as forces on the rigidbody. It also keeps four wheel colliders
 * and wheel graphics in step with the body. Start creates a zero-friction WheelCollider per wheel,
 * so all grip comes from the forces in HandlePhysics. FixedUpdate runs HandlePhysics only while a
 * wheel touched ground in the previous UpdateWheels pass, then sets engine sound and ticks the
 * base timers. LateUpdate orbits the camera, turns the shoulder joint and handles jumps that cost
 * energy.
 */
using UnityEngine;

public class CarMove : BodyMove {

    public float maxCornerAccel = 10.0f;
    public float maxBrakeAccel = 10.0f;
    /// <summary>
    /// Replaces the rigidbody's centre of mass height in Start.
    /// </summary>
    public float cogY = -0.5f;
    public float minRPM = 700.0f;
    public float maxRPM = 6000.0f;
    public float maxTorque = 8.0f;
    public float shiftDownRPM = 2500.0f;
    public float shiftUpRPM = 5500.0f;
    /// <summary>
    /// Index 0 is reverse; forward gears start at index 1.
    /// </summary>
    public float[] gearRatios = new float[5] { -0.5f, 2.66f, 1.78f, 1.30f, 1.00f };
    public float finalDriveRatio = 3.40f;
    /// <summary>
    /// Sets how far corner slip weakens turning along the velocity; 0 keeps full turning.
    /// </summary>
    public float handlingTendency = 0.7f;
    public float suspensionDistance = 0.1f;
    public float springs = 1000.0f;
    public float dampers = 200.0f;
    public float wheelRadius = 0.3f;
    public float steerSpeed = 1.0f;

    public Transform wheelFR;
    public Transform wheelFL;
    public Transform wheelBR;
    public Transform wheelBL;
    public Transform groundDustEffect;

    float engineRPM;
    float steerVelo;

    float brake;
    int gear = 1;
    float handbrake;
    float steer;
    float motor;
    bool onGround;
    float cornerSlip;
    float driveSlip;
    float wheelRPM;
    private WheelData[] wheels;
    float wheelY;
    /// <summary>
    /// Sign of forward motion: -1 when moving backwards, otherwise +1 (including at rest). It is
    /// set in HandlePhysics.
    /// </summary>
    float rev;
    /// <summary>
    /// Camera yaw in degrees, accumulated from mouse X in LateUpdate.
    /// </summary>
    float twist;

    public GameObject footObj;
    public float jumpEnergyCost = 20;

    void OnEnable()
    {
        // An enabled car is driven by physics, while a disabled one is kinematic and stays put.
        rigidbody.isKinematic = false;
    }

    void OnDisable()
    {
        rigidbody.isKinematic = true;
    }

    protected override void Start()
    {
        base.Start();
        wheels = new WheelData[4];

        // Wheel order is FL, FR, BL, BR: the front wheels steer up to 30 degrees, and the rear
        // wheels are powered and handbraked.
        for (int i = 0; i < 4; i++)
        {
            wheels[i] = new WheelData();
        }

        wheels[0].graphic = wheelFL;
        wheels[1].graphic = wheelFR;
        wheels[2].graphic = wheelBL;
        wheels[3].graphic = wheelBR;
        wheels[0].maxSteerAngle = 30.0f;
        wheels[1].maxSteerAngle = 30.0f;
        wheels[2].powered = true;
        wheels[3].powered = true;
        wheels[2].handbraked = true;
        wheels[3].handbraked = true;

        foreach (WheelData wd in wheels)
        {

            if (wd.graphic == null)
                Debug.Log("You need to assign all four wheels for the car script!");

            if (!wd.graphic.transform.IsChildOf(transform))
                Debug.Log("Wheels need to be children of the Object with the car script");

            // The rest rotation is stored so spin and steer can be applied on top of it each step.
            wd.originalRotation = wd.graphic.localRotation;

            GameObject wheelColl = new GameObject("WheelCollider");
            wheelColl.transform.parent = transform;
            wheelColl.transform.position = wd.graphic.position;
            wd.coll = wheelColl.AddComponent<WheelCollider>();

            wd.coll.suspensionDistance = suspensionDistance;
            JointSpring js = new JointSpring();
            js.spring = springs;
            js.damper = dampers;
            wd.coll.suspensionSpring = js;

            WheelFrictionCurve wfc = new WheelFrictionCurve();
            // Zero stiffness removes the colliders' own grip, leaving them to provide only
            // suspension and ground contact.
            wfc.stiffness = 0;
            wd.coll.forwardFriction = wfc;
            wd.coll.sidewaysFriction = wfc;

            wd.coll.radius = wheelRadius;
        }
        // Height at which HandlePhysics applies its combined force, taken from the front left
        // wheel.
        wheelY = wheels[0].graphic.localPosition.y;

        rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, cogY, rigidbody.centerOfMass.z);
        gear = 1;
    }


    void UpdateWheels()
    {
        // Handbrake slip grows with speed and is capped at 1: a full handbrake at speed 5 gives
        // 0.5.
        float handbrakeSlip = handbrake * rigidbody.velocity.magnitude * 0.1f;
        if (handbrakeSlip > 1.0f)
            handbrakeSlip = 1.0f;
        float slip = 0.0f;
        onGround = false;

        foreach (WheelData wd in wheels)
        {

            // wheelRPM/60 is turns per second, times 360 degrees per turn and the step time; the
            // spin direction follows -rev.
            wd.rotation += (wheelRPM / 60) * -rev * 360 * Time.fixedDeltaTime;
            wd.rotation = Mathf.Repeat(wd.rotation, 360);
            wd.graphic.localRotation = Quaternion.Euler(wd.rotation, wd.maxSteerAngle * steer, 0) * wd.originalRotation;

            if (wd.coll.isGrounded)
                onGround = true;
            float wheelSlip = cornerSlip + (wd.powered ? driveSlip : 0) + (wd.handbraked ? handbrakeSlip : 0);
            slip += wheelSlip;

            WheelHit wh;
            if (wd.coll.GetGroundHit(out wh))
            {

                // Shifts the graphic along y by how far its centre sits from the contact point
                // beyond the radius, so the wheel rests on the ground.
                wd.graphic.localPosition -= new Vector3(0, Vector3.Dot(wd.graphic.position - wh.point, transform.up) - wd.coll.radius, 0);

                // Dust appears only when slip exceeds 0.5 on colliders tagged Dusty; a slip of 1
                // sets both emission bounds to 1.5.
                if (wheelSlip > 0.5f && wh.collider.tag == "Dusty" && groundDustEffect)
                {
                    groundDustEffect.position = wh.point;
                    groundDustEffect.particleEmitter.worldVelocity = rigidbody.velocity * 0.5f;
                    groundDustEffect.particleEmitter.minEmission = (wheelSlip - 0.5f) * 3.0f;
                    groundDustEffect.particleEmitter.maxEmission = (wheelSlip - 0.5f) * 3.0f;
                    groundDustEffect.particleEmitter.Emit();
                }
            }
            else
                wd.lastSkidMark = -1;
        }
        slip /= wheels.Length;
    }



    void AutomaticTransmission()
    {
        // Reverse never shifts automatically; forward gears stay between 1 and the last index.
        if (gear > 0)
        {
            if (engineRPM > shiftUpRPM && gear < gearRatios.Length - 1)
                gear++;
            if (engineRPM < shiftDownRPM && gear > 1)
                gear--;
        }
    }

    float CalcEngine()
    {
        // hack to make engine brake when there's no power being applied
        if ((brake + handbrake) > 0.1f)
            motor = 0.0f;

        if (!onGround)
        {
            // In the air the engine revs freely: full throttle adds 17500 RPM per second, while no
            // throttle drops 7500. The result is clamped to the RPM range, and no drive force is
            // produced.
            engineRPM += (motor - 0.3f) * 25000 * Time.deltaTime;
            engineRPM = Mathf.Clamp(engineRPM, minRPM, maxRPM);
            return 0;
        }

        AutomaticTransmission();
        // On the ground, engine speed follows the wheels through the ratios: wheelRPM 300 in gear
        // 1 gives about 2713.
        engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;

        if (engineRPM < minRPM)
            engineRPM = minRPM;
        if (engineRPM < maxRPM)
        {
            // arbitrary torque curve:
            float x = ((2 * engineRPM) / maxRPM) - 1;
            // The torque factor peaks at 1 at half of maxRPM and falls to 0.5 at 0 and at maxRPM.
            float y = 0.5f * (-1 * x * x + 2);

            // Overall reduction over wheel radius; gear 1 with the defaults gives about 30.1.
            float torqueRatio = gearRatios[gear] * finalDriveRatio / wheelRadius;
            return motor * maxTorque * y * torqueRatio;
        }
        // At or above maxRPM there is no drive force.
        return 0;
    }


    void HandlePhysics()
    {
        Vector3 v = rigidbody.velocity;
        // wheelRPM comes from body speed, not from the colliders: 10 units per second gives 300.
        wheelRPM = v.magnitude * 60 * 0.5f;
        // Physics yaw spin is cleared because turning is done by rotating the transform at the end
        // of this method.
        rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x, 0, rigidbody.angularVelocity.z);

        Vector3 direction = transform.TransformDirection(Vector3.forward);
        direction = Vector3.Normalize(new Vector3(direction.x, 0, direction.z));
        Vector3 velocity = new Vector3(v.x, 0, v.z);


        rev = Mathf.Sign(Vector3.Dot(velocity, direction));
        // Pressing the brake while slow or rolling backwards selects reverse.
        if (rev < 0 || velocity.sqrMagnitude < 0.5f)
        {
            if (brake > 0.1f)
                gear = 0;
        }
        if (gear == 0)
        {
            // In reverse, throttle and brake swap, so pulling back drives and pushing forward
            // brakes. Pushing forward while slow or moving forward returns to gear 1.
            float t = brake;
            brake = motor;
            motor = t;
            if (rev > 0 || velocity.sqrMagnitude < 0.5f)
            {
                if (brake > 0.1f)
                    gear = 1;
            }
        }
        Vector3 engineForce = direction * CalcEngine();


        float totalBrake = brake + handbrake * 0.5f;
        if (totalBrake > 1.0f)
            totalBrake = 1.0f;
        // Scaling by mass makes full braking decelerate at maxBrakeAccel whatever the car's mass.
        Vector3 brakeForce = -velocity.normalized * totalBrake * rigidbody.mass * maxBrakeAccel;

        // direction becomes the velocity the car would have if it moved at its current speed along
        // its steered heading.
        direction *= velocity.magnitude;
        direction = Quaternion.AngleAxis(steer * 30, Vector3.up) * direction;
        direction *= rev;

        // Cornering pulls the velocity toward that target, by at most maxCornerAccel per unit of
        // mass.
        float velCornerDif = (velocity - direction).magnitude;
        float cornerAccel = maxCornerAccel;
        if (cornerAccel > velCornerDif)
            cornerAccel = velCornerDif;
        Vector3 cornerForce = -(velocity - direction).normalized * cornerAccel * rigidbody.mass;

        // cornerSlip is the cube of the share of the corner limit in use: half gives 0.125, the
        // full limit gives 1.
        cornerSlip = Mathf.Pow((cornerAccel / maxCornerAccel), 3);
        // The force acts at wheel height along the car's up axis rather than at the centre of
        // mass.
        rigidbody.AddForceAtPosition(
            brakeForce + engineForce + cornerForce,
            transform.position + transform.up * wheelY
            );
        // When moving forward, the handbrake multiplies turning by up to 5.
        float turnMultiplier = 1.0f + handbrake * 4;
        if (rev < 0)
            turnMultiplier = 1.0f;
        // Steering responds faster at low speed: turnAccel is 16 at rest and 2 at speed 7, before
        // the multiplier.
        float turnAccel = (15 / (2 * v.magnitude + 1) + 1) * turnMultiplier;
        float tendencyToTurnAlongVelocity = 1.0f - handlingTendency * cornerSlip;
        // Steering back against the current turn ignores corner slip.
        if (rev * steer * steerVelo < 0)
            tendencyToTurnAlongVelocity = 1;
        float maxAngularVelocity = 2 * Time.fixedDeltaTime * turnMultiplier * tendencyToTurnAlongVelocity;
        float speed = v.magnitude;
        // The target turn grows linearly with speed below 1 and with speed to the power 0.3 above
        // it, and flips with rev when reversing.
        float rotateAmount = rev * steer * ((speed < 1) ? speed : Mathf.Pow(v.magnitude, 0.3f)) * 0.5f * Time.fixedDeltaTime * turnMultiplier;
        if (v.magnitude < 0.1f)
            rotateAmount = 0;

        // steerVelo moves toward rotateAmount by a fixed acceleration without overshooting, then
        // is clamped to maxAngularVelocity.
        if (rotateAmount > steerVelo)
        {
            steerVelo += 0.02f * Time.fixedDeltaTime * turnAccel;
            if (rotateAmount < steerVelo)
                steerVelo = rotateAmount;
        }
        else
        {
            steerVelo -= 0.02f * Time.fixedDeltaTime * turnAccel;
            if (rotateAmount > steerVelo)
                steerVelo = rotateAmount;
        }
        steerVelo = Mathf.Clamp(steerVelo, -maxAngularVelocity, maxAngularVelocity);
        // steerVelo is in radians per step, so it is converted to degrees for Rotate.
        transform.Rotate(Vector3.up * steerVelo * Mathf.Rad2Deg);
    }


    protected override void FixedUpdate()
    {

        // While slowed, which includes dizziness, input is ignored and all controls are zeroed.
        if (boolControl && slowTimer <= 0)
        {
            brake = Mathf.Clamp01(-Input.GetAxis("Vertical"));
            steer = Input.GetAxis("Horizontal") * steerSpeed;
            motor = Mathf.Clamp01(Input.GetAxis("Vertical"));
        }
        else
        {
            motor = 0;
            steer = 0;
            brake = 0;
            handbrake = 0;
        }

        // onGround is the result of the previous step's UpdateWheels.
        if (onGround)
        {
            HandlePhysics();
        }
        else
        {
            CalcEngine();
        }
        UpdateWheels();

        // At full throttle and maxRPM, both pitch and volume are set to 1.5.
        audio.pitch = 0.5f + 0.2f * motor + 0.8f * engineRPM / maxRPM;
        audio.volume = 0.5f + 0.8f * motor + 0.2f * engineRPM / maxRPM;
        base.FixedUpdate();
    }


    /// <summary>
    /// Switches off each wheel collider object and this component, and OnDisable then makes the
    /// rigidbody kinematic.
    /// </summary>
    void Detonate()
    {
        foreach (WheelData wd in wheels)
        {
            wd.coll.gameObject.active = false;
        }
        enabled = false;
    }

    void LateUpdate()
    {
        // Frame time is capped at 1/30 s so one long frame cannot swing the camera far.
        float deltaTime = Mathf.Min(Time.deltaTime, 1 / 30f);
        if (boolControl)
        {
            // Dividing by Deg2Rad multiplies by about 57.3; pitch is then held within ±45 degrees.
            twist += deltaTime * Input.GetAxis("Mouse X") * turnSpeed / Mathf.Deg2Rad;
            pitch -= deltaTime * Input.GetAxis("Mouse Y") * turnSpeed / Mathf.Deg2Rad;
            pitch = Mathf.Min(pitch, 45);
            pitch = Mathf.Max(pitch, -45);

            // The camera offset points back by cameraDis, tilted by pitch and swung by twist about
            // world up. The camera looks at a point 2 units above the car.
            Vector3 v = Quaternion.AngleAxis(pitch, Vector3.right) * Vector3.back * cameraDis;
            v = Quaternion.AngleAxis(twist, Vector3.up) * v;
            Vector3 camLook = transform.position + new Vector3(0, 2, 0);
            cam.transform.position = camLook + v;
            cam.transform.LookAt(camLook);

            // The scroll wheel changes the distance by a tenth of its axis, within cameraDisMin
            // and cameraDisMax; the new distance takes effect next frame.
            cameraDis += -Input.GetAxis("Mouse ScrollWheel") * 0.1f;
            cameraDis = Mathf.Min(cameraDis, cameraDisMax);
            cameraDis = Mathf.Max(cameraDis, cameraDisMin);

            // The camera offset in the car's flat local plane gives the shoulder a yaw 180 degrees
            // from the camera, so a camera directly behind leaves the shoulder facing forward.
            Vector3 dirLocal = transform.worldToLocalMatrix.MultiplyVector(v);
            dirLocal.y = 0;
            float ang = 180 + Vector3.Angle(dirLocal, Vector3.forward);
            if (dirLocal.x < 0)
                ang = -ang;
            shoulderJoint.angle = new Vector3(0, -ang, 0);

            // A jump needs and spends jumpEnergyCost energy. It adds an instant local velocity
            // change of 10 upward, plus 10 per unit of the horizontal and vertical axes.
            if (Input.GetButtonDown("Jump") && member.energy >= jumpEnergyCost)
            {
                member.DamageEnergy(jumpEnergyCost);
                rigidbody.AddRelativeForce(new Vector3(Input.GetAxis("Horizontal"),1,Input.GetAxis("Vertical")) * 10, ForceMode.VelocityChange);
            }
        }
    }


    /// <summary>
    /// Per-wheel state that pairs the wheel graphic with its generated WheelCollider.
    /// </summary>
    class WheelData
    {
        public float rotation;
        public WheelCollider coll;
        public Transform graphic;
        public float maxSteerAngle;
        public bool powered;
        public bool handbraked;
        public Quaternion originalRotation;
        public float lastSkidMark = -1;
    }

}
