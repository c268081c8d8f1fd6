/*
 * Edits the enemy count, damage rate and health held in the CrossScene singleton. OnEnable copies
 * the current values into strings, and the fields edit only those strings. OK validates them,
 * writes them back and calls SelectLevelUI's cbOnNext; Cancel only disables the dialog.
 */
using System;
using UnityEngine;
using BECodeLib;

public class DifficultDlg : MonoBehaviour {

	public Rect[] rects; // 0 .numLabel; 1. num edit; 2..3. damage; 4..5 hp

	void OnGUI()
	{
		GUIHelper.SetMatrix();
		
		windowRect = GUI.Window((int)WindowID.Difficult, windowRect, WindowFunction, Lang.S(Lang.V.DifficultSetup));
	}
	
	
	public Rect windowRect;
	
	void OnEnable()
	{
		enemyNum = CrossScene.Instance().enemyNum.ToString();
		enemyDamage = CrossScene.Instance().enemyDamage.ToString();
		enemyHP = CrossScene.Instance().enemyHP.ToString();
	}
	
	void WindowFunction(int windowID)
	{
		GUI.Label (rects[0], Lang.S (Lang.V.EnemyNumperBirthpoint));
		enemyNum = GUI.TextField(rects[1], enemyNum);
		GUI.Label (rects[2], Lang.S (Lang.V.EnemyDamageRate));
		enemyDamage = GUI.TextField(rects[3], enemyDamage);
		GUI.Label (rects[4], Lang.S (Lang.V.EnemyHealthPoint));
		enemyHP = GUI.TextField(rects[5], enemyHP);
		
		// rects[6] and rects[7] hold the OK and Cancel buttons.
		if(GUI.Button(rects[6], Lang.S (Lang.V.OK)))
		{
			// The checks stop at the first bad field, reset only that field to its default and
			// return without saving, so the user must press OK again. With "x" in both count and
			// damage, the first press fixes only the count.
			if(!IsNumberic(enemyNum))
			{
				enemyNum = "5";
				return;
			}
			if(!IsFloat(enemyDamage))
			{
				enemyDamage = "0.5";
				return;
			}
			if(!IsFloat(enemyHP))
			{
				enemyHP = "100";
				return;
			}
			
			CrossScene.Instance().enemyNum = Convert.ToUInt32(enemyNum);
			CrossScene.Instance().enemyDamage = Convert.ToSingle(enemyDamage);
			CrossScene.Instance().enemyHP = Convert.ToSingle(enemyHP);
			
			GetComponent<SelectLevelUI>().cbOnNext();
		}
		if( GUI.Button(rects[7], Lang.S (Lang.V.Cancel)))
			enabled = false;
		
		GUIHelper.ShowToolTip();
		
		GUI.DragWindow();
	}
	
	string enemyNum;
	string enemyDamage;
	string enemyHP;
	
	bool IsNumberic(string oText)
	{
		try
		{
			
			Convert.ToUInt32(oText);
			
			return true;
		}
		catch
		{
			return false;
		}
	}
	
	bool IsFloat(string oText)
	{
		try
		{
			
			Convert.ToSingle(oText);
			
			return true;
		}
		catch
		{
			return false;
		}
	}
}
