/*
 * Runs the in-game HUD: it marks the scene state as Game, reads the current level number from the
 * save, shows the birth point's remaining lives and opens the in-game menu on Menu. Once
 * redTeamBuildingNum reaches zero the game is won; LoseGame and WinGame each end the game once by
 * enabling GameOverUI.
 */
using UnityEngine;
using BECodeLib;

public class GameUI : MonoBehaviour {

	public Rect menuRect;
	
	public Rect menuRect2;
	 
	private BirthPoint birthPoint;
	
	public GUISkin globalSkin;
	
	public GUISkin skin;
	
	public uint redTeamBuildingNum;
	
	public uint blueTeamBuildingNum;
	
	public uint redTeamRobNum;
	
	private uint level;
	
	private bool boolGameOver;
	
	public Rect rect;
	
	void Awake ()
	{

		CrossScene.Instance().state = CrossScene.State.Game;
		
		GameObject.Find("/Plane").GetComponent<GroundPlane>().boolLoadEditLevel = true;
		 
		birthPoint = GameObject.Find("BirthPoint").GetComponent<BirthPoint>();
	}
	
	void Start () {
		
		BECode be = GameSave.Instance().be;
		
		be.FindNode("/levelnum");
				
		be.Read(ref level);
		
		GUIHelper.skin = globalSkin;

	}
	
	void Update () {
		
		if(Input.GetButton("Menu"))
		{
			
			GetComponent<InGameMenu>().enabled = true;
		}
	}
	
	void OnGUI ()
	{
		GUIHelper.SetMatrix(skin);
		
		GUI.Label(rect, birthPoint.lifeNum.ToString());
		
		if(!boolGameOver)
		{
			// Checked on every GUI pass; boolGameOver keeps WinGame from running a second time.
			if(redTeamBuildingNum <= 0)
			{
				WinGame();
			}
		}
	}
	
	public void LoseGame()
	{
		if(boolGameOver) return ;
		
		GetComponent<GameOverUI>().boolWin = false;
		
		GetComponent<GameOverUI>().enabled = true;
		
		boolGameOver = true;
	}
	
	public void WinGame()
	{
		if(boolGameOver) return ;
		
		uint maxlevel = 0;
		
		BECode be = GameSave.Instance().be;
		
		be.FindNode("/maxlevel");
				
		be.Read(ref maxlevel);
				
		// The cleared level is advanced and maxlevel raised when passed: clearing level 3 with
		// maxlevel 3 stores 4 in both before the save is written.
		level++;
		
		if(maxlevel < level)
		{
			maxlevel = level;
		}
		
		be.focusNode.SetObj(maxlevel);
				
		be.FindNode("/levelnum").SetObj(level);
		
		GameSave.Instance().Save();
		
		GetComponent<GameOverUI>().boolWin = true;
		
		GetComponent<GameOverUI>().enabled = true;
		
		boolGameOver = true;
	}
}
