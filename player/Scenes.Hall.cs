// The player's Hall scene: the Main Camera with HallUI and RoomInforUI (off until Start Server). HallUI's master
// server is this machine, at port 12345 or the port in the environment variable MASTER_SERVER_PORT.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void HallScene()
	{
		GameObject cam = MainCamera(new Vector3(0, 1, -10), Vector3.zero);
		HallUI hall = cam.AddComponent<HallUI>();
		hall.masterIP = "127.0.0.1";
		int port;
		if (int.TryParse(Environment.GetEnvironmentVariable("MASTER_SERVER_PORT"), out port))
			hall.masterPort = port;
		hall.windowRect = R(62, 134, 900, 500);
		// The test line, Start Server, Refresh, the headings (name, players, map, area), the list, then the list's
		// columns, whose y is the row pitch: name, players, map, Connect (also Back, in the window), area.
		hall.rects = new[]
		{
			R(10, 460, 880, 30), R(10, 30, 200, 30), R(220, 30, 240, 30), R(10, 70, 300, 24), R(320, 70, 100, 24),
			R(430, 70, 200, 24), R(640, 70, 130, 24), R(0, 100, 900, 350), R(10, 30, 300, 28), R(320, 30, 100, 28),
			R(430, 30, 200, 28), R(780, 30, 100, 28), R(640, 30, 130, 28),
		};
		// The window, Name, its field, Players, its field, Cancel, Change, Play, Map, its field.
		RoomInforUI room = cam.AddComponent<RoomInforUI>();
		room.enabled = false;
		room.rects = new[]
		{
			R(312, 244, 400, 240), R(10, 30, 120, 30), R(140, 30, 250, 30), R(10, 70, 120, 30), R(140, 70, 250, 30),
			R(10, 190, 120, 36), R(140, 190, 120, 36), R(270, 190, 120, 36), R(10, 110, 120, 30), R(140, 110, 250, 30),
		};
	}
}
