/*
 * Lists the .be5 robot files beside the game's data folder and shows them one at a time across
 * three birth points. The shown file is remembered under /robot in the game save. Start loads the
 * saved file, or the first file after saving its name, into birth point 0. Rotate, called from a
 * Board click, disables the current point and loads the next or previous file into the target
 * point. It then clears another point, saves the choice and turns the joint to face the target.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
public class RobotViewPlatform : MonoBehaviour {
    SphereJoint joint;
    public int state;
    public RobotView[] birthPoints;
    List<FileInfo> robotFiles;
    
    int focusFileIndex;
	// Use this for initialization
	void Start () {
        joint = GetComponent<SphereJoint>();

        DirectoryInfo d = new DirectoryInfo(Application.dataPath + "/../robots");
        FileInfo[] fs = d.GetFiles();

        robotFiles = new List<FileInfo>();
        foreach (FileInfo f in fs)
        {
        
            // Matches ".be5" anywhere in the name, not only at the end.
            if (f.Name.IndexOf(".be5") >= 0)
                robotFiles.Add(f);
        }

        if (robotFiles.Count > 0)
        {
            BECodeLib.BECode be = GameSave.Instance().be;
            be.FindNode("/robot");
            string robotFocus = "";
            be.Read(ref robotFocus);
            if (robotFocus.Length > 0)
            {
                // If the saved name matches no file, the index stays 0.
                for (int i = 0; i < robotFiles.Count; i++)
                {
                    if (robotFiles[i].Name == robotFocus)
                    {
                        focusFileIndex = i;
                    }
                }
             
            }
            else
            {
                be.focusNode.SetObj(robotFiles[0].Name);
                GameSave.Instance().Save();
            }
          
            birthPoints[0].Load(robotFiles[focusFileIndex].Name);

        }
       
	}
	
    public void Rotate(bool clockwise, int toindex,int delindex)
    {
        // With no robot files there is nothing to turn to.
        if (robotFiles.Count == 0)
            return;
        birthPoints[state].Disable();
        state = toindex;
        if (clockwise)
            focusFileIndex++;
        else
            focusFileIndex--;
        // Wraps the index both ways, e.g. -1 with 4 files becomes 3.
        focusFileIndex = (focusFileIndex +robotFiles.Count) % robotFiles.Count;
        birthPoints[toindex].Load(robotFiles[focusFileIndex].Name);

        birthPoints[delindex].Clear();
        BECodeLib.BECode be = GameSave.Instance().be;
        be.FindNode("/robot").SetObj(robotFiles[focusFileIndex].Name);

        GameSave.Instance().Save();

        // Each state turns the platform a further -120 degrees about y; for example, state 2 gives
        // -240.
        joint.angle = new Vector3(0, -toindex * 120, 0);
    }

    void OnMouseDown()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;

        // The click is passed on to the Board the ray under the mouse hits first, if it hits one.
        Physics.Raycast(ray, out hit);


        if (hit.collider.GetComponent<Board>())
        {
            hit.collider.GetComponent<Board>().MouseDown();
        }


    }
    void OnMouseEnter()
    {
        GUIHelper.tooltip = Lang.S(Lang.V.Click_Wall);
    }
    void OnMouseExit()
    {
        GUIHelper.tooltip = "";
    }
}
