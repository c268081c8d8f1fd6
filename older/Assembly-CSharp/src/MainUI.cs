/*
 * Drives the robot editor's on-screen controls: save, load, suit change, a four-way toolbar for
 * the editing mode, and a points readout. A toolbar pick only takes effect while the weapon-rack
 * animation is idle. Then the BodyState on /Body is switched, the racks move, and state catches up
 * with toolbarInt. Save and load open the FileDlg with OnSaveRobot or OnLoadRobot as its callback,
 * pointed at a robots folder beside the data path. Entering Test mode enables the platform trigger
 * and disables this component, which stops its GUI.
 */
using UnityEngine;
using BECodeLib;


[ExecuteInEditMode]
public class MainUI : MonoBehaviour {

    /// <summary>
    /// Toolbar button i maps to (State)i, so the order of these values must match toolbarStrings
    /// and rects[0] to rects[3].
    /// </summary>
    public enum State { Structure, Anim, Mesh, Test }
    public State state;
    public WeaponRack stateMgr;
    /// <summary>
    /// Mode requested from the toolbar; state holds the mode actually applied.
    /// </summary>
    public State toolbarInt = State.Structure;
    public GameObject bodyObj;
    public GUISkin skin;
    private Icons icons;
    public GUISkin pointsSkin;
    private GUIContent[] toolbarStrings = new GUIContent[4];

    void Awake()
    {
        CrossScene.Instance().state = CrossScene.State.ManEditor;
    }
    public bool boolWeapnRackEnable = true;
    public Rect[] rects = new Rect[8];
    /// <summary>
    /// Remaining budget; a negative value blocks saving and turns the readout red.
    /// </summary>
    public int points = 100;
    void OnGUI()
    {

        GUIHelper.SetMatrix(skin);
        if (GUI.Button(rects[4], new GUIContent(icons.icons[9], Lang.S(Lang.V.Save))))
        {
            if (points < 0)
            {
                GameObject.Find("Main Camera").GetComponent<MessageDlg>().Show(Lang.S(Lang.V.Not_enough_points), Lang.S(Lang.V.you_should_delete_some_weapons));
            }
            else
            {
                FileDlg fileDlg = this.GetComponent<FileDlg>();
                fileDlg.cbOnOK = OnSaveRobot;
                this.GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\robots", true);
            } 
        }
        
        if (GUI.Button(rects[5], new GUIContent(icons.icons[10], Lang.S(Lang.V.Load))))
        {
            FileDlg fileDlg = this.GetComponent<FileDlg>();
            fileDlg.cbOnOK = OnLoadRobot;
            this.GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\robots", true);
        }

        if( GUI.Button(rects[6], new GUIContent(icons.icons[11], Lang.S(Lang.V.Change_Suit))) )
        {
            this.GetComponent<ChangeSuitUI>().enabled = true;
        }

        // Toolbar buttons use rects[0] to rects[3]; the other controls use rects[4] to rects[7].
        for( int i = 0; i < toolbarStrings.Length; ++i )
        {
            if(GUI.Button(rects[i], toolbarStrings[i]))
                toolbarInt = (State)i;
        }
        // While the rack animation plays, toolbarInt keeps the request, so the change is applied
        // on a later GUI pass once the animation ends.
        if (toolbarInt != state && !stateMgr.animation.isPlaying)
        {
            GameObject bodyObj = GameObject.Find("/Body");
            if (toolbarInt == State.Structure)
                bodyObj.GetComponent<BodyState>().OnStructState();
            else if (toolbarInt == State.Anim)
                bodyObj.GetComponent<BodyState>().OnAnimState();
            else if (toolbarInt == State.Mesh)
                bodyObj.GetComponent<BodyState>().OnMeshState();
            else
            {
                bodyObj.GetComponent<BodyState>().OnTestState();
                GameObject.Find("/PlatformTrigger").GetComponent<PlatformTrigger>().enabled = true;	
                this.enabled = false;
            }
            state = toolbarInt;
            // The racks go down or up on every mode change according to boolWeapnRackEnable, not
            // according to which mode was picked.
            if (boolWeapnRackEnable)
            {
                stateMgr.WeaponRacksDown();
            }
            else
            {
                stateMgr.WeaponRacksUp();
            }

            
        }

        GUI.skin = pointsSkin;
        if (points < 0)
        {
            GUI.color = Color.red;
        }
        GUI.Box(rects[7], new GUIContent(Lang.S(Lang.V.Points) + points, Lang.S(Lang.V.You_need_this_to_buy_body_parts)));


        // Handle display of tooltip. 
        GUIHelper.ShowToolTip();
    }


    private void OnSaveRobot(string path, string filename, string word)
    {
        // An empty typed name cancels the save.
        if (word.Length <= 0)
            return;
        BECode be = new BECode();
        be.AddNode<string>("root", ("robot"));
        GameObject bodyObj = GameObject.Find("/Body");

        bodyObj.GetComponent<BodyState>().Save(be);
        string s;
        // A selected existing file is overwritten; otherwise the path is joined with the typed
        // word, e.g. path "robots" and word "tank" give "robots\tank".
        if (filename.Length > 0)
        {
            s = filename;
        }
        else
        {
            s = path + "\\" + word;
        }
        be.Save(s);
        MD5Helper.Instance().ChangeFileName(s);
        
    }

    private void OnLoadRobot(string path, string filename, string word)
    {
        // Loading requires a selected file, and points is reset to the full 100 before the new
        // body is built.
        if (filename.Length <= 0)
            return;
        points = 100;


        BECode be = new BECode();
        be.Load(filename);
        GameObject bodyObj = GameObject.Find("/Body");
        // Destroy only takes effect at the end of the frame, so the old body is renamed first;
        // GameObject.Find("/Body") then returns the new body, not the dying one.
        bodyObj.name = "tobeDelete";
        Destroy(bodyObj);

        GameObject prefab = this.bodyObj;
        Vector3 pos = new Vector3(-10.92577f, -15.83789f, 62.34995f);
        // A fresh copy of the bodyObj prefab replaces the old body at a fixed position and takes
        // over the Body name and tag.
        GameObject go = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
        go.tag = ("Body");
        go.name = "Body";


        BodyState bodyState = go.GetComponent<BodyState>();

        bodyState.Load(be);

        // The weapon racks load the mesh suit named in the loaded data, so they offer parts from
        // the same suit as the robot.
        GameObject.Find("Building/Weapon Racks").GetComponent<WeaponRack>().LoadMeshSuit(bodyState.meshSuitName);


        // The shoulder becomes the camera focus as well as the current pick and focus object, and
        // then the body returns to Structure mode with state set to match.
        Transform shoulder = go.transform.Find("Shoulder");

        GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = shoulder;
        AttachObj attach = shoulder.GetComponent<AttachObj>();

        BasicObj.mousepickObj = attach;
        bodyState.focusObj = attach;

        bodyState.OnStructState();
        state = MainUI.State.Structure;
    }
}
