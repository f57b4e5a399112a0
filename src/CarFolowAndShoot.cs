/*
 * Chases the player like a plain driving car and adds a turret and a hit counter. Each frame Folow
 * drives and steers toward the player inside MaxDistance, then CanonAndShoot aims the turret and
 * fires bullets while the player is inside MaxDistanceCanon. Each Missile hit shrinks the
 * BarHealth texture; after HitDestroy hits the car brakes, hides the muzzle flash, shows Fire,
 * stops its sound and disables this script.
 */
using UnityEngine;

public class CarFolowAndShoot : MonoBehaviour {

	public Transform player;
	
	public Transform Tire01;
	public Transform Tire02;
	public Transform Tire03;
	public Transform Tire04;
	
	public WheelCollider Wheel01;
	public WheelCollider Wheel02;
	public WheelCollider Wheel03;
	public WheelCollider Wheel04;
	
	public Transform AxeTire01;
	public Transform AxeTire02;
	public Transform AxeCanon;
	public Transform AxeShooter;
	
	public Transform Bulet;
	public Transform[] SpawnBulet;
	/// <summary>
	/// Alternates between 0 and 1, so only the first two SpawnBulet entries are used and at least
	/// two must be assigned.
	/// </summary>
	int spawnIndex;
	
	float distance;
	float disCanon;
	/// <summary>
	/// Frames spent in cannon range since the last shot.
	/// </summary>
	int count;
	
	public float MaxDistance = 50;
	public float MaxDistanceCanon = 100;
	
	float SpeedMove =3;
	public float SpeedRotate = 10;
	public float SpeedBulet = 1000;
	/// <summary>
	/// Counted in in-range frames, so the fire rate follows the frame rate: 20 at 60 fps gives
	/// three shots per second.
	/// </summary>
	public int ShootCadency = 20;
	public float MaxSpeedMove = 20;
	public float AnglesDrive = 45;
	
	public float forceStability = -0.9f;
	
	public Transform Fire;
	public Transform FlashCanon;
	public AudioClip AudioCarNoisy;

	float hit = 0;
	public int HitDestroy;
	public Transform BarHealth;
	
	
	void Start ()
	{
		 
	}
	
	void Update ()
	{
		
		Folow();
		CanonAndShoot();
		
	}
	
	void Folow()
	{
		distance = Vector3.Distance(player.transform.position, transform.position);
		rigidbody.centerOfMass = new Vector3(0,forceStability,0);
		

		if (distance <= MaxDistance)
		{
			
			SpeedMove = MaxSpeedMove;
			print(rigidbody.velocity.magnitude);
			Wheel01.motorTorque = SpeedMove;
			Wheel02.motorTorque = SpeedMove;
			Wheel03.motorTorque = SpeedMove;
			Wheel04.motorTorque = SpeedMove;
			// Reversing torque at the limit brakes the car back under MaxSpeedMove.
			if (rigidbody.velocity.magnitude >= MaxSpeedMove)
			{
				Wheel01.motorTorque = -SpeedMove;
				Wheel02.motorTorque = -SpeedMove;
				Wheel03.motorTorque = -SpeedMove;
				Wheel04.motorTorque = -SpeedMove;
			}
			
			Vector3 targetPosDrive = player.position;
			targetPosDrive.y = transform.position.y;
			Quaternion rotationDrive = Quaternion.LookRotation(targetPosDrive - transform.position);
			AxeTire01.transform.rotation = Quaternion.Slerp(AxeTire01.transform.rotation, rotationDrive, 10 * Time.deltaTime);	
			AxeTire02.transform.rotation = Quaternion.Slerp(AxeTire02.transform.rotation, rotationDrive, 10 * Time.deltaTime);	
			
			// Clamps the steer to ±AnglesDrive within eulerAngles' 0 to 360 range; with 45, a yaw
			// of 120 becomes 315.
			if (AxeTire01.localRotation.eulerAngles.y >= AnglesDrive && AxeTire01.localRotation.eulerAngles.y <= 90)
			{
				
				Vector3 angles01 = AxeTire01.localRotation.eulerAngles;
				angles01.y = AnglesDrive;
				AxeTire01.localRotation = Quaternion.Euler(angles01);
				Vector3 angles02 = AxeTire02.localRotation.eulerAngles;
				angles02.y = AnglesDrive;
				AxeTire02.localRotation = Quaternion.Euler(angles02);
			}
			if (AxeTire01.localRotation.eulerAngles.y > 90 && AxeTire01.localRotation.eulerAngles.y <= 360 - AnglesDrive)
			{
				
				Vector3 angles01 = AxeTire01.localRotation.eulerAngles;
				angles01.y = 360 - AnglesDrive;
				AxeTire01.localRotation = Quaternion.Euler(angles01);
				Vector3 angles02 = AxeTire02.localRotation.eulerAngles;
				angles02.y = 360 - AnglesDrive;
				AxeTire02.localRotation = Quaternion.Euler(angles02);
			}
			
			Tire01.Rotate(SpeedRotate*1,0,0);
			Tire02.Rotate(SpeedRotate*1,0,0);
			Tire03.Rotate(SpeedRotate*1,0,0);
			Tire04.Rotate(SpeedRotate*1,0,0);
	    }
		else
		{
			SpeedMove = 0;
			Wheel01.motorTorque = SpeedMove;
			Wheel02.motorTorque = SpeedMove;
			Wheel03.motorTorque = SpeedMove;
			Wheel04.motorTorque = SpeedMove;
			
			Vector3 targetPosIdle = AxeTire01.position;
			targetPosIdle.y = transform.position.y;
			Quaternion rotationIdle = Quaternion.LookRotation(targetPosIdle - transform.position);
			// Idle steering slerps from the car's rotation toward the direction of the axle
			// itself.
			AxeTire01.transform.rotation = Quaternion.Slerp(transform.rotation, rotationIdle, 10 * Time.deltaTime);	
			AxeTire02.transform.rotation = Quaternion.Slerp(transform.rotation, rotationIdle, 10 * Time.deltaTime);	
		}
		
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Missile")
		{
			hit += 1;
			// Bar width falls linearly from 512 pixels to 0; with HitDestroy 4 it reads 384, 256,
			// 128 and 0 after each hit. hit is a float, so the division keeps fractions.
			float healthBar = 512-hit*512/HitDestroy;
			Rect inset = BarHealth.guiTexture.pixelInset;
			inset.width = healthBar;
			BarHealth.guiTexture.pixelInset = inset;
			
			if (hit >= HitDestroy)
			{
				// Brake torque is SpeedMove, which is MaxSpeedMove if the car was in range last
				// frame and 0 otherwise.
				Wheel01.brakeTorque = SpeedMove;
				Wheel02.brakeTorque = SpeedMove;
				Wheel03.brakeTorque = SpeedMove;
				Wheel04.brakeTorque = SpeedMove;
				Wheel01.motorTorque = 0;
				Wheel02.motorTorque = 0;
				Wheel03.motorTorque = 0;
				Wheel04.motorTorque = 0;
				FlashCanon.transform.active = false;
				Fire.transform.active = true;
				CarFolowAndShoot scriptCarFolow = (CarFolowAndShoot) transform.GetComponent(typeof(CarFolowAndShoot));
				scriptCarFolow.enabled = false;
				audio.clip = AudioCarNoisy;
				audio.Stop();
			}
		}
	}
	
	void CanonAndShoot()
	{
		disCanon = Vector3.Distance(player.transform.position, transform.position);
		if (disCanon <= MaxDistanceCanon)
		{
			FlashCanon.transform.active = true;
			Vector3 targetPosAxe = player.position;
			
			// The turret base turns only about the vertical axis, while AxeShooter below aims
			// straight at the player, height included.
			targetPosAxe.y = transform.position.y;
			Quaternion rotationAxe = Quaternion.LookRotation(targetPosAxe - transform.position);
			AxeCanon.transform.rotation = Quaternion.Slerp(AxeCanon.transform.rotation, rotationAxe, 10 * Time.deltaTime);	
			
			Quaternion rotationTir = Quaternion.LookRotation(player.transform.position - AxeShooter.transform.position);
	  		AxeShooter.transform.rotation = Quaternion.Slerp(AxeShooter.transform.rotation,  rotationTir, 10 * Time.deltaTime); 
	  		
	  		// The counter advances only while in range, so leaving range pauses it without a
	  		// reset.
	  		count++;
			if (count >= ShootCadency)
			{
				Transform clone = (Transform)Instantiate(Bulet, SpawnBulet[spawnIndex].transform.position, SpawnBulet[spawnIndex].transform.rotation) ;
				// The force is applied once along the bullet's own forward axis, which comes from
				// the spawn point's rotation.
				clone.rigidbody.AddRelativeForce(Vector3.forward * SpeedBulet);	  		
				// Each bullet is removed after one second whether or not it hits.
				Destroy(clone.gameObject,1);
				count = 0;
				spawnIndex ++;
				
				if(spawnIndex>=2)
				
				spawnIndex = 0;
			}
			
		}
		else
		{
			FlashCanon.transform.active = false;
			
			// Out of range the turret slerps toward the direction of its own pivot as seen from
			// the car.
			Vector3 targetPosIdle = AxeCanon.position;
			targetPosIdle.y = transform.position.y;
			Quaternion rotationIdle = Quaternion.LookRotation(targetPosIdle - transform.position);
			AxeCanon.transform.rotation = Quaternion.Slerp(AxeCanon.transform.rotation, rotationIdle, 10 * Time.deltaTime);	
		}
	}
}
