/*
 * Draws extra core-tower controls on a building panel: OnEnable caches the CoreTower, and
 * OtherUI's four rects2 entries lay out its life buttons and display.
 */
using UnityEngine;

public class CoreTowerUI : BuildingUI {
	
	private CoreTower tower;

	public Rect[] rects2 = new Rect[4] ;
	
	void OnEnable()
	{
		tower = GetComponent<CoreTower>();
	}
	
	protected override void OtherUI()
	{
		if(GUI.Button(rects2[0], "+"))
		{
			// Lives stay between 0 and 10, and each life changes points by 10 in step.
			if(tower.lifeNum < 10)
			{
				tower.lifeNum++;
				
				tower.points = tower.points + 10;
			}
		}
		
		if(GUI.Button(rects2[1], "-"))
		{
			if(tower.lifeNum > 0)
			{
				tower.lifeNum--;
				
				tower.points = tower.points - 10;
			}
		}
				
		GUI.Label(rects2[2], "Life:");
		
		// The field's return value is dropped, so typed text never changes lifeNum.
		GUI.TextField(rects2[3], tower.lifeNum.ToString());	
	}
}
