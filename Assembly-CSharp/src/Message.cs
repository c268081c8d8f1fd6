using UnityEngine;

/// <summary>
/// Shows a short text for a moment and plays the clip set for its sound type. It sits on the Main
/// Camera; OnSound reaches the last one to run Awake.
/// </summary>
public class Message : MonoBehaviour
{
	public enum SoundType
	{
		add,
		Delete
	}

	// One clip per SoundType, in its order.
	public AudioClip[] clips;
	public Rect rect;
	public float showTime = 1.5f;

	private string text = "";
	private float hideTime;

	private static Message instance;

	private void Awake()
	{
		instance = this;
	}

	public static void OnSound(string text, SoundType type)
	{
		instance.text = text;
		instance.hideTime = Time.time + instance.showTime;
		instance.audio.PlayOneShot(instance.clips[(int)type]);
	}

	private void OnGUI()
	{
		if (Time.time >= hideTime)
			return;
		GUIHelper.SetMatrix();
		GUI.Label(rect, text);
	}
}
