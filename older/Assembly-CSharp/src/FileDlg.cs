/*
 * Browses directories in a draggable window and reports the choice through cbOnOK. SetPath lists a
 * directory, subdirectories first and then files when needFile is true, and clears the selection;
 * clicking an entry selects it and copies its shown name into the edit field. Going up from a root
 * lists the logical drives instead. OK passes the current directory, the selected entry's full
 * path or an empty string when nothing is selected, and the typed text, then hides the dialog.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class FileDlg : MonoBehaviour {
	
	public Rect windowRect;
	
	public Rect[] rects;
	
	/// <summary>
	/// Receives the current directory, the selected entry's full path or an empty string, and the
	/// edit field's text.
	/// </summary>
	public delegate void CBOnOK(string path, string filename, string word);
	
	public CBOnOK cbOnOK;
	
	private DirectoryInfo currentPath;
	
	private int selectIndex;
	
	private bool needFile;

	private List<FileSystemInfo> files;
	
	public GUISkin skin;
	
	private Icons icons;
	
	private Vector2 scrollPosition;
	
	private string stringToEdit;
	
	void OnGUI()
	{
		GUIHelper.SetMatrix(skin);
		
		windowRect = GUI.Window(7, windowRect, WindowFunction, Lang.S(Lang.V.File_Browser));
	}
	
	public void SetPath(string path, bool needFile)
	{
		enabled = true;
		
		this.needFile = needFile;

		currentPath = new DirectoryInfo(path);
		
		// -1 means nothing is selected; OK then reports only the directory and the typed text.
		selectIndex = -1;
		
		FileInfo[] fileInfo = currentPath.GetFiles();
		
		DirectoryInfo[] dirInfo = currentPath.GetDirectories();
		
		files = new List<FileSystemInfo>();
		
		foreach(DirectoryInfo d in dirInfo)
		{
			 files.Add(d);
		}
		
		if(needFile)
		{
			foreach(FileInfo f in fileInfo)
			{
				files.Add(f);
			}
		}
	}
	
	void WindowFunction(int windowID)
	{
		if(GUI.Button(rects[0], Lang.S(Lang.V.UpDirectory)))
		{
			if(currentPath.Parent != null)
			{
				SetPath(currentPath.Parent.FullName, needFile);
			}
			else
			{
				GetDirveList();
			}
		}
		
		//del button
		if(selectIndex >=0 )
		{
			// Delete appears only for a selected file in file mode; after deleting, the directory
			// is listed again so the removed entry disappears.
			if(needFile &&
				((files[selectIndex].Attributes  & FileAttributes.Directory) != FileAttributes.Directory))
			{
				if(GUI.Button(rects[1], new GUIContent(icons.icons[6], Lang.S(Lang.V.Delete))))
				{
					files[selectIndex].Delete();
					
					SetPath(currentPath.FullName, needFile);
				}
			}
		}
				
		scrollPosition = GUI.BeginScrollView(rects[2], scrollPosition, new Rect(0, 0, 1, files.Count*rects[3].yMin));
		
		for(int i= 0; i<files.Count; i++)
		{
			bool isDirectory = (
				( files[i].Attributes  & FileAttributes.Directory) == FileAttributes.Directory );
			
			string name;
			
			if(isDirectory)
			{
				GUI.contentColor = new Color(1.0F, 1.0F, 0.0F);
				
				name = files[i].Name;
			}
			else
			{
				// Files are shown by MD5Helper's short name, while directories keep their real
				// names.
				name = MD5Helper.Instance().GetShortName(files[i].Name);
			}
			
			Rect r = new Rect(rects[3].xMin, rects[3].yMin *i ,rects[3].width, rects[3].height);
			
			if(selectIndex!=i)
			{
				if(GUI.Button(r, name))
				{
					selectIndex = i;
					
					stringToEdit = name;
				}
			}
			else
			{
				GUI.Box(r, name);
			}
			
			if(isDirectory)
			{
				Rect r2 = new Rect(rects[4].xMin, rects[4].yMin *i ,rects[4].width, rects[4].height);
				
				if(GUI.Button(r2, Lang.S(Lang.V.OpenDirectory)))
				{
					SetPath(files[i].FullName, needFile);
				}
			}
			
			GUI.contentColor = Color.white;
		}
		
		GUI.EndScrollView();
		
		stringToEdit = GUI.TextField(rects[5], stringToEdit);
		
		if(GUI.Button(rects[6], Lang.S(Lang.V.OK)))
		{
			if(selectIndex < 0 )
			{
				cbOnOK(currentPath.FullName, "", stringToEdit);
				
				enabled = false;
				
				return;
			}
			
			// OK does nothing when the selection's kind does not match the mode, for example a
			// directory selected while a file is needed.
			if ( needFile == ((files[selectIndex].Attributes  & FileAttributes.Directory) == FileAttributes.Directory) )
			{
				return;
			}
			
			cbOnOK(currentPath.FullName, files[selectIndex].FullName, stringToEdit);
			
			enabled = false;
		}
		
		if(GUI.Button(rects[7], Lang.S(Lang.V.Cancel)))
		{
			enabled = false;
		}
		
		GUI.DragWindow();
	}
	
	void GetDirveList()
	{
		files = new List<FileSystemInfo>();

		selectIndex = -1;

		// Only the list changes here; currentPath stays at the root, so another Up lists the
		// drives again.
		foreach(string driv in Directory.GetLogicalDrives())
		{
			files.Add(new  DirectoryInfo(driv));
		}
		
		return;
	}
}
