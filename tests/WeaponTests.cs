using System;
using UnityEngine;
using Xunit;

// Weapons and their GUI, run as the host runs them.
public class WeaponTests : Scene
{
	static Rigidbody Projectile ()
	{
		Transform bullet = Make("Bullet", null, true, "Bullet");
		Host.Prefab(bullet.gameObject);
		return Add<Rigidbody>(bullet);
	}

	static int Count (string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	/// <summary>
	/// Leaves the button down after the last frame, so consecutive Hold calls read as one long
	/// press until Release.
	/// </summary>
	static void Hold (int frames)
	{
		Input.SetMouseButton(0, true);
		for (int i = 0; i < frames; i++)
			Host.Frame();
	}

	static void Release ()
	{
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	// A weapon script of that type on a player with a sound source, and the parts and GUI that it moves.
	static dynamic Weapon (Type type)
	{
		Transform player = Make("Player");
		// The AudioSource on the player is what the tests reach through weapon.audio.
		Add<AudioSource>(player);
		dynamic weapon = player.gameObject.AddComponent(type);
		weapon.projectile = Projectile();
		weapon.source = Make("Source", player);
		weapon.flash = Make("Flash", player);
		weapon.slide = Make("Slide", player);
		weapon.GuiBulet = Make("GuiBulet");
		weapon.GuiEmpty = Make("GuiEmpty");
		weapon.AudioShot = new AudioClip();
		weapon.AudioEmpty = new AudioClip();
		return weapon;
	}

	static AssaultRifle Rifle (bool reload)
	{
		AssaultRifle rifle = Weapon(typeof(AssaultRifle));
		rifle.GuiReload = Make("GuiReload", null, false);
		rifle.reload = reload;
		return rifle;
	}

	[Fact]
	public void AssaultRifleSpendsMagazineWhileFireHeld ()
	{
		AssaultRifle rifle = Rifle(false);
		Hold(20);
		// Twenty held frames fire 11 bullets, each at speed 20 on z. The ammo bar moves -0.005 per
		// shot, giving 11 × -0.005 = -0.055.
		Assert.Equal(11, Count("Bullet"));
		Assert.Equal(20, GameObject.FindGameObjectWithTag("Bullet").rigidbody.velocity.z, 4);
		Assert.Equal(-0.055f, rifle.GuiBulet.position.x, 4);
		Assert.Equal(11, rifle.countBall);
		Assert.True(rifle.GuiEmpty.active);
		// With reload false, an empty magazine shows GuiEmpty rather than the reload prompt.
		Assert.False(rifle.GuiReload.active);
	}

	[Fact]
	public void AssaultRifleReloadsEmptyMagazineOnR ()
	{
		AssaultRifle rifle = Rifle(true);
		Hold(15);
		Assert.True(rifle.GuiReload.active);
		Assert.False(rifle.GuiEmpty.active);
		Release();
		// The r key stays set after this, which the host's Reset at the start of the next test
		// clears.
		Input.SetKey("r", true);
		Host.Frame();
		Assert.Equal(0, rifle.countBall);
		Assert.False(rifle.GuiReload.active);
		// Reloading resets countBall to 0 and puts the ammo bar back at x = 0.
		Assert.Equal(0, rifle.GuiBulet.position.x);
	}

	[Fact]
	public void SlidingWeaponFiresEachFrameUntilEmpty ()
	{
		SlidingWeapon weapon = Weapon(typeof(SlidingWeapon));
		AudioSource audio = weapon.audio;
		Hold(5);
		Assert.Equal(5, Count("Bullet"));
		Assert.Equal(20, GameObject.FindGameObjectWithTag("Bullet").rigidbody.velocity.z, 4);
		Assert.Same(weapon.AudioShot, audio.clip);
		// While the button is held, the shot clip loops. Releasing turns looping off.
		Assert.True(audio.loop && audio.isPlaying);
		Release();
		Assert.False(audio.loop);
		Hold(10);
		// Ten more held frames stop at 11 bullets in all, the magazine size seen for the rifle.
		Assert.Equal(11, Count("Bullet"));
		Assert.True(weapon.GuiEmpty.active);
		Release();
		Hold(1);
		// A fresh press on an empty magazine fires nothing and swaps in the empty clip.
		Assert.Equal(11, Count("Bullet"));
		Assert.Same(weapon.AudioEmpty, audio.clip);
	}

	[Theory]
	[InlineData(typeof(AssaultRifle))]
	[InlineData(typeof(SlidingWeapon))]
	public void RefillPutsAmmoBarBack (Type type)
	{
		dynamic weapon = Weapon(type);
		weapon.reload = true;
		// Setting reloading to 1 makes the refill happen within the 11 held frames, so the count
		// and the bar are back at 0 by the end.
		weapon.reloading = 1;
		Hold(11);
		Assert.Equal(0, (float)weapon.countBall);
		Assert.Equal(0, ((Transform)weapon.GuiBulet).position.x, 4);
	}

	[Fact]
	public void FiveSevenFiresOneShotAClickUntilEmpty ()
	{
		FiveSeven pistol = Weapon(typeof(FiveSeven));
		AudioSource audio = pistol.audio;
		pistol.MaxBall = 3;
		// Each Click presses and releases over two frames, so the pistol fires once per click.
		for (int i = 0; i < 3; i++)
			Click(0);
		Assert.Equal(3, Count("Bullet"));
		Assert.Same(pistol.AudioShot, audio.clip);
		Assert.False(pistol.GuiEmpty.active);
		Click(0);
		Assert.Equal(3, Count("Bullet"));
		Assert.Same(pistol.AudioEmpty, audio.clip);
		Assert.True(pistol.GuiEmpty.active);
		// The fourth click fires nothing, and countBall stays at MaxBall (3).
		Assert.Equal(3, pistol.countBall);
	}

	static Bazooka Launcher ()
	{
		Transform player = Make("Player");
		Add<AudioSource>(player);
		Bazooka bazooka = Add<Bazooka>(player);
		bazooka.MaxMissile = 1;
		bazooka.CamViewer = Make("CamViewer", null, false);
		bazooka.GuiMissile = Add<GUIText>(Make("GuiMissile")).transform;
		bazooka.FlamCanon = Add<ParticleSystem>(Make("FlamCanon", player));
		bazooka.AudioBazoka = new AudioClip();
		bazooka.spawn = Make("Spawn", player);
		Transform missile = Make("Missile", null, true, "Missile");
		Add<Rigidbody>(missile);
		// The flame child is tagged so the launched missile's particles can be found by tag.
		Add<ParticleSystem>(Make("Flame", missile, true, "FlamMisiBazka"));
		bazooka.projectile = missile;
		Host.Prefab(missile.gameObject);
		return bazooka;
	}

	[Fact]
	public void BazookaFiredEmptyStillFlamesAndSounds ()
	{
		Bazooka bazooka = Launcher();
		Hold(1);
		Assert.True(bazooka.FlamCanon.isPlaying);
		// With no missiles picked up, a single held frame still plays the cannon flame and the
		// launch sound.
		Assert.True(bazooka.audio.isPlaying);
	}

	[Fact]
	public void BazookaPicksUpAndLaunchesMissiles ()
	{
		Bazooka bazooka = Launcher();
		GameObject player = bazooka.gameObject;
		AudioSource audio = bazooka.audio;
		Collider first = Body("Munition"), second = Body("Munition");
		player.SendMessage("OnTriggerEnter", first);
		player.SendMessage("OnTriggerEnter", second);
		Host.Frame();
		// With MaxMissile 1, only the first Munition is taken. The count stays at 1 and the second
		// pickup remains in the scene.
		Assert.Equal(1, bazooka.NbrMissile);
		Assert.Equal(" x 1", bazooka.GuiMissile.guiText.text);
		Assert.Equal(new[] { second.gameObject }, GameObject.FindGameObjectsWithTag("Munition"));

		Hold(1);
		GameObject launched = GameObject.FindGameObjectWithTag("Missile");
		Assert.True(launched.rigidbody.velocity.z > 0);
		// The launched missile is expected to have no parent and to move forward on z with its
		// flame playing.
		Assert.Null(launched.transform.parent);
		Assert.True(GameObject.FindGameObjectWithTag("FlamMisiBazka").particleSystem.isPlaying);
		Assert.True(bazooka.FlamCanon.isPlaying);
		Assert.Same(bazooka.AudioBazoka, audio.clip);
		Assert.True(audio.isPlaying);

		player.SendMessage("OnTriggerEnter", second);
		// A pickup after launch keeps the count at 1 through 245 frames, and it is expected to
		// reach 0 by frame 255.
		Play(4.9f);
		Assert.Equal(1, bazooka.NbrMissile);
		Play(0.2f);
		Assert.Equal(0, bazooka.NbrMissile);
	}

	[Fact]
	public void GuiMissileCountsFrames ()
	{
		GuiMissile counter = Add<GuiMissile>(Make("Counter"));
		counter.gui = Add<GUIText>(Make("Text")).transform;
		Play(0.06f);
		// Three frames are expected to give the text " x 3".
		Assert.Equal(" x 3", counter.gui.guiText.text);
	}

	[Fact]
	public void TestGuiSetsInsetWidth ()
	{
		GUITexture texture = Add<GUITexture>(Make("Gui"));
		Add<TestGui>(texture.transform);
		Host.Frame();
		// One frame sets the inset width to 50.
		Assert.Equal(50, texture.pixelInset.width);
	}
}
