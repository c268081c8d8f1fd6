/*
 * Moves a robot through a CharacterController using a velocity it integrates itself,
 * moveDirection. FixedUpdate adds walking, vehicle throttle, rushes, pushes and jumps to it, then
 * applies gravity, landing and damping before each Move. rotY is the body's yaw: the mouse sets it
 * in LateUpdate, the vehicle turn overwrites it, and FixedUpdate applies it. Walking treats local
 * +x as forward.
 */
using UnityEngine;
public class RobotMove : BodyMove {
	bool grounded=false;
    public bool boolVehicleMode;
    CharacterController controller;//角色控制器
    
	float vehicleRPM=0;//初始车转速 驱动轮
	public float rotY;//身体旋转角度
	KeyCode lastPressKey;//冲刺键最后一次
	float lastPressTime;//冲刺键最后一次按下的时间
	public float speed=0.4f;
	public float rushSpeed=40;//冲刺速度
	public float maxSpeed2=100;
	public float maxFlySpeed2=400;//飞行最大速度
    public float jumpSpeed=12;//跳跃能力与机器总重量有关
    public float gravity=20f;//重力计算
    public float damping=0.1f;//阻尼  减慢飞
	public float jumptest;
	Vector3 moveDirection=Vector3.zero;
	Vector3 jumpDir=Vector3.up;
	public float maxVehicleSpeed2=2500;//车模式最大速度
    public float vehicleDamping=0.05f;//车速度阻尼
    public float vehicleTorque=0.02f;//扭转力
	public bool boolRush=true;//允许冲刺
	public float vehicleMaxSpeed=2;//车后退最大速度

	float timer;//时间 

	public float slowSpeed=0.1f;//当处在减速状态中，想前走会速度慢
	
    #region 初始化相关
	protected override void Start(){
	  base.Start();
      controller=GetComponent<CharacterController>();
      timer=Time.time;
	}
	#endregion
    #region 摄像机相关
	void LateUpdate  (){
      //对body的操纵
      //真正的角度更新在fixedupdate中
		float dt=Mathf.Min(Time.time-timer,0.033333333f);
      if(boolControl){
	      if(!boolVehicleMode){//受身体转向速度影响
			rotY+=dt*Input.GetAxis("Mouse X")*turnSpeed;//鼠标水平方向与键盘水平操作
		  }
	      pitch+=dt*Input.GetAxis("Mouse Y")*turnSpeed;//受鼠标与键盘垂直影响
	      pitch=Mathf.Min(pitch,45);//火炮类 不允许超过正负45
	      pitch=Mathf.Max(pitch,-45);
	      // The camera sits cameraDis behind the body along local -x, tilted by pitch about z,
	      // then turned into world space by the body's rotation.
	      Vector3 p=Quaternion.AngleAxis(pitch,Vector3.forward)*Vector3.left*cameraDis;//计算摄影机的位置
	      Vector3 lookPoint=transform.position+new Vector3(0,3,0);//查看点
		  cam.transform.position=lookPoint+transform.TransformDirection(p);
	      cam.transform.LookAt(lookPoint);
	      cameraDis+=-Input.GetAxis("Mouse ScrollWheel")*0.4f;
	      cameraDis=Mathf.Min(cameraDis,cameraDisMax);
	      cameraDis=Mathf.Max(cameraDis,cameraDisMin);
      }
	}
    #endregion
	void Update(){
		if(boolControl&&!boolVehicleMode&&grounded&&boolRush){//冲刺 四方向
			TestRush(KeyCode.A,0,1);
			TestRush(KeyCode.D,0,-1);
			TestRush(KeyCode.W,1,0);
			TestRush(KeyCode.S,-1,0);
			
		}
	}
	/// <summary>
	/// A rush needs the same key pressed twice within 0.5 s. Resetting lastPressKey afterwards
	/// makes a third press start a new pair.
	/// </summary>
	void TestRush(KeyCode key,float x,float y){
		if(Input.GetKeyDown(key)){
			if(lastPressKey==key&&Time.time-lastPressTime<0.5f){
				Rush(x,y);
				lastPressKey=KeyCode.None;
			}
			else{
				lastPressKey=key;
				lastPressTime=Time.time;
			}
		}
	}
	#region 物理部分
	//前后左右针对与身体的旋转
	protected override void  FixedUpdate (){
		if(boolControl){
		  if(!boolVehicleMode&&grounded){
			if(Input.GetKey(KeyCode.LeftShift))
		      Walk(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical"));
			else
		      Walk(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical"));
		  }
		  else{//vehicle
		    // This branch runs in vehicle mode and also for an airborne walker. Throttle changes
		    // vehicleRPM only while grounded, but the turn and the remaining RPM still act.
		    float magnitude=moveDirection.magnitude;
		    if(grounded==true){
		      if(Input.GetAxis("Vertical")>0){//向前走
		        vehicleRPM+=vehicleTorque;
		      }
		      else if(Input.GetAxis("Vertical")<0){//向后走
		        vehicleRPM-=vehicleTorque*0.2f;
		      }
		    }
		    vehicleRPM=Mathf.Min(vehicleRPM,vehicleMaxSpeed);
		    vehicleRPM=Mathf.Max(vehicleRPM,-0.2f*vehicleMaxSpeed);
		    // Turning slows with speed: the divisor is 2 at rest and 12 at a speed of 10.
		    transform.RotateAround(Vector3.up,Time.fixedDeltaTime*Input.GetAxis("Horizontal")*20/(magnitude+2));
		    rotY=transform.rotation.eulerAngles.y;//车的转向要记进rotY，下面按rotY设朝向
			Vector3 dir=transform.TransformDirection(new Vector3(0,0,vehicleRPM));//转为世界坐标
			vehicleRPM*=0.99f;
		    moveDirection+=dir;
		  }
		  if(grounded&&Input.GetButton("Jump")){//跳跃
			// The whole velocity is capped at 15 before the jump impulse is added.
			if(moveDirection.magnitude>15){
				moveDirection=moveDirection.normalized*15;
			}
		   jumptest=moveDirection.magnitude;
		   Jump();
		  }
		}
	    Vector3 tmpAngles=transform.rotation.eulerAngles;
	    tmpAngles.y=rotY;
	    transform.rotation=Quaternion.Euler(tmpAngles);
	    
        moveDirection.y-=gravity*Time.fixedDeltaTime;
	    CollisionFlags collisionFlags=controller.Move(moveDirection*Time.fixedDeltaTime);
	
	    // On the landing step, horizontal speed is halved once. Vertical speed is cleared while
	    // grounded so gravity does not build up.
	    if((collisionFlags&CollisionFlags.CollidedBelow)!=0){
	        if(grounded==false){
	          moveDirection.x*=0.5f;
	          moveDirection.z*=0.5f;
	        }
	        grounded=true;
	        moveDirection.y=0;
	    }
	    else
	        grounded=false;
	    if((collisionFlags&CollisionFlags.Sides)==CollisionFlags.Sides&&boolVehicleMode){//不可前行
	      float z=0;
	      moveDirection.z=z;
	      moveDirection.x=z;
	      vehicleRPM=0;
	    }
	    // With the defaults, a grounded walker keeps 90% of its speed per step, and a vehicle
	    // keeps 95% per step, in the air as well.
	    if(grounded&&!boolVehicleMode){//阻碍的力量
	      moveDirection.x*=1-damping;
	      moveDirection.z*=1-damping;
	    }
        if(boolVehicleMode){
	      moveDirection.x*=1-vehicleDamping;
	      moveDirection.z*=1-vehicleDamping;
		}
		base.FixedUpdate();//调用父类方法，这个方法被覆盖了，所以额外这样执行
	}
    #endregion
    #region 前后左右运动
    public void Walk(float z,float x){
      Vector3 dir=transform.TransformDirection(new Vector3(x,0,-z));//转为世界坐标
      // Input adds speed only while speed is under sqrt(maxSpeed2), which is 10 with the defaults.
      // While slowTimer is positive, slowSpeed is used instead.
      if(moveDirection.sqrMagnitude<maxSpeed2){
		if(slowTimer>0){
		  moveDirection+=dir*slowSpeed;
		}
		else{
          moveDirection+=dir*speed;
		}
      }
	}
    #endregion
	#region 冲锋
	void Rush(float x,float z){
		// Rush is refused while slowTimer is positive and then sets it to 3, which also slows
		// Walk. Only W and S rushes (nonzero x) turn on blur.
		if(slowTimer>0){
			return;
		}
		Vector3 dir=transform.TransformDirection(new Vector3(x,0,z));//转为世界坐标
			moveDirection+=dir*rushSpeed;
		slowTimer=3;
		if(x!=0){//改变视觉效果
			if(boolControl){
				cam.GetComponent<MotionBlur>().enabled=true;
			}
			blurTimer=0.5f;
		}
	}
	#endregion
	#region 冲击和跳跃
	public override void Push(Vector3 v){
		float l=v.magnitude;
		// A weak push is raised to magnitude 5, so 2 becomes 5 in the same direction. A push over
		// 10 blurs the controlled robot's camera, and only there is it capped at 30.
		if(l<5){
			v.Normalize();
			v*=5;
		}
		if(l>10&&boolControl){
		  cam.GetComponent<MotionBlur>().enabled=true;
		  blurTimer=0.5f;
		  if(l>30){
		  	v.Normalize();
		  	v*=30;
		  }
		}
		moveDirection+=v;
	}
    public override void  Thrust ( Vector3 v  ){
      if(moveDirection.sqrMagnitude<maxFlySpeed2){
        moveDirection+=v;
      }
    }
    public void Jump(){
	  if(grounded==false)//只有落地时才能触发
	      return;
      moveDirection+=jumpDir*jumpSpeed;
    }
    #endregion
}
