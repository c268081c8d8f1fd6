/*
 * Shows the editor's building palette as a draggable, scrolling window with one logo button per
 * prefab. A click stores the index and asks GroundPlane to make a preview of it. A right click
 * either drops the held preview or deletes the block under the mouse and empties its grid cell.
 * CreatePrefab lets level loading build prefabs by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMainUI : MonoBehaviour {

    public List<GameObject> prefabs;
    protected GroundPlane groundPlane;
    public GameObject focusBuilding;
    /// <summary>
    /// -1 means nothing is selected; GetSelectedBuilding then returns null and
    /// GroundPlane.CreateBuilding does nothing.
    /// </summary>
    int selectIndex = -1;
    /// <summary>
    /// buttonCaps, tips and texs are filled in step in Awake, so index i refers to the same prefab
    /// in all three.
    /// </summary>
    List<GameObject> buttonCaps;
    public GUISkin skin;
    List<string> tips;
    List<Texture2D> texs;
    public EditorCamera editorCamera;
    public Vector2 rotation;
    public Rect windowRect;
    public Rect[] rects;
    Vector2 scrollPosition;
    void Awake()
    {
        groundPlane = GetComponent<GroundPlane>();
        buttonCaps = new List<GameObject>();
        tips = new List<string>();
        texs = new List<Texture2D>();
        foreach (GameObject go in prefabs)
        {
            buttonCaps.Add(go);
            // Every prefab must carry a Block, since its description and logo are read here.
            tips.Add(Lang.S(go.GetComponent<Block>().descEnum));
            texs.Add(go.GetComponent<Block>().logo);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            if (groundPlane.creatingBuilding)
            {
                Destroy(groundPlane.creatingBuilding);
            }
            else if(Block.mouseInBlock)
            {
                // The hovered block's stored grid position clears its cell before the object is
                // destroyed, so the cell can be planted again.
                groundPlane.buildings[Block.mouseInBlock.posX,Block.mouseInBlock.posY,Block.mouseInBlock.posZ] = null;
                Destroy(Block.mouseInBlock.gameObject);
               
            }
        }
    }
  
    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
        windowRect = GUI.Window((int)WindowID.LevelObj, windowRect, WindowFunction, Lang.S(Lang.V.Towers));
        GUIHelper.ShowToolTip();
    }

    void WindowFunction(int windowID)
    {
        // rects[0] is the visible area and rects[1].yMin is used as the row step. The content
        // height is therefore count times that step, and button i sits at i times it.
        scrollPosition = GUI.BeginScrollView(rects[0],scrollPosition,new Rect(0,0,1,buttonCaps.Count*rects[1].yMin));
        for (int i = 0; i < buttonCaps.Count; i++)
        {
            Rect rect = new Rect(rects[1].xMin,i * rects[1].yMin,rects[1].width,rects[1].height);
            if (GUI.Button(rect, new GUIContent(texs[i], tips[i])))
            {
                selectIndex = i;
                groundPlane.CreateBuilding();
            }
        }
        
        GUI.EndScrollView();
        GUI.DragWindow();
        // Inside the window function the mouse position is window-local, so the tooltip is only
        // copied while the pointer is over this window.
        Rect rectMainWindow = new Rect(0, 0, this.windowRect.width, this.windowRect.height);
        if (rectMainWindow.Contains(Event.current.mousePosition))
        {
            GUIHelper.tooltip = GUI.tooltip;
        } 
    }
    public GameObject GetSelectedBuilding()
    {
        if (selectIndex == -1)
        {
            return null;
        }
        return buttonCaps[selectIndex];
    }
    /// <summary>
    /// Returns a copy of the first prefab whose name matches exactly, or an empty GameObject when
    /// none matches.
    /// </summary>
    public GameObject CreatePrefab(string name)
    {
        foreach (GameObject go in prefabs)
            if (go.name == name)
                return (GameObject)Instantiate(go, new Vector3(0,0,0), go.transform.rotation);
        return new GameObject();
    }
}
