// The player's NetGame scene: the Main Camera with the game's start and match timer (NetGameUI, on from the start, so
// that a joining player's clock set by the host stands), the score board (ScoreUI, off until shown), Chat,
// TransferManager and the in-game menu (off until Menu) on a NetworkView; the templates
// NetGameUI spawns by the network (the birth point and the level's plane); the robots; the default birth points;
// the dead zone under the level.
using UnityEngine;

public static partial class Scenes
{
	static void NetGameScene()
	{
		GameObject cam = MainCamera(new Vector3(0, 20, -20), Vector3.zero);
		cam.AddComponent<AudioSource>();
		cam.AddComponent<NetworkView>();
		cam.AddComponent<MotionBlur>().enabled = false;
		cam.AddComponent<BlurEffect>().enabled = false;
		ScoreUI score = cam.AddComponent<ScoreUI>();
		score.enabled = false;
		score.rects = new[]
		{
			R(112, 84, 800, 600), R(132, 154, 370, 500), R(522, 154, 370, 500), R(0, 30, 150, 26),
			R(150, 30, 50, 26), R(210, 30, 50, 26), R(270, 30, 50, 26), R(330, 30, 40, 26),
		};
		score.topRects = new[] { R(132, 94, 370, 30), R(522, 94, 370, 30) };
		cam.AddComponent<Chat>().rects = new[] { R(10, 560, 400, 30), R(10, 100, 400, 450), R(0, 15, 400, 15) };
		cam.AddComponent<TransferManager>();
		NetGameMenu menu = cam.AddComponent<NetGameMenu>();
		menu.enabled = false;
		menu.windowRect = R(412, 234, 200, 260);
		NetGameUI game = cam.AddComponent<NetGameUI>();
		game.rects = new[] { R(482, 10, 60, 30) };
		game.planePrefab = LevelPlane(true, false);
		var birth = new GameObject("NetBirthPoint");
		birth.AddComponent<NetworkView>().observed = birth.AddComponent<NetBirthPoint>();
		game.birthPrefab = Engine.MakePrefab(birth);

		CreatingObjs();
		CommonPrefabsObject();
		var births = new GameObject("DefaultBirth");
		var blue = new GameObject("Blue");
		blue.transform.parent = births.transform;
		blue.transform.position = new Vector3(-20, 2, 0);
		var red = new GameObject("Red");
		red.transform.parent = births.transform;
		red.transform.position = new Vector3(20, 2, 0);
		// Under the level: a robot that falls off dies.
		var zone = new GameObject("DeadZone");
		zone.transform.position = new Vector3(0, -30, 0);
		BoxCollider fall = zone.AddComponent<BoxCollider>();
		fall.isTrigger = true;
		fall.size = new Vector3(1000, 10, 1000);
		zone.AddComponent<DeadZone>();
	}
}
