using UnityEngine;
using Xunit;

// The two members that the build lacked, run as the host runs the scripts.
public class BuildTests : Scene
{
	[Fact]
	public void RightClickSwitchesBazookaViewer ()
	{
		Bazooka bazooka = Add<Bazooka>(Make("Player"));
		bazooka.CamViewer = Make("CamViewer", null, false);
		Click(1);
		Assert.True(bazooka.CamViewer.active);
		Click(1);
		Assert.False(bazooka.CamViewer.active);
	}

	[Fact]
	public void EnemyCollisionKillsPlayerAndReloads ()
	{
		bool reloaded = false;
		Host.Levels[0] = () => reloaded = true;
		Transform player = Make("Player");
		PlayerHealth health = Add<PlayerHealth>(player);
		health.body = Make("Body", player).gameObject;
		health.Cam = Add<Camera>(Make("Camera", player));
		health.GuiLose = Make("GuiLose", null, false);
		Hit(health, Body("Enemy"));
		Host.Frame();
		Assert.Null(GameObject.Find("Body"));
		Assert.Null(health.Cam.transform.parent);
		Assert.True(health.GuiLose.active);
		Play(4.9f);
		Assert.False(reloaded);
		Play(0.1f);
		Assert.True(reloaded);
	}
}
