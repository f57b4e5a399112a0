using UnityEngine;
using Xunit;

// Level flow, menus and damage, run as the host runs them.
public class LevelTests : Scene
{
	int builds;

	// Counts the loads of the level, as Unity would build its scene each time.
	void Count (int level) { Host.Levels[level] = () => builds++; }

	static GUITexture Button (string name)
	{
		GUITexture texture = Add<GUITexture>(Make(name));
		texture.enabled = false;
		return texture;
	}

	static GameObject Prefab (string tag) { return Host.Prefab(Make(tag, null, true, tag).gameObject); }

	[Fact]
	public void MainMenuLoadsNextLevelFiveSecondsAfterClick ()
	{
		GUITexture texture = Button("Play");
		MainMenu menu = Add<MainMenu>(texture.transform);
		menu.BigButton = new Texture2D();
		menu.SmalButton = new Texture2D();
		menu.guiLoading = Add<GUIText>(Make("Loading", null, false));
		menu.Nextlevel = 3;
		texture.gameObject.SendMessage("OnMouseDown");
		Assert.Same(menu.SmalButton, texture.texture);
		Assert.True(menu.guiLoading.active);
		texture.gameObject.SendMessage("OnMouseUp");
		Assert.Same(menu.BigButton, texture.texture);
		Play(4.9f);
		Assert.Equal(0, Application.loadedLevel);
		Play(0.2f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void PlayReplayPlaysAfterFiveSecondsAndReplaysAtOnce ()
	{
		Count(2);
		PlayReplay play = Add<PlayReplay>(Button("Play").transform);
		play.guiLoading = Add<GUIText>(Make("Loading", null, false));
		play.Play = true;
		play.Nextlevel = 2;
		play.gameObject.SendMessage("OnMouseDown");
		Play(4.9f);
		Assert.Equal(0, builds);
		Play(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		PlayReplay replay = Add<PlayReplay>(Button("Replay").transform);
		replay.guiLoading = Add<GUIText>(Make("Loading", null, false));
		replay.Replay = true;
		replay.gameObject.SendMessage("OnMouseDown");
		Host.Frame();
		Assert.Equal(2, builds);
		Assert.Equal(2, Application.loadedLevel);
	}

	static LevelEndController LevelEnd ()
	{
		LevelEndController level = Add<LevelEndController>(Button("Replay").transform);
		level.GuiWin = Make("GuiWin");
		level.GuiEmpty = Make("GuiEmpty", null, false);
		level.GuiLose = Make("GuiLose", null, false);
		level.GuiMisssion = Make("GuiMission");
		level.Nextlevel = 2;
		return level;
	}

	[Fact]
	public void LevelEndControllerWinsOnceTargetsAreGone ()
	{
		LevelEndController level = LevelEnd();
		Transform target = Make("Target", null, true, "Target");
		level.GuiEmpty.active = true;
		Play(1);
		Assert.False(level.GuiWin.active);
		Object.Destroy(target.gameObject);
		Play(0.04f);
		Assert.True(level.GuiWin.active);
		Play(4.9f);
		Assert.Equal(0, Application.loadedLevel);
		Play(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(level.GuiLose.active);
	}

	[Fact]
	public void LevelEndControllerLosesWhenEmptyThenReplayRestarts ()
	{
		Count(0);
		LevelEndController level = LevelEnd();
		Make("Target", null, true, "Target");
		level.GuiEmpty.active = true;
		Play(4.9f);
		Assert.False(level.GuiLose.active);
		Play(0.2f);
		Assert.True(level.GuiLose.active);
		Assert.True(level.guiTexture.enabled);
		Assert.Equal(0, Time.timeScale);
		level.gameObject.SendMessage("OnMouseDown");
		Host.Frame();
		Assert.Equal(1, builds);
		Assert.Equal(1, Time.timeScale);
	}

	static LevelMonitor Monitor ()
	{
		LevelMonitor level = Add<LevelMonitor>(Button("Replay").transform);
		level.GuiWin = Make("GuiWin");
		level.GuiLose = Make("GuiLose", null, false);
		level.GuiMission = Make("GuiMission");
		level.Nextlevel = 2;
		return level;
	}

	[Fact]
	public void LevelMonitorLosesOnFire ()
	{
		LevelMonitor level = Monitor();
		Make("Fire", null, true, "Fire");
		Host.Frame();
		Assert.True(level.GuiLose.active);
		Play(4.9f);
		Assert.Equal(1, Time.timeScale);
		Play(0.2f);
		Assert.True(level.guiTexture.enabled);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelMonitorWinsWhenTargetCountComesBack ()
	{
		Make("Target", null, true, "Target");
		LevelMonitor level = Monitor();
		Play(4.9f);
		Assert.True(level.GuiMission.active);
		Play(0.2f);
		Assert.False(level.GuiMission.active);
		Transform extra = Make("Target", null, true, "Target");
		Host.Frame();
		Assert.False(level.GuiWin.active);
		extra.active = false;
		Host.Frame();
		Assert.True(level.GuiWin.active);
		Play(4.9f);
		Assert.Equal(0, Application.loadedLevel);
		Play(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelWinControllerWinsWhenEnoughFiresStand ()
	{
		LevelWinController level = Add<LevelWinController>(Make("Level"));
		level.GuiWin = Make("GuiWin");
		level.GuiMission = Make("GuiMission");
		level.NbrOfTargetToWin = 2;
		level.Nextlevel = 2;
		Make("Fire", null, true, "Fire");
		Host.Frame();
		Assert.False(level.GuiWin.active);
		Make("Fire", null, true, "Fire");
		Host.Frame();
		Assert.True(level.GuiWin.active);
		Play(9.9f);
		Assert.True(level.GuiMission.active);
		Play(0.2f);
		Assert.False(level.GuiMission.active);
		Play(9.86f);
		Assert.Equal(0, Application.loadedLevel);
		Play(0.1f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ParachuteOpensAfterNeutralAndLosesOnTarget ()
	{
		ParachuteTrigger jumper = Add<ParachuteTrigger>(Button("Jumper").transform);
		jumper.Parachute = Make("Parachute");
		jumper.GuiLose = Make("GuiLose", null, false);
		Host.Frame();
		Assert.False(jumper.Parachute.active);
		jumper.gameObject.SendMessage("OnTriggerExit", Body("Neutral"));
		Play(1.9f);
		Assert.False(jumper.Parachute.active);
		Play(0.2f);
		Assert.True(jumper.Parachute.active);
		jumper.gameObject.SendMessage("OnTriggerEnter", Body("Target"));
		Play(1.9f);
		Assert.False(jumper.GuiLose.active);
		Play(0.2f);
		Assert.True(jumper.GuiLose.active);
		Assert.True(jumper.guiTexture.enabled);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PlayerHealthLosesOneABulletAndDiesAtZero ()
	{
		Count(0);
		Transform player = Make("Player");
		PlayerHealth health = Add<PlayerHealth>(player);
		health.Health = 2;
		health.GuiHealth = Add<GUIText>(Make("GuiHealth")).transform;
		health.body = Make("Body", player).gameObject;
		health.Cam = Add<Camera>(Make("Camera", player));
		health.GuiLose = Make("GuiLose", null, false);
		player.gameObject.SendMessage("OnTriggerEnter", Body("Bullet"));
		Host.Frame();
		Assert.Equal(" 1", health.GuiHealth.guiText.text);
		Assert.False(health.GuiLose.active);
		Assert.NotNull(GameObject.Find("Body"));
		player.gameObject.SendMessage("OnTriggerEnter", Body("Bullet"));
		Host.Frame();
		Assert.Equal(" 0", health.GuiHealth.guiText.text);
		Assert.True(health.GuiLose.active);
		Assert.Null(GameObject.Find("Body"));
		Play(5);
		Assert.Equal(1, builds);
	}

	[Fact]
	public void BarrelExplodesOnAnythingButTerrain ()
	{
		Transform barrel = Make("Barrel");
		AudioSource audio = Add<AudioSource>(barrel);
		Animation animation = Add<Animation>(barrel);
		DestructionBaril destruction = Add<DestructionBaril>(barrel);
		destruction.explosion = Prefab("Blast");
		destruction.AudioExplo = new AudioClip();
		Hit(destruction, Body("Terrain"));
		Host.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Blast"));
		Assert.Null(animation["Destruction"]);
		Hit(destruction, Body("Rock"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Blast"));
		Assert.Same(destruction.AudioExplo, audio.clip);
		Assert.True(audio.isPlaying);
		Assert.Equal(5, animation["Destruction"].speed);
		Play(0.98f);
		Assert.NotNull(GameObject.Find("Barrel"));
		Host.Frame();
		Assert.Null(GameObject.Find("Barrel"));
	}

	[Fact]
	public void ExplosionObjectsBlowUpOnBulletOrExplosionOnly ()
	{
		ExplosionObjects crate = Add<ExplosionObjects>(Make("Crate"));
		crate.explosion = Prefab("Blast");
		Hit(crate, Body("Rock"));
		Host.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Blast"));
		Collider bullet = Body("Bullet");
		bullet.transform.parent = Make("Gun");
		Hit(crate, bullet);
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Blast"));
		Assert.Null(GameObject.Find("Crate"));
		Assert.Null(bullet.transform.parent);
		ExplosionObjects onTerrain = Add<ExplosionObjects>(Make("Crate"));
		onTerrain.explosion = crate.explosion;
		onTerrain.ExplosionIfCollideWithTerrain = true;
		Hit(onTerrain, Body("Rock"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Blast").Length);
	}

	[Fact]
	public void TimingDestroyClearsEffectsAndLoosensTargets ()
	{
		Transform bomb = Make("Bomb");
		AudioSource audio = Add<AudioSource>(bomb);
		TimingDestroy timing = Add<TimingDestroy>(bomb);
		timing.Explosion = Make("Explosion", bomb).gameObject;
		timing.flame = Make("Flame", bomb).gameObject;
		timing.AudioExplo = new AudioClip();
		Play(2.9f);
		Assert.NotNull(GameObject.Find("Explosion"));
		Play(0.2f);
		Assert.Null(GameObject.Find("Explosion"));
		Assert.Null(GameObject.Find("Flame"));
		Transform wagon = Make("Wagon");
		Add<Rigidbody>(wagon).isKinematic = true;
		Transform load = Make("Load", wagon, true, "Target");
		Hit(timing, Add<SphereCollider>(load));
		Assert.Null(load.parent);
		Assert.False(wagon.rigidbody.isKinematic);
		Assert.Equal(100, load.rigidbody.mass);
		Assert.Same(timing.AudioExplo, audio.clip);
		Assert.True(audio.isPlaying);
	}
}
