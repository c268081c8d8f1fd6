// Stand-in for the outside script MotionBlur: a camera image effect the game only switches on and off; nothing is drawn.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
