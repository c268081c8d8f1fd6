/*
 * Adds plus and minus buttons to the building window that change the tower's life count between 0
 * and 10, moving its points by 10 per step.
 */
using BECodeLib;
using UnityEngine;

public class CoreTowerUI : BuildingUI {
    CoreTower tower;

    public Rect[] rects2 = new Rect[4];

    /// <summary>
    /// The tower is fetched on enable so OtherUI has it.
    /// </summary>
    void OnEnable() {
        tower = GetComponent<CoreTower>();
    }

    protected override  void OtherUI() {
        if (GUI.Button(rects2[0], "+"))
            if (tower.lifeNum < 10)
            {
                ++tower.lifeNum;
                tower.points += 10;
            }
        if (GUI.Button(rects2[1], "-"))
            if (tower.lifeNum > 0)
            {
                --tower.lifeNum;
                tower.points -= 10;
            }
        GUI.Label(rects2[2], "Life:");
        GUI.TextField(rects2[3], tower.lifeNum.ToString());
    }
}
