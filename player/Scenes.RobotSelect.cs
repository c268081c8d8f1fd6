// The player's RobotSelect scene: the Main Camera with SelectRobotUI and RobotAnimsUI (off until a robot shows);
// "Boards", the stand that turns on its joint, with three boards around it, each with a RobotView stand; and the
// robots ("CreatingObjs", CommonPrefabs) the stands show.
using UnityEngine;

public static partial class Scenes
{
	static void RobotSelectScene()
	{
		GameObject cam = MainCamera(new Vector3(0, 4, -14), new Vector3(0, 2, 0));
		cam.AddComponent<SelectRobotUI>().rects = new[] { R(50, 688, 100, 60), R(874, 688, 100, 60), R(412, 688, 200, 60) };
		RobotAnimsUI anims = cam.AddComponent<RobotAnimsUI>();
		anims.enabled = false;
		anims.windowRect = R(724, 100, 280, 400);
		anims.rects = new[] { R(10, 30, 260, 360), R(0, 30, 24, 24), R(30, 30, 140, 26), R(175, 30, 80, 26) };
		anims.animTex = BlankTexture("anim");
		anims.weaponTex = BlankTexture("weapon");
		anims.superTex = BlankTexture("super");
		CreatingObjs();
		CommonPrefabsObject();

		var boards = new GameObject("Boards");
		boards.AddComponent<Rigidbody>().isKinematic = true;
		boards.AddComponent<ConfigurableJoint>();
		boards.AddComponent<SphereJoint>();
		RobotViewPlatform platform = boards.AddComponent<RobotViewPlatform>();
		platform.birthPoints = new RobotView[3];
		for (int i = 0; i < 3; i++)
		{
			// Board i faces the camera when the stand has turned by i times 120 degrees.
			Quaternion turn = Quaternion.Euler(0, i * 120, 0);
			GameObject board = BoxObject("Board" + i, boards.transform, turn * new Vector3(0, 2, -5), Vector3.zero, new Vector3(6, 4, 0.2f));
			board.transform.localRotation = turn;
			board.AddComponent<Board>().index = i;
			var stand = new GameObject("RobotView" + i);
			stand.transform.parent = board.transform;
			stand.transform.localPosition = new Vector3(0, -2, -2);
			stand.AddComponent<Rigidbody>().isKinematic = true;
			stand.AddComponent<ConfigurableJoint>();
			platform.birthPoints[i] = stand.AddComponent<RobotView>();
		}
	}
}
