/*
 * Runs the in-game overlay. It shows the birth point's remaining lives, checks the red team's
 * building count each frame and ends the game once. Ending goes through WinGame or LoseGame, which
 * are guarded by boolGameOver and hand off to GameOverUI.
 */
using System;
using UnityEngine;

    public class GameUI : MonoBehaviour {
        public Rect menuRect = new Rect (0,0, 1000,100);
        public Rect menuRect2 = new Rect (50, 350, 900, 200);

        BirthPoint birthPoint;
        public GUISkin globalSkin;
        public GUISkin skin;

        public UInt32 redTeamBuildingNum;
        public UInt32 blueTeamBuildingNum;
        public UInt32 redTeamRobNum;
        uint level;

        void Awake()
        {
            CrossScene.Instance().state = CrossScene.State.Game;

            GameObject plane = GameObject.Find("/Plane");
            plane.GetComponent<GroundPlane>().boolLoadEditLevel = true;
            birthPoint = GameObject.Find("BirthPoint").GetComponent<BirthPoint>();
        }


        void Start()
        {
            var be = GameSave.Instance().be;
            // FindNode moves the save tree's focus to the node that Read then fills.
            be.FindNode("/levelnum");
            be.Read(out level);

            GUIHelper.skin = globalSkin;
        }
        void Update()
        {
            // GetButton is true on every frame the key is held, so the menu is re-enabled each
            // time.
            if (Input.GetButton("Menu"))
            {
                GetComponent<InGameMenu>().enabled = true;
            }
        }

        public Rect rect=new Rect(500,500,100,50);
	    void OnGUI ()
	    {
            GUIHelper.SetMatrix(skin);
            GUI.Label(rect, birthPoint.lifeNum.ToString());

            if (!boolGameOver)
            {
                // The counters are unsigned, so this fires only when the count reaches zero.
                if (redTeamBuildingNum <= 0)
                {
                    WinGame();
                }
                else if (blueTeamBuildingNum <= 0)
                {

                }
            }

        }
        bool boolGameOver = false;
        public void LoseGame()
        {
            if (boolGameOver)
                return;
            GetComponent<GameOverUI>().boolWin = false;
            GetComponent<GameOverUI>().enabled = true;
            boolGameOver = true;
        }

        public void WinGame()
        {
            if (boolGameOver)
                return;

            UInt32 maxlevel;
            var be = GameSave.Instance().be;
            be.FindNode("/maxlevel");
            be.Read(out maxlevel);
            // Level 3 with maxlevel 3 becomes 4 and 4. Replaying level 1 with maxlevel 5 stores
            // level 2 and keeps maxlevel at 5.
            level++;
            maxlevel = Math.Max(maxlevel, level);
            be.focusNode.SetObj(maxlevel);
            be.FindNode("/levelnum").SetObj(level);

            GameSave.Instance().Save();

            GetComponent<GameOverUI>().boolWin = true;
            GetComponent<GameOverUI>().enabled = true;
            boolGameOver = true;
        }
    }
