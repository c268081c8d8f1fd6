/*
 * Base mover for robot bodies: draws the controlled player's health, energy, heat and enemy bars,
 * and runs the dizzy, slow and blur timers. Dizzy turns on a camera blur for the controlled body
 * and relaxes the shoulder joint; FixedUpdate counts dizzyTimer down and then undoes both.
 * Subclasses override Push and FixedUpdate and call the base step to keep the timers running.
 */
using UnityEngine;

public partial class BodyMove : MonoBehaviour
{
    protected Transform cam;
    public RobotMember member;
    protected SphereJoint shoulderJoint;
    public float turnSpeed = 80;
    public float cameraDisMin = 4;
    public float cameraDisMax = 12;
    public float cameraDis = 6;
    protected float pitch = 0;
    public Texture2D backTex;
    public Texture2D healthTex;
    public Texture2D energyTex;
    public Texture2D heatTex;
    public Texture2D enemyBackTex;

    /// <summary>
    /// Indices: 0 health bar, 1 energy bar, 2 enemy panel back, 3 enemy health bar, 4 heat bar, 5
    /// to 7 labels for health, energy and enemy health.
    /// </summary>
    public Rect[] rects;
    public Rect rect;

    public bool boolControl;

    protected float dizzyTimer;
    protected float slowTimer;
    protected float blurTimer;


    void OnGUI()
    {
        if (!boolControl)
            return;
        GUIHelper.SetMatrix();
        GUI.DrawTexture(rect, backTex);

        Rect rect0 = rects[0];
        // Bar width scales with the fraction; health 30 of 120 fills a quarter of the slot.
        rect0.width = rects[0].width * member.health / member.maxHealth;
        GUI.DrawTexture(rect0, healthTex);
        GUI.Label(rects[5], ((int)member.health) + "/" + ((int)member.maxHealth));

        rect0 = rects[1];
        rect0.width = rects[1].width * member.energy / 100;
        GUI.DrawTexture(rect0, energyTex);
        GUI.Label(rects[6], ((int)member.energy) + "/100");

        rect0 = rects[4];
        // Heat is capped at 100, so this bar never draws wider than its slot.
        rect0.width = rects[4].width * Mathf.Min(100, member.heat) / 100;
        GUI.DrawTexture(rect0, heatTex);
        if (member.focusEnemy && member.focusEnemy.health > 0)
        {
            GUI.DrawTexture(rects[2], enemyBackTex);
            rect0 = rects[3];
            rect0.width = rects[3].width * member.focusEnemy.health / member.focusEnemy.maxHealth;
            GUI.DrawTexture(rect0, healthTex);
            GUI.Label(rects[7], ((int)member.focusEnemy.health) + "/" + ((int)member.focusEnemy.maxHealth));
        }
    }

    public void SetControl(bool active)
    {
        boolControl = active;
    }

    public void Dizzy(float time)
    {
        // A dizzy spell that is already running is neither extended nor restarted.
        if (dizzyTimer > 0)
            return;
        float t = time;
        dizzyTimer = t;
        // Dizziness also slows the body for the same time, whereas Slow alone just overwrites
        // slowTimer.
        slowTimer = t;
        if (boolControl)
            cam.GetComponent<BlurEffect>().enabled = true;
        shoulderJoint.Relax(true);
    }

    public void Slow(float t)
    {
        slowTimer = t;
    }

    public virtual void Push(Vector3 v) { }

    protected virtual void FixedUpdate()
    {
        if (slowTimer > 0)
        {
            slowTimer = Mathf.Max(0, slowTimer - Time.fixedDeltaTime);
        }
        if (blurTimer > 0)
        {
            blurTimer = Mathf.Max(0, blurTimer - Time.fixedDeltaTime);
            // The controlled camera's MotionBlur is switched off when blurTimer reaches zero.
            if (blurTimer <= 0 && boolControl)
                cam.GetComponent<MotionBlur>().enabled = false;
        }
        if (dizzyTimer > 0)
        {
            dizzyTimer = Mathf.Max(0, dizzyTimer - Time.fixedDeltaTime);
            if (dizzyTimer <= 0)
            {
                if (boolControl)
                    cam.GetComponent<BlurEffect>().enabled = false;
                shoulderJoint.Relax(false);
            }
        }
    }
}
