/// <summary>
/// Shared enums for object kinds, GUI.Window IDs, network groups and teams, where Blue is 0 and Red
/// is 1.
/// </summary>
public enum GameObjType{
	Body,Sword,Arrow,Axe,Shield,Magnet,Hammer,CannonBall,Ground
}
enum WindowID{
	ObjUI,AnimSet,TimeAnim,Anims,MainMenu,KeyCode,SubMesh,File,Suit,
	Buliding,RobotAnims,LevelObj,InGame,NetGame,Question,GameOver,Net,
	Area,Difficult
};

enum NetworkGroup{
    Basic,
    Body,
    GroundPlane,
};
public enum Team{
	Blue, Red, T2, T3, T4, T5, T6, T7
}
