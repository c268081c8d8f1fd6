/*
 * Adds a key binding row to the object window: the button shows the weapon's key and opens the
 * shared KeyCodeUI, and the key chosen there is stored on the weapon.
 */
using UnityEngine;

public class WeaponUI : ObjUI
{
	Weapon weapon;

	public new Rect[] rects2 = new Rect[2];
	
	protected new void OnEnable()
	{
		base.OnEnable();
		weapon = GetComponent<Weapon>();
	}

	protected override void OtherUI()
	{
		GUI.Label(rects2[0],"Key:");
		if(GUI.Button(rects2[1],weapon.keyCode.ToString()))
		{
			KeyCodeUI keyCodeUI = GameObject.Find("/CreatingObjs").GetComponent<KeyCodeUI>();
			keyCodeUI.cbOnOK = OnRecordKey;
			keyCodeUI.enabled = true;
		}
	}
	
	void OnRecordKey(KeyCode keycode)
	{
		weapon.keyCode = keycode;
	}
}
