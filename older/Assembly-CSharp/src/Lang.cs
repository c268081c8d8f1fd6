/*
 * Builds a two-language table of interface strings once, on first use, with one row per V value.
 * The constructor reads the saved language and fills every row through Fill, and S then returns
 * one cell per call. Because S reads the public type field on every call, assigning it switches
 * the language at once without rebuilding the table. Calling Instance or S the first time also
 * creates or loads the game save.
 */
using UnityEngine;
using BECodeLib;
/// <summary>
/// Lazy singleton table of interface strings. The language comes from the "/lang" entry in the game
/// save.
/// </summary>
public class Lang
{
	/// <summary>
	/// _Last_ must stay the last value, because it sets the size of the table.
	/// </summary>
	public enum V
	{
		/// <summary>
		/// Each value's integer is its row index, starting at 0 for single_game. Any value added
		/// here needs a matching Fill call in the constructor.
		/// </summary>
		single_game,single_game_Desc,
		multi_game,multigame_Desc,
		robot_editor,robot_editor_Desc,
		level_editor,level_editor_Desc,
		Language,Language_Desc,Quit,Click_Wall,Back,Next,
		
		SelectLevel,
		Or_Load_Your_Own_Level,
		At_least_ONE_Buildling,
		Not_enough_points,
		Play,
		
		Points,
		Towers,
		Delete,
		Health,
		
		At_least_ONE_Buildling_at_left_side,
		
		Save,
		Load,
		
		Enemy_Side,
		Player_Side,
		Select_Tower_from_Tower_window, 
		You_can_only_plant_towers_on_your_side_in_Game_model,
		When_you_finish_click_Play,
		You_have_limit_points_to_buy_towers,
		Destroy_enemy_Core_Tower_to_win,
		
		File_Browser,
		UpDirectory,
		OpenDirectory,
		OK,
		Cancel,
		
		Game_Menu,
		Change_Suit,
		Close,
		Edit_physics_part,
		Edit_Animation,
		Attach_3d_Models,
		Test_your_design,
		
		you_should_delete_some_weapons,
		You_need_this_to_buy_body_parts,
		/// <summary>
		/// Several values can share a line. Only their order matters, because that order gives each
		/// value its row number.
		/// </summary>
		You_Win  , You_Lose,
		You_win_Go_to_next_level, You_lose_try_again,
		Menu,
		Back_to_Main_Menu,
		
		Animations,
		Add_Animation,
		AnimEditor,
		Play_Animation,
		button_to_Play_this_anim_in_game,
		
		Axe_high_damage_can_break_shield,
		Bow_Shoot_arrow_range_weapon_cost_energy, 
		Cannon_range_weapon,
		Can_be_used_as_arm, 
		Hammer_low_damage,
		Magnet_stick_to_other_weapons,
		Shield_cant_be_damaged,
		Head_just_like_arm,
		Sword_Medium_damage,
		Dagger_high_damage,
		
		Rot, Add_Joint,RemoveJoint, Change,
		
		Delay,
		Damage,
		Num,
		Up,Dn,Lf,Rt,
		_3DModel
		
		
		, Press_any_key, MouseLeft, MouseRight, MouseMiddle, KeyCode_Record, Key
		, Super, SuperDesc
		, Suicide, SuicideDesc
		, NetWork, Start_Server, Refresh_available_Servers
		, Name, Players, Map, Connect,Score,Kill,Death,Ping
		, ChangeName
		, GameRoom
		, noname,
		
		BlockDesc, IceBlockDesc, BlueBirthDesc
		, RedBirthDesc, GlassBlockDesc,DoorDesc,StoneDesc
		, LightDesc
		, StairDesc
		, HealGenerateDesc
		, EnergyGenerateDesc
		, PillarDesc
		, FenceDesc
		, DeadZoneDesc, Turn,
		
		/// <summary>
		/// These are the last rows before _Last_, so a value added after D still gets a row as long
		/// as it goes before _Last_.
		/// </summary>
		R,G,B,D,
		/// <summary>
		/// _Last_ itself has no row, so S(V._Last_) indexes one past the table and throws.
		/// </summary>
		_Last_
		
	}
	static Lang instance;
	/// <summary>
	/// Each row is a two-element array, English first and Chinese second, as built by Fill.
	/// </summary>
	string[][] sentances;
	/// <summary>
	/// The ordinal of each language is the column index in every row. Adding a third language would
	/// mean every Fill call has to supply a third string, or S indexes past the end of a row.
	/// </summary>
	public enum LanguageType
	{
		English,
		Chinese_Simplified
	}
	/// <summary>
	/// This is set once from the save in the constructor, and S reads it on each lookup.
	/// </summary>
	public LanguageType type;
	Lang ()
	{
		// Each V gets a row {English, Chinese}, and the column is chosen by LanguageType. Any V
		// never passed to Fill leaves its row null, so S throws for it.
		sentances = new string[(int)V._Last_][];
		// This makes sure the save exists before "/lang" is read. On a first run, the save is
		// created with lang 0, so the table starts in English.
		GameSave.Instance ();
		BECode b = GameSave.Instance().be;
		// FindNode moves the save's focus to "/lang", and the following Read takes its value from
		// that focused node.
		b.FindNode ("/lang");
		int lang = 0;
		// A saved value outside 0 and 1 still casts to LanguageType, but S would then throw
		// because each row has only two entries.
		b.Read<int>(ref lang);
		// The saved integer maps to the order of LanguageType: 0 is English and 1 is
		// Chinese_Simplified.
		type = (LanguageType)lang;
		
		// The order of the Fill calls does not matter, since each row is indexed by its enum
		// value.
		Fill (V.single_game,
		"Single Game","单人游戏");
		Fill (V.single_game_Desc,
		"Play Single Game,include official levels and your custom levels","单人游戏,包括官方提供的关卡和用户自定义关卡");
		Fill (V.multi_game,
		"Multiple Game","联网对战");
		Fill (V.multigame_Desc,
		"Play Multiple Game with other players","多人游戏模式");
		Fill (V.robot_editor,
		"Robot Laboratory","机器人工厂");
		Fill (V.robot_editor_Desc,
		"Design your own robot here,design what it look like and design some Martial arts"
		,"设计你自己的机器人,设计它的结构和动作");
		Fill (V.level_editor,
		"Level Design","关卡设计");
		Fill (V.level_editor_Desc,
		"Design your own Levels,you can then play it in Single Game"
		,"设计你自己的关卡,你之后可以在单人游戏中玩这些关卡");
		Fill (V.Language,
		"English","中文");
		Fill (V.Language_Desc,
		"Change Language","修改语言");
		Fill (V.Quit,
		"Quit","退出");
		Fill (V.Click_Wall,
		"Click the Wall to change Robot","点击墙壁更换机器人");
		Fill (V.Back,
		"Back","后退");
		Fill (V.Next,
		"Play","下一步");
		Fill (V.SelectLevel,
		"Select Level","选关");
		Fill (V.Or_Load_Your_Own_Level,
		"Or Load Your Own Level","或打开你自己的关卡");
		Fill (V.At_least_ONE_Buildling,
		"At least ONE Buildling","至少一个建筑");
		Fill (V.Not_enough_points,
		"Not enough points","点数不足");
		Fill (V.Play,
		"Play","开始");
		
		Fill (V.Points,
		"Points:","点数:");
		Fill (V.Towers,
		"Towers","建筑物");
		Fill (V.Delete,
		"Delete","删除");
		Fill (V.Health,
		"Health:","血:");
		
		Fill (V.At_least_ONE_Buildling_at_left_side,
		"At least ONE Buildling\nat left side","左边至少要一个建筑");
		Fill (V.Load,
		"Load","载入");
		Fill (V.Save,
		"Save","保存");
		
		Fill (V.Enemy_Side,
		"Enemy Side","敌方");
		Fill (V.Player_Side,
		"Player Side","本方");
		Fill (V.Select_Tower_from_Tower_window,
		"Select Tower from the Tower window,then click the ground to plant it",
		"从建筑物窗口选择建筑，点击地面摆放");
		
		Fill (V.You_can_only_plant_towers_on_your_side_in_Game_model,
		"You can only plant towers on your side in Game model",
		"游戏模式只可以在本方摆放建筑");
		
		Fill (V.When_you_finish_click_Play,
		"When you finish,click the Play Button to start game",
		"布局完成后,点击开始按钮游戏");
		
		Fill (V.You_have_limit_points_to_buy_towers,
		"You have limit points to buy towers or give addition lifes to your robot in the Core  Tower"
		,"购买建筑和额外声明的\"点数\"是有限的");
		
		Fill (V.Destroy_enemy_Core_Tower_to_win,
		"Destroy enemy Core Tower to win","摧毁敌方核心塔胜利");
		
		Fill (V.File_Browser,
		"File Browser","浏览文件");
		Fill (V.UpDirectory,
		"Up","上一层");
		Fill (V.OpenDirectory,
		"Open","打开");
		Fill (V.OK,
		"OK","确定");
		Fill (V.Cancel,
		"Cancel","取消");
		
		Fill (V.Game_Menu,
		"Game Menu","游戏菜单");
		Fill (V.Change_Suit,
		"Change Suit","更换套装");
		Fill (V.Close,
		"Close","关闭");
		Fill (V.Edit_physics_part,
		"Edit Physics Part","编辑物理部分");
		Fill (V.Edit_Animation,
		"Edit Animation","编辑动画");
		Fill (V.Attach_3d_Models,
		"Attach 3d models","附加装饰物");
		Fill (V.Test_your_design,
		"Test your design","测试你的设计");
		
		
		Fill (V.you_should_delete_some_weapons,
		"not enough points,you should delete some weapons and try again",
		"点数不足，删除一些物体再试");
		Fill (V.You_need_this_to_buy_body_parts,
		"You need this to buy body parts",
		"用来买身体部件");
		Fill(V.You_Win  ,
		"You Win!!!","胜利!!!");
		Fill(V.You_Lose ,
		"You Lose!","失败!");
		Fill(V.You_win_Go_to_next_level, 
		"You win!!! Go to next level",
		"胜利,继续下一关");
		Fill(V.You_lose_try_again,
		"You lose,try again!",
		"失败，重试");
		Fill(V.Menu,
		"Menu","菜单");
		Fill(V.Back_to_Main_Menu,
		"Back to Main Menu?",
		"回到主菜单?");
		
		Fill(V.Animations,
		"Animations","动画列表");
		Fill(V.Add_Animation,
		"Add Animation","添加动画");
		Fill(V.AnimEditor,
		"Animation Editor","动画编辑");
		Fill(V.Play_Animation,
		"Play Animation","播放");
		Fill(V.button_to_Play_this_anim_in_game,
		"Button to Play this anim in game","在游戏中播放动画的按键");
		
		Fill (V.Axe_high_damage_can_break_shield,
		"Axe,high damage,can break shield","斧子,高伤害");
		Fill (V.Bow_Shoot_arrow_range_weapon_cost_energy,
		"Bow,Shoot arrow,range weapon,cost energy",
		"弓,远程,耗能");
		
		Fill (V.Cannon_range_weapon,
		"Cannon,range weapon,fire explosive cannonball,cost energe",
		"火炮,发射炮弹,耗能");
		Fill (V.Can_be_used_as_arm,
		"Can be used as arm or leg,can be damaged by weapon",
		"可以作为胳膊或腿,会被武器伤害");
		Fill (V.Hammer_low_damage,
		"Hammer,low damage,can stun enemy,break shield and magnet",
		"锤,低伤害,可以打晕敌人,无视盾牌和磁铁");
		Fill (V.Magnet_stick_to_other_weapons,
		"Magnet,stick to other weapons when hit",
		"磁铁,吸住碰到的武器");
		
		Fill (V.Shield_cant_be_damaged,
		"Shield,can't be damaged,except axe and hammer",
		"盾,只能被锤伤害");
		Fill (V.Head_just_like_arm,
		"Head,just like arm and leg,can be damaged by weapon",
		"头部,和胳膊一样,会被武器伤害");
		Fill (V.Sword_Medium_damage,
		"Sword,Medium damage,can cut joint",
		"剑,中等伤害,可以切割关节");
		Fill (V.Dagger_high_damage,
		"Dagger,high damage,cut body easy",
		"匕首,高伤害,快速切割关节");
		Fill (V.Rot,
		"Rot","角度");
		
		Fill (V.Add_Joint,
		"Add Joint,joint can ajust in Animation Editor Model",
		"添加关节,动画编辑模式可调节关节");
		
		Fill (V.RemoveJoint, "Remove Joint", "去掉关节");
		
		Fill (V.Change,
		"Change" ,"更改");
		
		Fill (V.Delay,
		"Delay", "延迟");
		Fill (V.Damage,
		"Damage", "伤害");
		Fill (V.Num,
		"Num", "总数");
		
		Fill (V.Up,
		"Up", "上");
		Fill (V.Dn,
		"Dn", "下");
		Fill (V.Lf,
		"Lf", "左");
		Fill (V.Rt,
		"Rt", "右");
		
		Fill (V._3DModel,
		"3D Model", "3D模型");
		Fill (V.Press_any_key,
		"Press any key or select the mouse button below", 
		"按任意键或者选择下面的鼠标键");
		
		Fill (V.MouseLeft,
		"Left", "左键");
		Fill (V.MouseRight,
		"Right", "右键");
		Fill (V.MouseMiddle,
		"Middle", "中键");
		
		Fill (V.KeyCode_Record,
		"KeyCode Record", "记录按键");
		Fill (V.Key,
		"Key:", "按键:");
		Fill (V.Super,
		"SuperTime", "必杀技");
		// The three English literals are joined into one string before Fill stores it.
		Fill (V.SuperDesc,
		"During Super Time,you have super" +
		" Damage and won't be hit by enemy,won't get over heat," +
		"need plenty of energy", 
		"必杀技,攻击力增强,无敌,关节不会过热,需要很多能量");
		
		Fill (V.Suicide,
		"Suicide", "自爆");
		
		Fill (V.SuicideDesc,
		"If your arms are all cut off,use this to end yourself",
		"当胳膊全部被人切断时,自我了断");
		Fill (V.NetWork,
		"Game Hall", "游戏大厅");
		Fill (V.Start_Server,
		"Start Server", "创建房间");
		Fill (V.Refresh_available_Servers,
		"Refresh Servers","刷新服务器列表");
		Fill (V.Name,
		"Name", "名称");
		Fill (V.Players,
		"Players","人数");
		Fill (V.Map,
		"Map","地图");
		Fill (V.Connect,
		"Connect","加入");
		Fill (V.Score,
		"Score","得分");
		Fill (V.Kill,
		"Kill","杀敌");
		Fill (V.Death,
		"Death","死亡");
		Fill (V.Ping,
		"Ping","延迟");
		Fill (V.ChangeName,
		"Change Name","改名");
		Fill (V.GameRoom,
		"Game Room","房间");
		Fill (V.noname,
		"noname","未命名");
		
		Fill (V.BlockDesc,
		"Metal box","铁箱子");
		Fill (V.IceBlockDesc,
		"Ice block,Can break","冰块,可击碎");
		Fill (V.BlueBirthDesc,
		"Blue Team Birth Point","蓝队出生点");
		Fill (V.RedBirthDesc,
		"Red Team Birth Point","红队出生点");
		Fill (V.GlassBlockDesc,
		"Glass,Can break","玻璃,可击碎");
		Fill (V.DoorDesc,
		"Door","门");
		Fill (V.StoneDesc,
		"Stone Block,Can break","石头,可击碎");
		Fill (V.LightDesc,
		"A Light,give light to other things,can change color,Can break",
			"灯管,照明,可改变颜色,可击碎");
		Fill (V.StairDesc,
		"Stair","楼梯");
		Fill (V.HealGenerateDesc,
		"Health powerup generator","血包产生器");
		Fill (V.EnergyGenerateDesc,
		"Energy powerup generator","能量包产生器");
		Fill (V.PillarDesc,
		"Pillar,Can break", "石柱,可击碎");
		Fill (V.FenceDesc,
		"Metal Fence", "铁栅栏");
		Fill (V.DeadZoneDesc,
		"Nail plate,damage robot", "钉板,不要踩到");
		Fill (V.Turn,
		"Turn", "旋转");
		
		// These colour and distance labels are single letters in English, so they fit narrow
		// controls.
		Fill (V.R, "R", "红");
		Fill (V.G, "G", "绿");
		Fill (V.B, "B", "蓝");
		Fill (V.D, "D", "距");
		
	}
	
	
	/// <summary>
	/// The table is created on the first call and reused afterwards, so the save is read only once
	/// for the language.
	/// </summary>
	public static Lang Instance()
	{
		if(instance == null)
		{
			instance = new Lang();
		}
		return instance;
	}
	
	/// <summary>
	/// S goes through Instance, so callers never need to create the table first. For example, with
	/// type Chinese_Simplified (1), S(V.OK) returns sentances[(int)V.OK][1], the second string
	/// given to Fill(V.OK, …).
	/// </summary>
	public static string S(V index)
	{
		Lang ins= Instance();
		
		// Looks up the row by enum and the column by the current language.
		return ins.sentances[(int)index][(int)ins.type];
	}
	
	/// <summary>
	/// A second Fill for the same value replaces its row, so the last call wins. The argument order
	/// has to match LanguageType, with English at 0 and Chinese at 1.
	/// </summary>
	void Fill(V index,string en , string cn)
	{
		sentances[(int)index] = new string[]{en,cn};
	}
}
