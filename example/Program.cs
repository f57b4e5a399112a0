// Does Unity's part for one short play on the stand-in engine (stubs/UnityEngine): builds the scenes
// as the editor would, with prefabs kept out of the scene, and plays them.
using System;
using UnityEngine;

class Program
{
	static AssaultRifle rifle;
	static CarFolowAndShoot car;

	static Transform Make (string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.active = active;
		g.tag = tag;
		return g.transform;
	}

	static T Add<T> (Transform t) where T : Component { return (T)t.gameObject.AddComponent(typeof(T)); }

	// Scene 0: the menu's button and its loading text.
	static void Menu ()
	{
		Transform button = Make("PlayButton");
		Add<GUITexture>(button);
		MainMenu menu = Add<MainMenu>(button);
		menu.BigButton = new Texture2D();
		menu.SmalButton = new Texture2D();
		menu.guiLoading = Add<GUIText>(Make("Loading", null, false));
		menu.Nextlevel = 1;
	}

	// Scene 1: the player with its rifle, an enemy car that shoots, and the win rule.
	static void Level1 ()
	{
		Transform player = Make("Player");
		Add<AudioSource>(player);
		PlayerHealth health = Add<PlayerHealth>(player);
		health.body = Make("Body", player).gameObject;
		health.Health = 3;
		health.GuiHealth = Add<GUIText>(Make("GuiHealth")).transform;
		health.Cam = Add<Camera>(Make("Camera", player));
		health.GuiLose = Make("GuiLose", null, false);

		rifle = Add<AssaultRifle>(player);
		Transform bullet = Make("Bullet", null, true, "Bullet");
		rifle.projectile = Add<Rigidbody>(bullet);
		Host.Prefab(bullet.gameObject);
		rifle.source = Make("Source", player);
		rifle.flash = Make("Flash", player, false);
		rifle.slide = Make("Slide", player);
		rifle.GuiBulet = Make("GuiBulet");
		rifle.GuiEmpty = Make("GuiEmpty");
		rifle.GuiReload = Make("GuiReload", null, false);
		rifle.AudioShot = new AudioClip();
		rifle.AudioEmpty = new AudioClip();

		Transform body = Make("EnemyCar");
		body.position = new Vector3(0, 0, 80);
		Add<Rigidbody>(body);
		Add<AudioSource>(body);
		car = Add<CarFolowAndShoot>(body);
		car.player = player;
		var tires = new Transform[4];
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++) {
			wheels[i] = Add<WheelCollider>(Make("Wheel" + i, body));
			tires[i] = Make("Tire" + i, wheels[i].transform);
		}
		car.Tire01 = tires[0]; car.Tire02 = tires[1]; car.Tire03 = tires[2]; car.Tire04 = tires[3];
		car.Wheel01 = wheels[0]; car.Wheel02 = wheels[1]; car.Wheel03 = wheels[2]; car.Wheel04 = wheels[3];
		car.AxeTire01 = wheels[0].transform;
		car.AxeTire02 = wheels[1].transform;
		car.AxeCanon = Make("Canon", body);
		car.AxeShooter = Make("Shooter", car.AxeCanon);
		Transform shell = Make("Shell", null, true, "Bullet");
		Add<Rigidbody>(shell);
		Host.Prefab(shell.gameObject);
		car.Bulet = shell;
		car.SpawnBulet = new Transform[] { Make("SpawnLeft", car.AxeShooter), Make("SpawnRight", car.AxeShooter) };
		car.Fire = Make("Fire", body, false, "Fire");
		car.FlashCanon = Make("FlashCanon", car.AxeShooter, false);
		car.BarHealth = Make("BarHealth");
		Add<GUITexture>(car.BarHealth).pixelInset = new Rect { width = 512 };
		car.HitDestroy = 2;
		car.AudioCarNoisy = new AudioClip();

		LevelWinController win = Add<LevelWinController>(Make("Level"));
		win.GuiWin = Make("GuiWin");
		win.GuiMission = Make("GuiMission");
		win.NbrOfTargetToWin = 1;
		win.Nextlevel = 2;
	}

	static void Main ()
	{
		Host.Levels[1] = Level1;
		Menu();
		GameObject button = GameObject.Find("PlayButton");
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseUp");
		int frame = 0, fireFrom = 0;
		while (Application.loadedLevel != 2) {
			Host.Frame();
			frame++;
			if (Application.loadedLevel == 1 && fireFrom == 0) {
				fireFrom = frame;
				Input.SetMouseButton(0, true);
			}
			if (fireFrom > 0 && frame == fireFrom + 50) {
				Input.SetMouseButton(0, false);
				Transform missile = Make("Missile", null, true, "Missile");
				Add<Rigidbody>(missile);
				Collider hit = Add<SphereCollider>(missile);
				car.gameObject.SendMessage("OnCollisionEnter", new Collision(hit));
				car.gameObject.SendMessage("OnCollisionEnter", new Collision(hit));
			}
			if (frame % 50 == 0)
				Console.WriteLine(Application.loadedLevel != 1 ? "second " + frame / 50 + ": level " + Application.loadedLevel
					: "second " + frame / 50 + ": level 1, countBall " + rifle.countBall + ", health bar " + car.BarHealth.guiTexture.pixelInset.width + ", car on fire " + car.Fire.active);
		}
		Console.WriteLine("level " + Application.loadedLevel + " loaded");
	}
}
