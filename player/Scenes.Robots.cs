// The robots, for every scene that has them: the robot types, the part templates (named as the racks, RobotParts
// and the save files name them), each type's body template, "CreatingObjs" with one RobotParts holder per type,
// and the objects the robots' scripts look up by name ("/Icons", CommonPrefabs). Art is blank: a part is a box.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Every part: its name, its one GameObj kind, its description on the rack, its cost in points and, for a weapon,
	// its damage rate.
	static readonly (string name, Type kind, Lang.V desc, int points, float damage)[] PartTable =
	{
		("Arm", typeof(BodyObj), Lang.V.Can_be_used_as_arm, 10, 0),
		("Head", typeof(BodyObj), Lang.V.Head_just_like_arm, 10, 0),
		("Leg", typeof(BodyObj), Lang.V.Leg, 10, 0),
		("Shield", typeof(Shield), Lang.V.Shield_cant_be_damaged, 15, 0),
		("Sword", typeof(Sword), Lang.V.Sword_Medium_damage, 20, 1),
		("Axe", typeof(Axe), Lang.V.Axe_high_damage_can_break_shield, 25, 1.5f),
		("Hammer", typeof(Hammer), Lang.V.Hammer_low_damage, 20, 0.5f),
		("Wrench", typeof(Hammer), Lang.V.wrench, 15, 0.5f),
		("Magnet", typeof(Magnet), Lang.V.Magnet_stick_to_other_weapons, 15, 0),
		("Cannon", typeof(Cannon), Lang.V.Cannon_range_weapon, 30, 1),
		("Bow", typeof(Bow), Lang.V.Bow_Shoot_arrow_range_weapon_cost_energy, 25, 1),
		("Flamethrower", typeof(Flamethrower), Lang.V.flamethrower, 30, 1),
		("Thrust", typeof(Thrust), Lang.V.Thrust, 20, 1),
		("Dagger", typeof(Scabbard), Lang.V.Dagger_high_damage, 25, 2),
	};

	// The robot types (the names CrossScene, the racks and the save files use), what they are and the parts they
	// take. A tank drives on wheels (CarMove); a gundum walks (RobotMove).
	static readonly (string name, Lang.V desc, string[] parts)[] RobotTypes =
	{
		("tank", Lang.V.Tank, new[] { "Arm", "Head", "Shield", "Sword", "Axe", "Hammer", "Wrench", "Magnet", "Cannon", "Flamethrower" }),
		("gundum", Lang.V.Gundum, new[] { "Arm", "Head", "Leg", "Shield", "Sword", "Axe", "Magnet", "Bow", "Thrust", "Dagger" }),
	};

	// "CreatingObjs" with CreateManage; its prefabs are one RobotParts holder per robot type, named as the type.
	static CreateManage CreatingObjs()
	{
		GameObject hit = Blank("hit effect"), explosion = Blank("explosion");
		var parts = new Dictionary<string, GameObject>();
		foreach (var p in PartTable)
			parts[p.name] = PartPrefab(p.name, p.kind, p.points, p.damage, hit, explosion);
		CreateManage manage = new GameObject("CreatingObjs").AddComponent<CreateManage>();
		manage.prefabs = new List<GameObject>();
		foreach (var type in RobotTypes)
		{
			var holder = new GameObject(type.name);
			RobotParts rp = holder.AddComponent<RobotParts>();
			rp.bodyPrefab = BodyPrefab(type.name, explosion);
			rp.prefabs = new List<GameObject>();
			foreach (string name in type.parts)
				rp.prefabs.Add(parts[name]);
			manage.prefabs.Add(Engine.MakePrefab(holder));
		}
		return manage;
	}

	// A box mesh (its eight corners), for the blank art whose bounds the picking and the editor's handles use.
	static Mesh Box(Vector3 center, Vector3 size)
	{
		var mesh = new Mesh { name = "box" };
		var corners = new Vector3[8];
		for (int i = 0; i < 8; i++)
			corners[i] = center + Vector3.Scale(size / 2, new Vector3((i & 1) != 0 ? 1 : -1, (i & 2) != 0 ? 1 : -1, (i & 4) != 0 ? 1 : -1));
		mesh.vertices = corners;
		mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
		return mesh;
	}

	// A blank box object: mesh, renderer and, unless none is wanted, a box collider of the same size.
	static GameObject BoxObject(string name, Transform parent, Vector3 localPosition, Vector3 center, Vector3 size, bool collider = true)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		go.AddComponent<MeshFilter>().sharedMesh = Box(center, size);
		go.AddComponent<MeshRenderer>();
		if (collider)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
		}
		return go;
	}

	static GameObject Blank(string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		return Engine.MakePrefab(go);
	}

	// A part: it stands out from the point it is attached at along its forward axis. It waits on the Ignore Raycast
	// layer until it is attached (BasicObj.MouseDown puts it on Default), so the mouse looks through it.
	static GameObject PartPrefab(string name, Type kind, int points, float damage, GameObject hit, GameObject explosion)
	{
		GameObject go = BoxObject(name, null, Vector3.zero, new Vector3(0, 0, 0.75f), new Vector3(0.4f, 0.4f, 1.5f));
		go.layer = 2;
		go.AddComponent<AudioSource>();
		go.AddComponent<AttachObj>().points = points;
		Component part = go.AddComponent(kind);
		ObjUI ui = part is Weapon ? go.AddComponent<WeaponUI>() : go.AddComponent<ObjUI>();
		ui.enabled = false;
		ui.windowRect = R(760, 100, 220, 140);
		ui.rects = new[] { R(10, 30, 60, 40), R(80, 30, 60, 40) };
		if (ui is WeaponUI)
			((WeaponUI)ui).rects2 = new[] { R(10, 85, 50, 30), R(70, 85, 120, 30) };
		if (part is MeleeObj)
		{
			((MeleeObj)part).hitEffect = hit;
			((MeleeObj)part).damageRate = damage;
		}
		if (part is Weapon)
			((Weapon)part).damageRate = damage;
		if (part is Thrust)
		{
			// The flame or jet, on while the weapon's key is held.
			GameObject particle = BoxObject("particle", go.transform, new Vector3(0, 0, 1.5f), new Vector3(0, 0, 1), new Vector3(0.6f, 0.6f, 2), false);
			particle.layer = 2;
			if (part is Flamethrower)
			{
				particle.AddComponent<BoxCollider>().isTrigger = true;
				particle.AddComponent<Flame>();
			}
		}
		if (part is Scabbard)
		{
			// The blade that slides out of the sheath.
			GameObject cut = BoxObject("cut", go.transform, new Vector3(0, 0, 1.5f), new Vector3(0, 0, 0.5f), new Vector3(0.1f, 0.2f, 1));
			cut.layer = 2;
			cut.AddComponent<AudioSource>();
			Animation slide = cut.AddComponent<Animation>();
			slide.clips.Add(new AnimationClip { name = "dragger", length = 0.2f });
			slide.clips.Add(new AnimationClip { name = "dragger back", length = 0.2f });
			cut.AddComponent<Sword>().hitEffect = hit;
			cut.GetComponent<Sword>().damageRate = damage;
			((Scabbard)part).drawClip = SilentClip("draw");
			((Scabbard)part).backClip = SilentClip("back");
		}
		if (part is Cannon)
		{
			GameObject ball = BoxObject("CannonBall", null, Vector3.zero, Vector3.zero, Vector3.one * 0.3f, false);
			ball.AddComponent<SphereCollider>().radius = 0.15f;
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<ParticleEmitter>();
			CannonBall cb = ball.AddComponent<CannonBall>();
			cb.explosion = explosion;
			cb.simpleExplosion = Blank("simple explosion");
			cb.hitEffect = hit;
			cb.damageRange = 3;
			((Weapon)part).bulletType = Engine.MakePrefab(ball);
		}
		if (part is Bow)
		{
			GameObject arrow = BoxObject("Arrow", null, Vector3.zero, Vector3.zero, new Vector3(0.05f, 0.05f, 1));
			arrow.AddComponent<Rigidbody>();
			arrow.AddComponent<Arrow>().hitEffect = hit;
			((Weapon)part).bulletType = Engine.MakePrefab(arrow);
		}
		return Engine.MakePrefab(go);
	}

	// A robot's body: the root (BodyState, the animations and their editors, RobotMember), "Shoulder" that carries
	// the parts and turns on its joint, and "Foot" that walks or drives. The scripts name a copy "Body".
	static GameObject BodyPrefab(string type, GameObject explosion)
	{
		var body = new GameObject(type + "Body");
		body.tag = "Body";
		body.AddComponent<BodyState>();
		AnimSet anims = body.AddComponent<AnimSet>();
		anims.timeAnims = new List<TimeAnim>();
		anims.overHeatAudio = SilentClip("overheat");
		TimeAnimUI timeUI = body.AddComponent<TimeAnimUI>();
		timeUI.enabled = false;
		timeUI.rects = new[]
		{
			R(240, 620, 50, 40), R(300, 620, 50, 40), R(360, 625, 40, 30), R(400, 625, 100, 30),
			R(100, 700, 800, 20), R(0, 670, 20, 20), R(520, 625, 120, 30),
		};
		timeUI.skin = timeUI.frameSkin = timeUI.focusFrameSkin = timeUI.timeBarSkin = new GUISkin();
		AnimSetUI setUI = body.AddComponent<AnimSetUI>();
		setUI.enabled = false;
		setUI.windowRect = R(10, 100, 200, 320);
		setUI.rects = new[] { R(10, 30, 50, 40), R(70, 30, 50, 40), R(10, 80, 180, 230), R(0, 30, 170, 26), R(130, 30, 50, 40) };
		body.AddComponent<RobotMember>().explosion = explosion;
		body.AddComponent<NetworkView>().enabled = false;

		GameObject foot = BoxObject("Foot", body.transform, new Vector3(0, -1.5f, 0), Vector3.zero, new Vector3(1.2f, 2, 1.2f));
		foot.AddComponent<AudioSource>();
		foot.AddComponent<Rigidbody>().isKinematic = true;
		foot.layer = 8;
		foot.AddComponent<NetworkView>().enabled = false;
		foot.networkView.observed = foot.AddComponent<NetworkInterpolatedTransform>();
		foot.GetComponent<NetworkInterpolatedTransform>().enabled = false;
		BodyMove move;
		if (type == "tank")
		{
			CarMove car = foot.AddComponent<CarMove>();
			car.wheelFL = new GameObject("WheelFL").transform;
			car.wheelFR = new GameObject("WheelFR").transform;
			car.wheelBL = new GameObject("WheelBL").transform;
			car.wheelBR = new GameObject("WheelBR").transform;
			Transform[] wheels = { car.wheelFL, car.wheelFR, car.wheelBL, car.wheelBR };
			for (int i = 0; i < 4; i++)
			{
				wheels[i].parent = foot.transform;
				wheels[i].localPosition = new Vector3(i % 2 == 0 ? -0.7f : 0.7f, -0.7f, i < 2 ? 0.7f : -0.7f);
			}
			car.turnSpeed = 0.05f;
			move = car;
		}
		else
		{
			CharacterController controller = foot.AddComponent<CharacterController>();
			controller.radius = 0.6f;
			controller.height = 2;
			RobotMove walk = foot.AddComponent<RobotMove>();
			walk.turnSpeed = 100;
			move = walk;
		}
		move.enabled = false;
		move.cameraDisMin = 4;
		move.cameraDisMax = 20;
		move.cameraDis = 10;
		move.rect = R(10, 680, 300, 80);
		move.rects = new[]
		{
			R(20, 690, 200, 15), R(20, 710, 200, 15), R(700, 20, 300, 40), R(710, 30, 280, 15),
			R(20, 730, 200, 15), R(230, 685, 80, 20), R(230, 705, 80, 20), R(710, 50, 100, 20),
		};
		move.backTex = BlankTexture("hud");
		move.healthTex = BlankTexture("health");
		move.energyTex = BlankTexture("energy");
		move.heatTex = BlankTexture("heat");
		move.enemyBackTex = BlankTexture("enemy");

		GameObject shoulder = BoxObject("Shoulder", body.transform, Vector3.zero, Vector3.zero, new Vector3(2, 1, 1));
		shoulder.AddComponent<Rigidbody>();
		shoulder.AddComponent<ConfigurableJoint>().connectedBody = foot.rigidbody;
		shoulder.AddComponent<AttachObj>();
		shoulder.AddComponent<ShoulderObj>();
		shoulder.AddComponent<ObjUI>().enabled = false;
		shoulder.AddComponent<SphereJoint>();
		return Engine.MakePrefab(body);
	}

	// CommonPrefabs: the burning, freezing and team halo effects the robots' parts make.
	static void CommonPrefabsObject()
	{
		CommonPrefabs common = new GameObject("CommonPrefabs").AddComponent<CommonPrefabs>();
		common.bodyBurn = Blank("body burn", typeof(MeshFilter));
		common.bodyCold = Blank("body cold", typeof(MeshFilter));
		common.blueHalo = Blank("blue halo");
		common.redHalo = Blank("red halo");
	}
}
