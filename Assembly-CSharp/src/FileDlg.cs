/*
 * Browses the file system in a draggable window and passes the chosen folder, the chosen file and
 * the typed text to the cbOnOK callback. SetPath enables the component and rebuilds the listing,
 * with directories first and files only when needFile is true. OK checks the selection against
 * needFile, then calls back and disables the window. Cancel only disables it. cbOnOK is invoked
 * directly, so it must be assigned before OK is pressed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

    public class FileDlg : MonoBehaviour {
        public Rect windowRect=new Rect();
        public Rect[] rects = new Rect[8];

        public delegate void CBOnOK(string path, string filename, string word);
        public CBOnOK cbOnOK;

        DirectoryInfo currentPath;
        int selectIndex = -1;
        bool needFile;
        List<FileSystemInfo> files;
        public GUISkin skin;
        Icons icons;

        void OnEnable()
        {
            icons = GameObject.Find("/Icons").GetComponent<Icons>();
        }

        void OnGUI()
        {
            GUIHelper.SetMatrix(skin);
            windowRect=GUI.Window((int)WindowID.File, windowRect, WindowFunction, Lang.S(Lang.V.File_Browser));
        }

        public void SetPath(string path,bool needFile )
        {
            enabled = true;
            this.needFile = needFile;
            // GetFiles and GetDirectories run before files is replaced, so a path that cannot be
            // listed throws and the previous listing stays in place.
            currentPath = new DirectoryInfo(path);
            selectIndex = -1;
            FileInfo[] fi= currentPath.GetFiles();
            DirectoryInfo[] di= currentPath.GetDirectories();
            files = new List<FileSystemInfo>();
            foreach (DirectoryInfo f in di)
                files.Add(f);
            if (needFile==true)
                foreach (FileInfo f in fi)
                    files.Add(f);
        }


        void WindowFunction(int windowID)
        {

            if (GUI.Button(rects[0], Lang.S(Lang.V.UpDirectory)))
            {
                // At a root Parent is null, so the list switches to the logical drives and
                // currentPath stays unchanged.
                if (currentPath.Parent != null)
                    SetPath( currentPath.Parent.FullName,this.needFile);
                else
                    GetDirveList();
            }

            // Deleting is offered only for a selected entry that is a file. After deleting,
            // SetPath relists and clears the selection, so selectIndex cannot point past the
            // shortened list.
            if (selectIndex>=0 && needFile && (files[selectIndex].Attributes&FileAttributes.Directory)!=FileAttributes.Directory)
            if (GUI.Button(rects[1], new GUIContent(icons.icons[(int)Icons.Index.Delete],Lang.S(Lang.V.Delete)) ))
            {
                files[selectIndex].Delete();
                SetPath( currentPath.FullName,this.needFile);
            }
            // rects[3].yMin is the row pitch: with yMin 30, row i sits at 30*i, and ten entries
            // make the content 300 tall.
            scrollPosition = GUI.BeginScrollView(rects[2], scrollPosition,
                new Rect(0, 0, 1, files.Count * rects[3].yMin));
			
			for (int i=0;i<files.Count;i++)
			{
				bool is_dir= (files[i].Attributes & FileAttributes.Directory) == FileAttributes.Directory;
				string name;
				if (is_dir)
				{
					GUI.contentColor = new Color(1,1,0);
					name = files[i].Name;
				}
				else
				{
                    name = MD5Helper.Instance().GetShortName(files[i].Name);
				}

                var r = new Rect(rects[3].xMin, rects[3].yMin * i, rects[3].width, rects[3].height);
				if (selectIndex!=i)
				{
                    if (GUI.Button(r, name))
                    {
						selectIndex = i;
                        // Selecting a row copies its displayed name into the text field, which OK
                        // passes on as word.
                        stringToEdit = name;
                    }
				}
				else
					GUI.Box(r, name);
				if (is_dir)
				{
                    Rect r2 = new Rect(rects[4].xMin, rects[4].yMin * i, rects[4].width, rects[4].height);
                        if(GUI.Button(r2, Lang.S(Lang.V.OpenDirectory)))
					   {
							SetPath( files[i].FullName,needFile);
						}
				}
				GUI.contentColor=Color.white;
			}
            GUI.EndScrollView();
            stringToEdit=GUI.TextField(rects[5], stringToEdit);
            if (GUI.Button(rects[6], Lang.S(Lang.V.OK)))
			{
				if (selectIndex<0)
				{
                    this.cbOnOK(currentPath.FullName, "", stringToEdit);
					enabled=false;
					return;
				}	
				// With needFile true, a selected directory is rejected and the window stays open.
				// Without needFile only directories are listed, so the check passes.
				if (needFile==((files[selectIndex].Attributes & FileAttributes.Directory) == FileAttributes.Directory))
				{
					return;
				}
				cbOnOK(currentPath.FullName, files[selectIndex].FullName,  stringToEdit);
				enabled=false;			
			}       
            if (GUI.Button(rects[7], Lang.S(Lang.V.Cancel)))
			{
				enabled=false;					
			}		
            GUI.DragWindow();
		}
		
		/// <summary>
		/// Replaces the listing with the drive roots and clears the selection.
		/// </summary>
		void GetDirveList()
		{
			files = new List<FileSystemInfo>();
			selectIndex = -1;
			foreach (string name in Directory.GetLogicalDrives())
            {
                files.Add(new DirectoryInfo(name));
            }
		}
		
		
		
        Vector2 scrollPosition;
        string stringToEdit = "";
        
	}
