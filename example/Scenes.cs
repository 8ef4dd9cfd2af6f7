using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's three scenes, built in code as the engine would load them, with placeholder art.
/// </summary>
public static class Scenes
{
	/// Registers the scenes in build order.
	public static void Register()
	{
		// The list order sets the scene indexes: 0 is game, 1 is gameOver and 2 is gameVictory, as
		// the tests load them.
		Engine.scenes = new List<(string, Action)> { ("game", Game), ("gameOver", GameOver), ("gameVictory", GameVictory) };
	}

	static GameObject Make(string name, Vector3 localPosition, Transform parent = null)
	{
		var go = new GameObject(name);
		// Setting the parent keeps the world position, so the local position must be set after it
		// to be relative to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static Animation Clips(GameObject go, params (string name, float length)[] clips)
	{
		var animation = go.AddComponent<Animation>();
		foreach (var clip in clips)
		{
			animation.AddClip(new AnimationClip { name = clip.name, length = clip.length }, clip.name);
		}
		return animation;
	}

	static void Ads() => Make("AdMobUIManager", Vector3.zero).AddComponent<AdMobUIManager>();

	static void Game()
	{
		Ads();
		// The box is 1 high around y -5.56, so its top is at -5.06, the height the player stands
		// at. It spans x -90.5 to -30.5 and z -192.4 to -132.4.
		Make("Ground", new Vector3(-60.5f, -5.56f, -162.4f)).AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);
		GameObject crate = Make("Crate", new Vector3(-55.5f, -4.56f, -167.4f));
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();

		GameObject player = Make("FPS Player Mobile", new Vector3(-60.5f, -5.06f, -185f));
		Transform cam = Make("Main Camera", new Vector3(0, 1.6f, 0), player.transform).transform;
		TextMesh ammo = Make("AmmoText", new Vector3(0.4f, 0.3f, 1), cam).AddComponent<TextMesh>();
		GameObject crosshair = Make("Crosshair", new Vector3(0, 0, 1), cam);
		crosshair.AddComponent<Renderer>();

		var bullet = Make("Bullet", Vector3.zero).AddComponent<M_RegularBullet>();
		// Mask 1 selects layer 0, which every object built here keeps.
		bullet.bulletInfo.layerMask = 1;
		// The impact is wired into the bullet before either is taken out of the scene as a prefab.
		bullet.handleImpact.impactObj = Engine.Prefab(Make("Impact", Vector3.zero)).transform;
		Engine.Prefab(bullet.gameObject);
		Transform flash = Engine.Prefab(Make("MuzzleFlash", Vector3.zero)).transform;
		// Indexes 0 and 1 are the ones switch by number uses. The magazine and reserve sizes give
		// the HUD "Bullets: 65/350" and "Bullets: 12/60".
		Gun("rifle", 0, 65, 350, cam, ammo, crosshair, bullet.transform, flash);
		Gun("pistol", 1, 12, 60, cam, ammo, crosshair, bullet.transform, flash);

		var gui = Make("GUI", Vector3.zero).AddComponent<guiController>();
		gui.redBg = new Texture { name = "redBg" };
		gui.blackBg = new Texture { name = "blackBg" };
		gui.startStyle = new GUIStyle { name = "start" };

		GameObject blood = Engine.Prefab(Make("Blood", Vector3.zero));
		GameObject fat = Zombie("zombie_fat", "walk1", "attack1");
		fat.AddComponent<Enemys>().bloodObj = blood;
		Make("EnemySpawn", new Vector3(-50.5f, -4.06f, -162.4f)).AddComponent<EnemySpawn>().m_enemy = fat;
		GameObject regular = Zombie("zombie_regular", "walk1", "attack2");
		regular.AddComponent<Enemys1>().bloodObj = blood;
		Make("EnemySpawn1", new Vector3(-70.5f, -4.06f, -162.4f)).AddComponent<EnemySpawn1>().m_enemy = regular;
		GameObject strong = Zombie("zombie_strong", "walk2", "attack2");
		strong.AddComponent<Enemys2>().bloodObj = blood;
		Make("EnemySpawn2", new Vector3(-60.5f, -4.06f, -152.4f)).AddComponent<EnemySpawn2>().m_enemy = strong;
	}

	/// <summary>
	/// Both guns share one ammo text, crosshair, bullet prefab and muzzle flash.
	/// </summary>
	static void Gun(string name, int index, int bulletsPerMag, int bulletsTotal, Transform cam, TextMesh ammo, GameObject crosshair, Transform bullet, Transform flash)
	{
		GameObject go = Make(name, new Vector3(0.3f, -0.3f, 0.5f), cam);
		GameObject model = Make(name + " model", Vector3.zero, go.transform);
		// The Reload (1.5 s) and MoveIn/MoveOut (0.5 s) lengths are the times the tests wait
		// before the gun acts again.
		Clips(model, ("Fire", 0.1f), ("Reload", 1.5f), ("MoveIn", 0.5f), ("MoveOut", 0.5f));
		go.AddComponent<AudioSource>();
		var gun = go.AddComponent<Gun_Regular>();
		gun.weaponFPSObj.name = name;
		gun.weaponFPSObj.index = index;
		gun.weaponAnimObj.animObj = model;
		gun.simpleSpring.springObj = model.transform;
		Gun_Regular.WeaponInfo info = gun.weaponInfo;
		// Each gun starts with a full magazine.
		info.bulletCounter = info.bulletsPerMag = bulletsPerMag;
		info.bulletsTotal = bulletsTotal;
		info.bullet = bullet;
		info.muzzleFlash = flash;
		info.muzzleObj = Make(name + " muzzle", new Vector3(0, 0, 0.6f), model.transform).transform;
		info.camObj = cam;
		info.ammoCountTxt = ammo;
		info.reloadSFX = new AudioClip { name = name + " reload" };
		info.crosshair = new Material { name = name + " crosshair" };
		info.crosshairObj = crosshair;
	}

	/// A zombie prefab: the root moves and collides, its first child is the model.
	static GameObject Zombie(string name, string walk, string attack)
	{
		GameObject root = Make(name, Vector3.zero);
		root.AddComponent<CharacterController>();
		var agent = root.AddComponent<NavMeshAgent>();
		agent.speed = 1;
		// The zombie stops 1.2 short of its goal, so the tests expect it to end under 1.8 from the
		// player.
		agent.stoppingDistance = 1.2f;
		// The model must be the first child, since the tests read its animation through
		// GetChild(0).
		Clips(Make(name + " model", Vector3.zero, root.transform), ("idle", 1), (walk, 1), (attack, 1), ("hit", 0.5f));
		// Spawners clone this prefab; the prefab itself is out of the running scene.
		return Engine.Prefab(root);
	}

	static void GameOver()
	{
		Ads();
		Make("AdsController", Vector3.zero).AddComponent<AdsController>();
	}

	static void GameVictory()
	{
		Ads();
		var win = Make("winController", Vector3.zero).AddComponent<winController>();
		win.winPic = new Texture { name = "winPic" };
		win.startStyle = new GUIStyle { name = "start" };
		win.exitStyle = new GUIStyle { name = "exit" };
	}
}
