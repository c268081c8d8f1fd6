// The level's prefabs, for every scene that shows or plays a level: "/Plane" (GroundPlane on a 10 x 10 plane mesh
// scaled to 100 x 100 cells of 1, its collider, NetworkView and LevelMainUI with the palette) and the block prefab
// templates, named as the level files name them. Art is blank.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// "/Plane" in the scene, or with asPrefab a template (NetGameUI.planePrefab); its palette window shows only where
	// levels are edited.
	static GameObject LevelPlane(bool asPrefab, bool editing)
	{
		var go = new GameObject("Plane");
		if (asPrefab)
			Engine.MakePrefab(go);
		go.transform.localScale = new Vector3(10, 1, 10);
		var mesh = new Mesh { name = "Plane" };
		mesh.vertices = new[] { new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(-5, 0, 5), new Vector3(5, 0, 5) };
		mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 };
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshCollider>();
		go.AddComponent<NetworkView>();
		GroundPlane plane = go.AddComponent<GroundPlane>();
		plane.blockNumX = 100;
		plane.blockNumY = 30;
		plane.blockNumZ = 100;
		plane.speed = 100;
		plane.minRot = -89;
		plane.maxRot = 89;
		plane.rect = R(230, 10, 100, 30);
		LevelMainUI ui = go.AddComponent<LevelMainUI>();
		ui.prefabs = BlockPrefabs();
		ui.windowRect = R(824, 50, 190, 640);
		ui.rects = new[] { R(10, 25, 170, 605), R(5, 48, 155, 44) };
		ui.enabled = editing;
		return go;
	}

	// The palette: one template per kind of block, the generator once per pickup and the birth block once per team.
	static List<GameObject> BlockPrefabs()
	{
		return new List<GameObject>
		{
			Block<Block>("Box", Lang.V.BlockDesc, new Vector3(1, 1, 1)),
			Stone("Stone", Lang.V.StoneDesc),
			Stone("Ice", Lang.V.IceBlockDesc),
			Stone("Glass", Lang.V.GlassBlockDesc),
			LightPrefab(),
			DeadZone(),
			Landmine(),
			Generator("HealthGenerator", Lang.V.HealGenerateDesc, Pickup<HealthPickup>("HealthPack")),
			Generator("EnergyGenerator", Lang.V.EnergyGenerateDesc, Pickup<EnergyPickup>("EnergyPack")),
			Door(),
			Birth("BlueBirth", Lang.V.BlueBirthDesc, Team.Blue),
			Birth("RedBirth", Lang.V.RedBirthDesc, Team.Red),
		};
	}

	// A block template: its kind, logo and description, a box collider of the given size standing on its cell (none
	// for a zero size) and the plain panel (off) unless the kind brings its own.
	static GameObject Block<T>(string name, Lang.V desc, Vector3 size, bool panel = true) where T : Block
	{
		GameObject go = Engine.MakePrefab(new GameObject(name));
		T block = go.AddComponent<T>();
		block.descEnum = desc;
		block.logo = BlankTexture(name);
		if (size != Vector3.zero)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = new Vector3(0, size.y / 2, 0);
			box.size = size;
		}
		if (panel)
		{
			BlockUI ui = go.AddComponent<BlockUI>();
			ui.windowRect = R(10, 560, 200, 70);
			ui.rects = new[] { R(10, 28, 180, 30) };
			ui.enabled = false;
		}
		return go;
	}

	static GameObject Stone(string name, Lang.V desc)
	{
		GameObject go = Block<StoneBlock>(name, desc, new Vector3(1, 1, 1));
		go.GetComponent<StoneBlock>().piecePrefab = Pieces(name + "Pieces");
		return go;
	}

	// The light: its own light and renderer, and its own panel of colour and range sliders.
	static GameObject LightPrefab()
	{
		GameObject go = Block<LightBlock>("Light", Lang.V.LightDesc, new Vector3(1, 1, 1), false);
		LightBlock light = go.GetComponent<LightBlock>();
		light.piecePrefab = Pieces("LightPieces");
		light.pointlight = go.AddComponent<Light>();
		go.AddComponent<MeshRenderer>();
		LightBlockUI ui = go.AddComponent<LightBlockUI>();
		ui.windowRect = R(10, 480, 260, 170);
		ui.rects2 = new[]
		{
			R(10, 25, 20, 24), R(10, 55, 20, 24), R(10, 85, 20, 24), R(40, 30, 200, 20),
			R(40, 60, 200, 20), R(40, 90, 200, 20), R(10, 115, 20, 24), R(40, 120, 200, 20),
		};
		ui.enabled = false;
		return go;
	}

	// The door: no collider of its own; its two leaves take the clicks and hand them to the block.
	static GameObject Door()
	{
		GameObject go = Block<Block>("Door", Lang.V.DoorDesc, Vector3.zero);
		foreach (float x in new[] { -0.25f, 0.25f })
		{
			var leaf = new GameObject(x < 0 ? "Left" : "Right");
			leaf.transform.parent = go.transform;
			leaf.transform.localPosition = new Vector3(x, 0, 0);
			BoxCollider box = leaf.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 1, 0);
			box.size = new Vector3(0.5f, 2, 0.2f);
			leaf.AddComponent<DoorCube>();
		}
		return go;
	}

	// What a breaking block falls into: pieces with rigidbodies, as PiecePool copies them.
	static GameObject Pieces(string name)
	{
		GameObject go = Engine.MakePrefab(new GameObject(name));
		for (int i = 0; i < 2; i++)
		{
			var piece = new GameObject("Piece" + i);
			piece.transform.parent = go.transform;
			piece.transform.localPosition = new Vector3(0, 0.25f + 0.5f * i, 0);
			piece.AddComponent<BoxCollider>().size = new Vector3(1, 0.5f, 1);
			piece.AddComponent<Rigidbody>();
		}
		return go;
	}

	static GameObject DeadZone()
	{
		GameObject go = Block<DeadBlock>("DeadZone", Lang.V.DeadZoneDesc, new Vector3(1, 0.2f, 1));
		go.GetComponent<BoxCollider>().isTrigger = true;
		go.GetComponent<DeadBlock>().hitBodyClips = new List<AudioClip> { SilentClip("Hit") };
		go.AddComponent<AudioSource>();
		return go;
	}

	static GameObject Landmine()
	{
		GameObject go = Block<BombBlock>("Landmine", Lang.V.Landmine, new Vector3(1, 0.2f, 1));
		go.GetComponent<BoxCollider>().isTrigger = true;
		BombBlock bomb = go.GetComponent<BombBlock>();
		bomb.explosion = Engine.MakePrefab(new GameObject("Explosion"));
		bomb.simpleExplosion = Engine.MakePrefab(new GameObject("SimpleExplosion"));
		bomb.damageRange = 3;
		return go;
	}

	static GameObject Generator(string name, Lang.V desc, GameObject product)
	{
		GameObject go = Block<GeneratorBlock>(name, desc, new Vector3(1, 1, 1));
		go.AddComponent<MeshRenderer>();
		go.GetComponent<GeneratorBlock>().prefab = product;
		return go;
	}

	// A generator's product: the root it destroys when taken, with the "pickup" child that is touched.
	static GameObject Pickup<T>(string name) where T : Pickup
	{
		GameObject go = Engine.MakePrefab(new GameObject(name));
		var pickup = new GameObject("pickup");
		pickup.transform.parent = go.transform;
		pickup.AddComponent<SphereCollider>().isTrigger = true;
		pickup.AddComponent<T>();
		return go;
	}

	// A birth block with the spawner it makes in a single game: AI robots of its team from the saved robots.
	static GameObject Birth(string name, Lang.V desc, Team team)
	{
		GameObject go = Block<BirthBlock>(name, desc, new Vector3(1, 0.2f, 1));
		go.GetComponent<BirthBlock>().team = team;
		var spawner = new GameObject(team + "RandomBirth");
		spawner.AddComponent<MeshRenderer>();
		spawner.AddComponent<RandomBirth>().team = team;
		go.GetComponent<BirthBlock>().randomBirthPrefab = Engine.MakePrefab(spawner);
		return go;
	}
}
