/*
 * Runs the robot editor screen. An immediate-mode GUI switches the body between structure,
 * animation and test modes, saves or loads a robot through the shared FileDlg, and shows a points
 * budget, while Update turns the editor camera from keys or mouse drags. A mode request from the
 * toolbar is applied only once the weapon rack's animation has stopped, and switching to test mode
 * turns this component off. Saving and loading both pass through FileDlg callbacks that write or
 * read the body as a BECode tree rooted at a "robot" node.
 */
using UnityEngine;
using BECodeLib;
[ExecuteInEditMode]
public class MainUI : MonoBehaviour
{
	
	/// <summary>
	/// toolbarInt holds the mode the user asked for and state holds the mode applied to the body;
	/// the two differ until OnGUI can apply the request.
	/// </summary>
	public enum State
    {
		Structure,
		Anim,
		Test
	}
	public State state;
	public WeaponRack stateMgr;

	//ui 
	public State toolbarInt = State.Structure;
	public GUISkin skin;
	private Icons icons;
	
	//game points
	private EditorCamera editorCamera;
	public GUISkin pointsSkin;
	public int points = 100;
	
	//rotate platform
	public float rotateSpeed = 400;
	public float minRot=-89;
	public float maxRot=89;
	/// <summary>
	/// Set when a mouse press starts inside rects[8] and cleared on any mouse release; while it is
	/// set, Update turns the camera by mouse movement, so a drag that starts on the rotate button
	/// rotates the view.
	/// </summary>
	private bool boolPress = false;
	
	//weaponRack
	public bool boolWeapnRackEnable = true;
	
	GUIContent[] toolbarStrings = new GUIContent[3];
	/// <summary>
	/// Used slots: 0–2 mode buttons, 4 save, 5 load, 7 points box, 8 rotate button.
	/// </summary>
	public Rect[] rects=new Rect[9];
	void Awake()
	{
		CrossScene.Instance().state = CrossScene.State.ManEditor;
		icons = GameObject.Find("/Icons").GetComponent<Icons>();
		editorCamera = GetComponent<EditorCamera>();
		toolbarStrings[0] = new GUIContent(Lang.S(Lang.V.Edit_physics_part));
		toolbarStrings[1] = new GUIContent(Lang.S(Lang.V.Edit_Animation));
		toolbarStrings[2] = new GUIContent(Lang.S(Lang.V.Test_your_design));
	}
	void OnGUI()
	{
	
		GUIHelper.SetMatrix(skin);
	
		// Saving is refused while points are negative; a message dialog on the main camera
		// explains why instead.
		if (GUI.Button(rects[4],new GUIContent(icons.icons[(int)Icons.Index.Save],Lang.S(Lang.V.Save))))
		{
			if(points<0)
			{
				GameObject.Find("Main Camera").GetComponent<MessageDlg>().Show(Lang.S(Lang.V.Not_enough_points),Lang.S(Lang.V.you_should_delete_some_weapons));
			}else{
				FileDlg dlg = GetComponent<FileDlg>();
				// The callback is set before SetPath, so the path the dialog reports goes to
				// OnSaveRobot and not to a callback left by an earlier button.
				dlg.cbOnOK = this.OnSaveRobot;
				GetComponent<FileDlg>().SetPath(Application.dataPath+"\\..\\robots",true);
			}
		}
		if (GUI.Button(rects[5],new GUIContent(icons.icons[(int)Icons.Index.Load],Lang.S(Lang.V.Load))))
		{
			FileDlg dlg = GetComponent<FileDlg>();
			dlg.cbOnOK = OnLoadRobot;
			GetComponent<FileDlg>().SetPath(Application.dataPath+"\\..\\robots",true);
		}
		for(int i=0;i<toolbarStrings.Length;i++)
		{
			if (GUI.Button(rects[i],toolbarStrings[i]))	
			{
				toolbarInt = (State)i;
			}
		}
		// While the rack animation plays, toolbarInt keeps the request and it is applied on a
		// later GUI pass, after the animation ends.
		if (toolbarInt!=state&&!stateMgr.animation.isPlaying)
		{
			GameObject body = GameObject.Find("/Body");
			if(toolbarInt==State.Structure)
			{
				body.GetComponent<BodyState>().OnStructState();
				
			}else if(toolbarInt==State.Anim){
				
				body.GetComponent<BodyState>().OnAnimState();
				
			}else{
				body.GetComponent<BodyState>().OnTestState();
				GameObject.Find("/PlatformTrigger").GetComponent<PlatformTrigger>().enabled=true;
				// Test mode hands control to the platform trigger and disables this UI, so OnGUI
				// and Update stop running here.
				this.enabled=false;
			}
			state = toolbarInt;
			// After each applied mode change the racks go down when boolWeapnRackEnable is set,
			// otherwise up.
			if(boolWeapnRackEnable)
				stateMgr.WeaponRacksDown();
			else
				stateMgr.WeaponRacksUp();
		}
		GUI.skin = pointsSkin;
		if(points<0)
		{
			// GUI.color stays red for the rest of this GUI pass, so the points box is drawn red
			// when over budget.
			GUI.color=Color.red;
		}
		GUI.Box(rects[7],new GUIContent(Lang.S(Lang.V.Points)+points,Lang.S(Lang.V.You_need_this_to_buy_body_parts)));
		if(Event.current.type==EventType.MouseUp)
		{
			boolPress=false;
		}
		if(Event.current.type==EventType.MouseDown)
		{
			if(rects[8].Contains( Event.current.mousePosition)){
				this.boolPress=true;
			}
		}
		if (GUI.Button(rects[8],new GUIContent(Lang.S(Lang.V.Rotate),Lang.S(Lang.V.RotateDesc))))
		{
			// Resets the camera to a fixed 45 / -45 view; holding the button also starts a drag
			// rotation through boolPress.
			editorCamera.rotation.x = 45;
			editorCamera.rotation.y = -45;
		}
		GUIHelper.ShowToolTip();
	}
	
	
	void Update()
	{
		// Keyboard axes are negated, so they turn the camera the opposite way to mouse motion on
		// the same axis.
		Rotate(-Input.GetAxis("Horizontal"),-Input.GetAxis("Vertical"));
		if(Input.GetMouseButton(2)||boolPress)
		{
			Rotate(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y"));
		}
	}
	void Rotate(float x,float y)
	{
		// Step is deltaTime × input × rotateSpeed, e.g. 0.02 × 1 × 400 = 8 degrees per frame; x is
		// then wrapped once, so 365 becomes 5 and -10 becomes 350.
		editorCamera.rotation.x+=Time.deltaTime*x*rotateSpeed;
		if(editorCamera.rotation.x<0)
			editorCamera.rotation.x+=360;
		else if(editorCamera.rotation.x>360)
			editorCamera.rotation.x-=360;
		editorCamera.rotation.y+=Time.deltaTime*y*rotateSpeed;
		// y is clamped to [minRot, maxRot]; with the defaults a value of 120 becomes 89 and -100
		// becomes -89.
		editorCamera.rotation.y = Mathf.Min(maxRot,editorCamera.rotation.y);
		editorCamera.rotation.y = Mathf.Max(minRot,editorCamera.rotation.y);
	}

	
	void OnSaveRobot(string path,string filename,string word)
	{
		// A typed name is required, but a picked existing file, when given, is used as the target
		// path in place of path plus word.
		if(word.Length<=0)
			return;
		
		BECode be = new BECode();
		be.AddNode("root","robot");
		
		GameObject.Find("/Body").GetComponent<BodyState>().Save(be);
		string strFullFile;
		if(filename.Length>0)
			strFullFile = filename;
		else
			strFullFile = path+"\\"+word;
		be.Save(strFullFile,false);
		MD5Helper.Instance().ChangeFileName(strFullFile);
	}
	void OnLoadRobot(string path,string filename,string word)
	{
		// Loading needs a picked file; nothing changes when none was chosen.
		if(filename.Length<=0)
			return;
			
		// The budget resets to 100 because a new body replaces the old one.
		points = 100;
		
		GameObject body = GameObject.Find("/Body");
		// Destroy takes effect only at the end of the frame, so the old body is renamed first;
		// lookups of "/Body" later in this frame then find the new body.
		body.name = "tobeDelete";
		Destroy(body);
		
		
		BECode be = new BECode();
		be.Load(filename,false);
		// Reads the "type" value, then moves the cursor back to root so that bodyState.Initial
		// reads the tree from the top.
		be.GetSon("type");
		string robotType;
		be.Read(out robotType);
		be.ToParent("root");
		
		// The robot type is stored before ChangeRobotType is called, and that call returns the
		// parts whose body prefab is instantiated below.
		CrossScene.Instance().robotType = robotType;
		RobotParts parts = GameObject.Find("Building/Weapon Racks").GetComponent<WeaponRack>().ChangeRobotType();
		GameObject.Find("Building/Weapon Racks").GetComponent<WeaponRack>().WeaponRacksDown();
		GameObject prefabBody = parts.bodyPrefab;
		
		//create new body in the main frame
		Vector3 pointMid = new Vector3(-10.92577f,-15.83789f,62.34995f);
		GameObject go =(GameObject)GameObject.Instantiate(prefabBody,pointMid,Quaternion.identity);
		go.tag = "Body";
		go.name = "Body";
		
		BodyState bodyState = go.GetComponent<BodyState>();
		
		bodyState.Initial(be,Team.Blue,parts);
		
		Transform mainFrame = go.transform.Find("Foot");
		// Movement on the Foot part is switched off while in the editor.
		mainFrame.GetComponent<BodyMove>().enabled=false;
		//set The Shoulder as the focus
		Transform shoulder = go.transform.Find("Shoulder");
		// The shoulder becomes the camera focus and the picked object, both for the static
		// BasicObj pick and for the body's own focus.
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = shoulder;
		AttachObj attach = shoulder.GetComponent<AttachObj>();
		BasicObj.mousepickObj = attach;
		
		bodyState.focusObj = attach;
		
		// A loaded robot starts in structure mode.
		bodyState.OnStructState();
		state = State.Structure;
	}
}
