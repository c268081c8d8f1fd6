/*
 * Base movement component for a robot's foot part. For the controlled robot it draws the health,
 * energy and heat bars and the focused enemy's health. It also runs the dizzy, slow and blur
 * timers that subclasses such as CarMove read. Dizzy starts the dizzy and slow timers, blurs the
 * controlled robot's camera and relaxes the shoulder joint. FixedUpdate counts the timers down and
 * undoes those effects at zero. Start must run first, because it finds the camera, the parent's
 * RobotMember and the Shoulder joint.
 */
using UnityEngine;

public partial class BodyMove : MonoBehaviour {
	protected Transform cam;
	public RobotMember member;
	protected SphereJoint shoulderJoint;
	public float turnSpeed; // 转身速度
	public float	cameraDisMin;	// 最小镜头距离
	public float	cameraDisMax;	// 最大镜头距离
	public float	cameraDis;			// 镜头距离
	protected float pitch;
	public Texture2D backTex;
	public Texture2D healthTex;
	public Texture2D energyTex;
	public Texture2D heatTex;
	public Texture2D enemyBackTex;
	// 0:hp;1:energy;2:enemyBack;3:enemyHp;4:heat
	public Rect[] rects;
	public Rect rect;
	public bool boolControl;

	protected float dizzyTimer;
	protected float slowTimer;
	protected float blurTimer;

	void OnGUI () {
		if (!boolControl)
			return;
		GUIHelper.SetMatrix ();
		GUI.DrawTexture (rect, backTex);
		Rect hpRect = rects[0];
		// Each bar is its full rect scaled by a ratio; health 30 of maxHealth 120 draws a quarter
		// of rects[0]'s width. Labels use rects[5] to rects[7], so the array needs at least eight
		// entries.
		hpRect.width = rects[0].width * member.health / member.maxHealth;
		GUI.DrawTexture(hpRect, healthTex);
		GUI.Label(rects[5], ((int)member.health).ToString()+"/"+((int)member.maxHealth).ToString());

		Rect energyRect = rects[1];
		energyRect.width = rects[1].width * member.energy / 100;
		GUI.DrawTexture(energyRect, energyTex);
		GUI.Label(rects[6], ((int)member.energy).ToString()+"/100");

		Rect heatRect = rects[4];
		// Energy is drawn against a fixed maximum of 100. Heat is capped at 100 first, so its bar
		// never grows past rects[4].
		heatRect.width = rects[4].width * Mathf.Min(100, member.heat) / 100;
		GUI.DrawTexture(heatRect, heatTex);

		if (member.focusEnemy && member.focusEnemy.health>0) {
			GUI.DrawTexture(rects[2], enemyBackTex);
			Rect bossHpRect = rects[3];
			bossHpRect.width = rects[3].width * member.focusEnemy.health / member.focusEnemy.maxHealth;
			GUI.DrawTexture(bossHpRect, healthTex);
			GUI.Label(rects[7], ((int)member.focusEnemy.health).ToString()+"/"+((int)member.focusEnemy.maxHealth).ToString());
		}
	}

	protected virtual void Start () {
		cam = GameObject.Find("/Main Camera").transform;
		member = transform.parent.GetComponent<RobotMember>();
		shoulderJoint = transform.parent.Find("Shoulder").GetComponent<SphereJoint>();
	}

	public void SetControl(bool active) {
		boolControl = active;
	}

	public void Dizzy (float time) {
		// A new stun is ignored while one is still running, so stacked stuns neither extend nor
		// restart it.
		if (dizzyTimer > 0)
			return;
		dizzyTimer = time;
		slowTimer = time;
		if (boolControl) {
			cam.GetComponent<BlurEffect>().enabled = true;
		}
		shoulderJoint.Relax (true);
	}

	public void Slow (float t) {
		slowTimer = t;
	}

	public virtual void Push (Vector3 v) {}

	public virtual void Thrust (Vector3 v) {}

	protected virtual void FixedUpdate () {
		if (slowTimer > 0) {
			slowTimer = Mathf.Max (0, slowTimer - Time.fixedDeltaTime);
		}
		if (blurTimer > 0) {
			blurTimer = Mathf.Max (0, blurTimer - Time.fixedDeltaTime);
			// Reaching zero switches the controlled camera's MotionBlur off.
			if (blurTimer <= 0) {
				if (boolControl) {
					cam.GetComponent<MotionBlur>().enabled = false;
				}
			}
		}
		if (dizzyTimer > 0) {
			dizzyTimer = Mathf.Max (0, dizzyTimer - Time.fixedDeltaTime);
			if (dizzyTimer <= 0) {
				if (boolControl) {
					cam.GetComponent<BlurEffect>().enabled = false;
				}
				shoulderJoint.Relax (false);
			}
		}
	}
}
