// The player's RobotType scene: the Main Camera with RobotTypeUI, and one object per robot type, named as the
// type, that the mouse picks; its "Spotlight" shows the chosen one.
using UnityEngine;

public static partial class Scenes
{
	static void RobotTypeScene()
	{
		GameObject cam = MainCamera(new Vector3(0, 1, -10), Vector3.zero);
		cam.AddComponent<RobotTypeUI>().rects = new[] { R(20, 700, 150, 40), R(854, 700, 150, 40) };
		for (int i = 0; i < RobotTypes.Length; i++)
		{
			GameObject type = BoxObject(RobotTypes[i].name, null, new Vector3(i * 5 - 2.5f, 0, 0), Vector3.zero, new Vector3(3, 4, 3));
			type.AddComponent<SelectRobotType>().descEnum = RobotTypes[i].desc;
			var spotlight = new GameObject("Spotlight");
			spotlight.transform.parent = type.transform;
			spotlight.transform.localPosition = new Vector3(0, 5, 0);
			spotlight.AddComponent<Light>();
			spotlight.SetActive(false);
		}
	}
}
