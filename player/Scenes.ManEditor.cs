// The player's ManEditor scene (the robot laboratory): the Main Camera with MainUI, EditorCamera and the dialogs;
// "Building/Weapon Racks" with one rack per robot type; "CreatingObjs" with the robots; the platform the robot
// stands and is tested on; the rotate ball and the selection cube; "/Icons" and CommonPrefabs.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Where WeaponRack and MainUI put the robot's body.
	static readonly Vector3 EditorBodyAt = new Vector3(-10.92577f, -15.83789f, 62.34995f);

	static void ManEditorScene()
	{
		GameObject cam = MainCamera(EditorBodyAt + new Vector3(5, 7, 5), EditorBodyAt);
		cam.AddComponent<AudioSource>();
		MainUI ui = cam.AddComponent<MainUI>();
		ui.rects = new[]
		{
			R(10, 10, 150, 30), R(170, 10, 150, 30), R(330, 10, 150, 30), R(490, 10, 0, 0), R(900, 10, 50, 40),
			R(960, 10, 50, 40), R(0, 0, 0, 0), R(700, 10, 180, 30), R(10, 50, 100, 30),
		};
		EditorCamera orbit = cam.AddComponent<EditorCamera>();
		orbit.minDistance = 4;
		orbit.maxDistance = 30;
		orbit.distance = 10;
		orbit.speed = 5;
		orbit.rotation = new Vector2(45, -45);
		FileBrowser(cam);
		MessageDlg messageDlg = cam.AddComponent<MessageDlg>();
		messageDlg.menuRect = R(262, 234, 500, 300);
		messageDlg.enabled = false;
		QuestionDlg question = cam.AddComponent<QuestionDlg>();
		question.windowRect = R(262, 274, 500, 220);
		question.enabled = false;
		RenameDlg rename = cam.AddComponent<RenameDlg>();
		rename.enabled = false;
		rename.windowRect = R(362, 314, 300, 140);
		rename.rects = new[] { R(20, 40, 260, 30), R(20, 90, 120, 30), R(160, 90, 120, 30) };
		KeyCodeUI keys = cam.AddComponent<KeyCodeUI>();
		keys.enabled = false;
		keys.windowRect = R(362, 284, 300, 200);
		keys.rects = new[] { R(10, 80, 90, 30), R(105, 80, 90, 30), R(200, 80, 90, 30), R(105, 150, 90, 30), R(10, 30, 280, 30) };
		Message message = cam.AddComponent<Message>();
		message.rect = R(412, 580, 200, 30);
		message.clips = new[] { SilentClip("add"), SilentClip("delete") };
		cam.AddComponent<MotionBlur>().enabled = false;
		cam.AddComponent<BlurEffect>().enabled = false;

		CreateManage creating = CreatingObjs();
		IconsObject();
		CommonPrefabsObject();

		// The racks stand left of the robot as the camera first sees it, one part above the other.
		var building = new GameObject("Building");
		var racks = new GameObject("Weapon Racks");
		racks.transform.parent = building.transform;
		racks.transform.position = EditorBodyAt + new Vector3(4, 0, -4);
		WeaponRack rack = racks.AddComponent<WeaponRack>();
		Animation slide = racks.AddComponent<Animation>();
		slide.clips.Add(new AnimationClip { name = "WeaponDown", length = 0.5f });
		slide.clips.Add(new AnimationClip { name = "WeaponUp", length = 0.5f });
		rack.robTypes = new List<GameObject>();
		foreach (var type in RobotTypes)
		{
			var typeRack = new GameObject(type.name);
			RobotParts parts = creating.GetRobotParts(type.name);
			for (int i = 0; i < parts.prefabs.Count; i++)
			{
				GameObject item = BoxObject(parts.prefabs[i].name, typeRack.transform, new Vector3(0, 2.5f - i * 0.5f, 0), Vector3.zero, Vector3.one * 0.4f);
				SelectItem select = item.AddComponent<SelectItem>();
				select.createObj = parts.prefabs[i];
				select.descEnum = System.Array.Find(PartTable, p => p.name == parts.prefabs[i].name).desc;
			}
			rack.robTypes.Add(Engine.MakePrefab(typeRack));
		}
		ui.stateMgr = rack;

		// The platform the robot stands on, and the trigger over it that brings a tested robot back to the editor.
		BoxObject("Platform", null, EditorBodyAt + new Vector3(0, -3, 0), Vector3.zero, new Vector3(16, 1, 16));
		var trigger = new GameObject("PlatformTrigger");
		trigger.layer = 2;
		trigger.transform.position = EditorBodyAt;
		BoxCollider area = trigger.AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.size = new Vector3(16, 6, 16);
		trigger.AddComponent<PlatformTrigger>().enabled = false;
		var particle = new GameObject("particle");
		particle.transform.parent = trigger.transform;
		particle.SetActive(false);

		// The handles of the selected part: the rings that turn its joint, and the box around it.
		GameObject ball = new GameObject("RotateBall");
		ball.transform.position = new Vector3(0, 100000, 0);
		ball.AddComponent<RotateBall>();
		Vector3[] flat = { new Vector3(1, 0.1f, 1), new Vector3(0.1f, 1, 1), new Vector3(1, 1, 0.1f) };
		for (int i = 0; i < 3; i++)
		{
			GameObject ring = BoxObject(((RotateRing.Axis)i).ToString(), ball.transform, Vector3.zero, Vector3.zero, flat[i], false);
			ring.AddComponent<MeshCollider>();
			ring.AddComponent<RotateRing>().axis = (RotateRing.Axis)i;
		}
		GameObject cube = BoxObject("SelectCube", null, new Vector3(0, 100000, 0), Vector3.zero, Vector3.one, false);
		cube.AddComponent<SelectCube>();
	}
}
