/*
 * Drives a wheeled car toward the player while the player is within MaxDistance, and idles it
 * otherwise. Each frame Folow sets motor torque on the four WheelColliders, steers the two front
 * axle transforms toward the player within a clamped angle and spins the tire meshes. A hit from
 * an object tagged Missile brakes the car, shows Fire, stops its sound and disables this script.
 */
using UnityEngine;

public class CarFolow : MonoBehaviour {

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
	
		
	float distance;
	float disCanon;
	int count;
	
	public float MaxDistance = 50;
	public float MaxDistanceCanon = 100;
	
	float SpeedMove =3;
	public float SpeedRotate = 10;
	public float MaxSpeedMove = 20;
	public float AnglesDrive = 45;
	
	/// <summary>
	/// Set each frame as the rigidbody's center of mass height; the default negative value puts it
	/// below the body origin.
	/// </summary>
	public float forceStability = -0.9f;

	public Transform Fire;
	public AudioClip AudioCarNoisy;

	
	void Start ()
	{
		
	}

	void Update ()
	{
		Folow();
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
			// Above the limit the torque is reversed rather than cut, so the car brakes back under
			// MaxSpeedMove; velocity is in units per second.
			if (rigidbody.velocity.magnitude >= MaxSpeedMove)
			{
				Wheel01.motorTorque = -SpeedMove;
				Wheel02.motorTorque = -SpeedMove;
				Wheel03.motorTorque = -SpeedMove;
				Wheel04.motorTorque = -SpeedMove;
			}
			
			Vector3 targetPosDrive = player.position;
			// Flattening the target to the car's own height keeps the steering a pure yaw turn.
			targetPosDrive.y = transform.position.y;
			Quaternion rotationDrive = Quaternion.LookRotation(targetPosDrive - transform.position);
			// A Slerp factor of 10 × deltaTime closes about a sixth of the remaining angle per
			// frame at 60 fps.
			AxeTire01.transform.rotation = Quaternion.Slerp(AxeTire01.transform.rotation, rotationDrive, 10 * Time.deltaTime);	
			AxeTire02.transform.rotation = Quaternion.Slerp(AxeTire02.transform.rotation, rotationDrive, 10 * Time.deltaTime);	
			
			// eulerAngles.y runs from 0 to 360, so these two tests clamp the steer to
			// ±AnglesDrive: with 45, a yaw of 60 becomes 45 and one of 200 becomes 315. Both axles
			// take the clamp decided from AxeTire01's angle.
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
			
			// Spins each tire SpeedRotate degrees per frame about its local x axis, apart from the
			// real ground speed.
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
			
			// The idle target is the axle's own position seen from the car, and the Slerp starts
			// from the car's rotation.
			Vector3 targetPosIdle = AxeTire01.position;
			targetPosIdle.y = transform.position.y;
			Quaternion rotationIdle = Quaternion.LookRotation(targetPosIdle - transform.position);
			AxeTire01.transform.rotation = Quaternion.Slerp(transform.rotation, rotationIdle, 10 * Time.deltaTime);	
			AxeTire02.transform.rotation = Quaternion.Slerp(transform.rotation, rotationIdle, 10 * Time.deltaTime);	
		}
		
		
	}


	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Missile")
		{
			// SpeedMove is MaxSpeedMove if the last frame was in range and 0 otherwise, so that is
			// the brake torque applied.
			Wheel01.brakeTorque = SpeedMove;
			Wheel02.brakeTorque = SpeedMove;
			Wheel03.brakeTorque = SpeedMove;
			Wheel04.brakeTorque = SpeedMove;
			Wheel01.motorTorque = 0;
			Wheel02.motorTorque = 0;
			Wheel03.motorTorque = 0;
			Wheel04.motorTorque = 0;
			Fire.transform.active = true;
			// This fetches the component it runs in; disabling it ends the Update calls that drive
			// the car.
			CarFolow scriptCarFolow = (CarFolow) transform.GetComponent(typeof(CarFolow));
			scriptCarFolow.enabled = false;
			audio.clip = AudioCarNoisy;
			audio.Stop();
		}
	}
}
