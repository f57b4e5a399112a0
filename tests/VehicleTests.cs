using System;
using UnityEngine;
using Xunit;

// Vehicles and moving objects, run as the host runs them.
public class VehicleTests : Scene
{
	// A car script of that type on a body with four wheels, a tire on each; the first two wheels steer.
	static dynamic Car (Type type, Transform player)
	{
		// The car transform carries the Rigidbody and AudioSource that the script uses, and the
		// script is added by runtime type so both car scripts share this setup.
		Transform body = Make("Car");
		Add<Rigidbody>(body);
		Add<AudioSource>(body);
		dynamic car = body.gameObject.AddComponent(type);
		var tires = new Transform[4];
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++) {
			wheels[i] = Add<WheelCollider>(Make("Wheel" + i, body));
			// Each tire is parented under its wheel, so turning a wheel's transform carries its
			// tire with it.
			tires[i] = Make("Tire" + i, wheels[i].transform);
		}
		car.player = player;
		car.Tire01 = tires[0]; car.Tire02 = tires[1]; car.Tire03 = tires[2]; car.Tire04 = tires[3];
		car.Wheel01 = wheels[0]; car.Wheel02 = wheels[1]; car.Wheel03 = wheels[2]; car.Wheel04 = wheels[3];
		// The steering axes are the transforms of the first two wheels themselves, which is why
		// the tests read the steering yaw from Wheel01 and Wheel02.
		car.AxeTire01 = wheels[0].transform;
		car.AxeTire02 = wheels[1].transform;
		// Fire starts inactive so that a hit can be detected by its becoming active.
		car.Fire = Make("Fire", null, false);
		return car;
	}

	static float Yaw (Transform t) { return t.localRotation.eulerAngles.y; }

	[Fact]
	public void CarFolowDrivesAndSteersTowardPlayerInRange ()
	{
		Transform player = Make("Player");
		player.position = new Vector3(10, 0, 0);
		CarFolow car = Car(typeof(CarFolow), player);
		// Play(0.06f) runs three frames, after which the test expects the first tire to have
		// rolled 30 degrees about x.
		Play(0.06f);
		Assert.Equal(30, car.Tire01.localRotation.eulerAngles.x, 2);
		Play(0.3f);
		Assert.All(new[] { car.Wheel01, car.Wheel02, car.Wheel03, car.Wheel04 }, w => Assert.Equal(20, w.motorTorque));
		// With the player at x = 10, both steering axes are expected to sit at 45 degrees, and at
		// 315 degrees once the player moves to x = -10.
		Assert.Equal(45, Yaw(car.AxeTire01), 2);
		Assert.Equal(45, Yaw(car.AxeTire02), 2);
		player.position = new Vector3(-10, 0, 0);
		Play(0.3f);
		Assert.Equal(315, Yaw(car.AxeTire01), 2);
		player.position = new Vector3(0, 0, 100);
		// Moving the player 100 units ahead puts it out of range, and a single frame is enough to
		// cut the torque on all four wheels.
		Host.Frame();
		Assert.All(new[] { car.Wheel01, car.Wheel02, car.Wheel03, car.Wheel04 }, w => Assert.Equal(0, w.motorTorque));
	}

	[Fact]
	public void CarFolowStopsOnMissile ()
	{
		CarFolow car = Car(typeof(CarFolow), Make("Player"));
		Host.Frame();
		// Hit delivers OnCollisionEnter from a body tagged Missile straight to the car, so the
		// checks after it run without an extra frame.
		Hit(car, Body("Missile"));
		Assert.Equal(0, car.Wheel01.motorTorque);
		Assert.True(car.Fire.active);
		Assert.False(car.enabled);
	}

	static CarFolowAndShoot Shooter (Transform player)
	{
		CarFolowAndShoot car = Car(typeof(CarFolowAndShoot), player);
		// AxeShooter is a child of AxeCanon, which is a child of the car. The spawn points are
		// placed after they are parented, so x = -1 and x = 1 are world positions.
		car.AxeCanon = Make("Canon", car.transform);
		car.AxeShooter = Make("Shooter", car.AxeCanon);
		Transform shell = Make("Shell", null, true, "Shell");
		Add<Rigidbody>(shell);
		// Bulet is the registered prefab of a Shell-tagged body, so fired shells can be counted by
		// their tag.
		car.Bulet = Host.Prefab(shell.gameObject).transform;
		car.SpawnBulet = new[] { Make("Spawn0", car.AxeShooter), Make("Spawn1", car.AxeShooter) };
		car.SpawnBulet[0].position = new Vector3(-1, 0, 0);
		car.SpawnBulet[1].position = new Vector3(1, 0, 0);
		car.FlashCanon = Make("Flash", null, false);
		car.BarHealth = Make("BarHealth");
		Add<GUITexture>(car.BarHealth);
		// HitDestroy = 4 sets the number of missile hits the last test applies before the car is
		// disabled. ShootCadency = 3 governs the spacing of shots in the firing test.
		car.HitDestroy = 4;
		car.ShootCadency = 3;
		return car;
	}

	[Fact]
	public void CarFolowAndShootFiresFromEachSpawnInTurn ()
	{
		Transform player = Make("Player");
		player.position = new Vector3(0, 0, 80);
		CarFolowAndShoot car = Shooter(player);
		// Two frames pass with no shell yet but the muzzle flash already on. The third frame
		// spawns the first shell at Spawn0 (x = -1), moving toward the player at +z.
		Play(0.04f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Shell"));
		Assert.True(car.FlashCanon.active);
		Host.Frame();
		GameObject first = GameObject.FindGameObjectWithTag("Shell");
		Assert.Equal(-1, first.transform.position.x, 2);
		Assert.True(first.rigidbody.velocity.z > 0);
		// Three frames later a second shell is expected at Spawn1 (x = 1), so the spawn points are
		// used in turn.
		Play(0.06f);
		GameObject[] shells = GameObject.FindGameObjectsWithTag("Shell");
		Assert.Equal(2, shells.Length);
		Assert.Equal(1, shells[1].transform.position.x, 2);
	}

	[Fact]
	public void CarFolowAndShootStopsOutOfRangeAndAfterHitDestroyMissiles ()
	{
		Transform player = Make("Player");
		CarFolowAndShoot car = Shooter(player);
		WheelCollider[] wheels = { car.Wheel01, car.Wheel02, car.Wheel03, car.Wheel04 };
		Host.Frame();
		// At z = 60 the player is out of range, and the expected torque drops to 0.
		player.position = new Vector3(0, 0, 60);
		Host.Frame();
		Assert.All(wheels, w => Assert.Equal(0, w.motorTorque));
		player.position = new Vector3(0, 0, 0);
		Host.Frame();
		Collider missile = Body("Missile");
		Hit(car, missile);
		Hit(car, missile);
		// After two of the four hits the health bar inset is expected to be 256 pixels wide, and
		// the script is still enabled.
		Assert.Equal(256, car.BarHealth.guiTexture.pixelInset.width);
		Assert.True(car.enabled);
		// The flash is forced on so that the final hit can be seen to switch it off.
		car.FlashCanon.active = true;
		Hit(car, missile);
		Hit(car, missile);
		Assert.False(car.enabled);
		Assert.All(wheels, w => Assert.Equal(0, w.motorTorque));
		// On destruction every wheel loses its torque, Wheel01 gets a brake torque of 20 and Fire
		// turns on.
		Assert.Equal(20, car.Wheel01.brakeTorque);
		Assert.False(car.FlashCanon.active);
		Assert.True(car.Fire.active);
	}

	[Fact]
	public void PursuitVehicleFollowsPlayerInRange ()
	{
		Transform player = Make("Player");
		player.position = new Vector3(10, 0, 0);
		Transform body = Make("Pursuer");
		Rigidbody rigidbody = Add<Rigidbody>(body);
		PursuitVehicle pursuer = Add<PursuitVehicle>(body);
		pursuer.Player = player;
		pursuer.Tire01 = Make("Tire01", body);
		pursuer.Tire02 = Make("Tire02", body);
		Host.Frame();
		// A single frame with the player to the right already gives forward velocity on z.
		Assert.True(rigidbody.velocity.z > 0);
		Play(1);
		// After 50 frames the speed is expected to be capped at maxSpeed, give or take 0.13.
		Assert.InRange(rigidbody.velocity.magnitude, pursuer.maxSpeed, pursuer.maxSpeed + 0.13f);
		Assert.InRange(Yaw(pursuer.Tire01), 5, 90);
	}

	[Fact]
	public void PursuitVehicleSteersAroundObstaclesOutOfRange ()
	{
		Transform body = Make("Pursuer");
		Add<Rigidbody>(body);
		PursuitVehicle pursuer = Add<PursuitVehicle>(body);
		pursuer.Player = Make("Player");
		// The player at z = -100 is out of range, so the steering shown here comes only from the
		// obstacles.
		pursuer.Player.position = new Vector3(0, 0, -100);
		pursuer.Tire01 = Make("Tire01", body);
		pursuer.Tire02 = Make("Tire02", body);
		Func<Vector3, SphereCollider> obstacle = position => {
			SphereCollider sphere = Body("Obstacle", position) as SphereCollider;
			sphere.radius = 1;
			return sphere;
		};
		// Blocked ahead at z = 3 and on the right at x = 5, the tires are expected to turn to 315
		// (-45 degrees). Once the right obstacle is replaced by one on the left, they turn to 45
		// degrees. With the way ahead clear they return to 0.
		SphereCollider right = obstacle(new Vector3(5, 0, 0)), ahead = obstacle(new Vector3(0, 0, 3));
		Host.Frame();
		Assert.Equal(315, Yaw(pursuer.Tire01), 2);
		Assert.Equal(315, Yaw(pursuer.Tire02), 2);
		right.active = false;
		obstacle(new Vector3(-5, 0, 0));
		Host.Frame();
		Assert.Equal(45, Yaw(pursuer.Tire01), 2);
		ahead.active = false;
		Host.Frame();
		Assert.Equal(0, Yaw(pursuer.Tire01), 2);
		Assert.Equal(0, Yaw(pursuer.Tire02), 2);
	}

	[Fact]
	public void FrontWheelSteeringLocksWheelsEachSide ()
	{
		Transform player = Make("Player");
		player.position = new Vector3(10, 0, 0);
		Transform body = Make("Car");
		Rigidbody rigidbody = Add<Rigidbody>(body);
		FrontWheelSteering steering = Add<FrontWheelSteering>(body);
		steering.Player = player;
		steering.maxSpeed = 1;
		steering.WheelFL = Make("WheelFL", body);
		steering.WheelFR = Make("WheelFR", body);
		// Play(1.5f) runs 75 frames at maxSpeed 1 with the player on the right. Both front wheels
		// are expected to lock at 45 degrees, and at 315 degrees after 100 more frames with the
		// player on the left.
		Play(1.5f);
		Assert.True(rigidbody.velocity.z > 0);
		Assert.Equal(45, Yaw(steering.WheelFL), 2);
		Assert.Equal(45, Yaw(steering.WheelFR), 2);
		player.position = new Vector3(-10, 0, 0);
		Play(2);
		Assert.Equal(315, Yaw(steering.WheelFL), 2);
		Assert.Equal(315, Yaw(steering.WheelFR), 2);
	}

	[Fact]
	public void AutoMoveVehculeSpinsTiresWithVelocityUntilHit ()
	{
		Transform body = Make("Car");
		Rigidbody rigidbody = Add<Rigidbody>(body);
		AutoMoveVehcule car = Add<AutoMoveVehcule>(body);
		Transform[] tires = { Make("Tire01", body), Make("Tire02", body), Make("Tire03", body), Make("Tire04", body) };
		car.Tire01 = tires[0]; car.Tire02 = tires[1]; car.Tire03 = tires[2]; car.Tire04 = tires[3];
		car.fire = Make("Fire", body);
		rigidbody.velocity = new Vector3(0, 0, 1);
		// Five frames at +1 on z roll the tires to 10 degrees. Ten frames at -1 then take them
		// back 20 degrees, to 350.
		Play(0.1f);
		Assert.All(tires, t => Assert.Equal(10, t.localRotation.eulerAngles.x, 2));
		rigidbody.velocity = new Vector3(0, 0, -1);
		Play(0.2f);
		Assert.All(tires, t => Assert.Equal(350, t.localRotation.eulerAngles.x, 2));
		Hit(car, Body("Bullet"));
		Assert.True(car.fire.active);
		// After the Bullet hit, five more frames leave the tires at 350, so the spinning stops.
		Play(0.1f);
		Assert.Equal(350, tires[0].localRotation.eulerAngles.x, 2);
	}

	[Theory]
	[InlineData(typeof(AxeFlightController))]
	[InlineData(typeof(AxeFlightControllerTwin))]
	public void AxeFlightFliesThenHandsOverToCharacter (Type controller)
	{
		Transform craft = Make("Craft");
		Rigidbody rigidbody = Add<Rigidbody>(craft);
		// Both controller types are added by runtime type and checked against the same expected
		// timeline.
		dynamic flight = craft.gameObject.AddComponent(controller);
		flight.Axe01 = Make("Axe01", craft);
		flight.Axe02 = Make("Axe02", craft);
		flight.character = Make("Character", null, false);
		flight.CamSide = Make("CamSide");
		flight.CamCharacter = Make("CamCharacter", null, false);
		flight.SpeedFly = 1000;
		Play(1);
		Assert.Equal(100, ((Transform)flight.Axe01).localRotation.eulerAngles.y, 1);
		Assert.Equal(100, ((Transform)flight.Axe02).localRotation.eulerAngles.y, 1);
		Play(1);
		Assert.InRange(rigidbody.velocity.magnitude, 10, 10.41f);
		// The frame count reaches 50 + 50 + 395 = 495, which is 9.9 s, and the character is still
		// inactive. Ten more frames (10.1 s) hand over, so the switch to the character and its
		// camera falls between those times.
		Play(7.9f);
		Assert.False(flight.character.active);
		Play(0.2f);
		Assert.True(flight.character.active);
		Assert.False(flight.CamSide.active);
		Assert.True(flight.CamCharacter.active);
	}

	[Fact]
	public void TargetFollowerChasesDroppedPoints ()
	{
		Transform player = Make("Player");
		player.position = new Vector3(0, 0, 2);
		TargetFollower follower = Add<TargetFollower>(Make("Follower"));
		follower.Player = player;
		Action step = () => {
			player.position = player.position + new Vector3(0, 0, 0.1f);
			Host.Frame();
		};
		// Console output is captured for the first five steps and expected to stay empty.
		var log = new System.IO.StringWriter();
		System.IO.TextWriter console = Console.Out;
		Console.SetOut(log);
		for (int i = 0; i < 5; i++)
			step();
		Console.SetOut(console);
		Assert.Empty(log.ToString());
		GameObject first = GameObject.Find("Point");
		// The player starts at z = 2 and moves 0.1 each frame. After five steps it is at 2.5,
		// where the first dropped Point is expected.
		Assert.Equal(2.5f, first.transform.position.z, 3);
		for (int i = 0; i < 30; i++)
			step();
		// After 30 more steps the player is at z = 5.5. The follower is expected at 1.24, and the
		// Point that Find returns at 3.
		Assert.Equal(1.24f, follower.transform.position.z, 2);
		Assert.Equal(3, GameObject.Find("Point").transform.position.z, 3);
	}

	[Fact]
	public void SpinningObjectTurnsHundredDegreesASecond ()
	{
		Transform spinner = Make("Spinner");
		Add<SpinningObject>(spinner);
		Play(1);
		// Fifty frames are expected to turn the spinner 100 degrees about y.
		Assert.Equal(100, spinner.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void BoxDropperDropsEveryFiveSecondsUpToMax ()
	{
		Transform dropper = Make("Dropper");
		BoxDropper boxes = Add<BoxDropper>(dropper);
		boxes.Box = Host.Prefab(Make("Box", null, true, "Box").gameObject).transform;
		boxes.Spawn = Make("Spawn", dropper);
		boxes.MaxObjectDrop = 2;
		boxes.Rondom = true;
		boxes.FixedY = true;
		boxes.zoneDrop = Make("Zone");
		boxes.zoneDrop.position = new Vector3(1000, 7, 2000);
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Box"));
		// Each drop moves the dropper to a random spot 0 to 499 units past the zone in x and z.
		// With FixedY set, y stays at the zone's 7.
		Assert.InRange(dropper.position.x, 1000, 1499);
		Assert.Equal(7, dropper.position.y);
		Assert.InRange(dropper.position.z, 2000, 2499);
		// After 245 more frames there is still one box. At 255 frames (5.1 s) there are two, and
		// MaxObjectDrop keeps the count at 2 through 20 more seconds.
		Play(4.9f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Box"));
		Play(0.2f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Box").Length);
		Play(20);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Box").Length);
	}

	[Fact]
	public void SpawnMirrorSpawnsCopiesAtMirroredSpawns ()
	{
		SpawnMirror mirror = Add<SpawnMirror>(Make("Mirror"));
		mirror.@object = new Transform[4];
		mirror.spawn = new Transform[4];
		for (int i = 0; i < 4; i++) {
			mirror.@object[i] = Host.Prefab(Make("Crate" + i, null, true, "Crate").gameObject).transform;
			mirror.spawn[i] = Make("Spawn" + i);
			mirror.spawn[i].position = new Vector3(i + 1, 0, 2);
		}
		Host.Frame();
		GameObject[] crates = GameObject.FindGameObjectsWithTag("Crate");
		Assert.Equal(4, crates.Length);
		for (int i = 0; i < 4; i++) {
			// A spawn at (i+1, 0, 2) yields a copy at (-(i+1), 0, -2), mirrored in x and z, while
			// the prefab stays at the origin.
			Assert.Equal(new Vector3(-(i + 1), 0, -2), crates[i].transform.position);
			Assert.Equal(Vector3.zero, mirror.@object[i].position);
		}
	}
}
