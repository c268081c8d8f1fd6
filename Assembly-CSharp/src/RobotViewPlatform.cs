/*
 * Drives a three-faced robot showcase. Start lists the .be5 files in the robots folder beside the
 * data folder, picks the one saved under /robot in GameSave and loads it on face 0. Each Rotate
 * steps to the next or previous file, loads it on the target face, clears the face left behind,
 * saves the choice and turns the platform joint to that face.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

using System.IO;

public class RobotViewPlatform : MonoBehaviour {
	SphereJoint joint;
	
	public int state=0;		//0:front

	public RobotView[] birthPoints;//front|left|right
	

	
	
	List<FileInfo> robotFiles;
	int focusFileIndex;
	
	// Use this for initialization
	void Start () {
		joint=GetComponent<SphereJoint>();
		
		DirectoryInfo directory=new DirectoryInfo(Application.dataPath+"\\..\\robots");
		FileInfo[] files=directory.GetFiles();
		robotFiles=new List<FileInfo>();
		foreach(FileInfo file in files)
		{
			// Any name containing .be5 counts, not only one ending in it.
			if(file.Name.IndexOf(".be5") >= 0)
			{
				robotFiles.Add(file);
			}
		}
		
		if (robotFiles.Count>0){
			BECode bec=GameSave.Instance().be;
			bec.FindNode("/robot");
			string robotFocus;
			bec.Read(out robotFocus);
			// A saved name that matches no file leaves the index at 0; an empty one stores the
			// first file's name.
			if (robotFocus.Length>0){
				for (int i=0;i<robotFiles.Count;i++){
					if (robotFiles[i].Name==robotFocus){
						focusFileIndex=i;
					}
				}
			}else {
				bec.focusNode.SetObj(robotFiles[0].Name);
				GameSave.Instance().Save();
			}
			
			birthPoints[0].Load(robotFiles[focusFileIndex].Name);
		}
	}

	public void Rotate(bool clockwise,int toindex,int delindex){
		// With no robot files there is nothing to turn to.
		if (robotFiles.Count==0){
			return;
		}
		birthPoints[state].Disable();
		state=toindex;
		if (clockwise){
			focusFileIndex++;
		}else{
			focusFileIndex--;
		}
		// Wraps -1 to Count-1 and Count to 0.
		focusFileIndex=(focusFileIndex+robotFiles.Count)%robotFiles.Count;
		birthPoints[toindex].Load(robotFiles[focusFileIndex].Name);
		birthPoints[delindex].Clear();
		
		BECode bec=GameSave.Instance().be;
		bec.FindNode("/robot").SetObj(robotFiles[focusFileIndex].Name);
		GameSave.Instance().Save();
		
		// Faces are 120 degrees apart, so face 2 puts the joint at -240 about y.
		joint.angle=new Vector3(0,-toindex*120,0);
	}
	
	public void Rotate(){
		Rotate(true,(state+1)%3,(state+2)%3);
	}
	
	void OnMouseDown(){
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hinfo;
		Physics.Raycast (ray,out hinfo);
		if (hinfo.collider.GetComponent<Board>()){
			hinfo.collider.GetComponent<Board>().MouseDown();
		}
	}
	
	void OnMouseEnter(){
		GUIHelper.tooltip=Lang.S(Lang.V.Click_Wall);
	}
	
	void OnMouseExit(){
		GUIHelper.tooltip="";
	}
}
