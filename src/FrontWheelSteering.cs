/*
 * Makes a vehicle chase the Player while it is within Maxdistance. Each frame it lowers the
 * Rigidbody's centre of mass by forceStability, pushes forward, eases both front wheels toward the
 * Player and clamps their steering yaw. The front-left wheel's local yaw decides the clamp, and
 * the front-right wheel is given the same value.
 */
using UnityEngine;

public class FrontWheelSteering : MonoBehaviour {
	public Transform TireFL;
	public Transform TireFR;
	public Transform WheelFL;
	public Transform WheelFR;
	public float distance=20;
	public float Maxdistance=200;
	public float maxSpeed=500;
	public float AnglesDrive=45;
	public float forceStability=-0.9f;
	public Transform Player;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0,forceStability,0);
		distance=Vector3.Distance(Player.transform.position,transform.position);
		
		if(distance <= Maxdistance){
			if(GetComponent<Rigidbody>().velocity.magnitude <= maxSpeed)
			GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * maxSpeed);
			var WheelDirection = Quaternion.LookRotation(Player.transform.position - transform.position);
			// Slerp with t = Time.deltaTime closes about that fraction of the remaining angle each
			// frame, so the wheels lag behind the target direction.
			WheelFL.transform.rotation = Quaternion.Slerp(WheelFL.transform.rotation, WheelDirection, 1 *Time.deltaTime);
			WheelFR.transform.rotation = Quaternion.Slerp(WheelFR.transform.rotation, WheelDirection, 1 *Time.deltaTime);
			// Local Euler yaw is read in the 0 to 360 range, so a left turn shows as 315 to 360.
			// With AnglesDrive 45, a yaw of 60 is clamped to 45 and a yaw of 120 is set to 315.
			if(WheelFL.localRotation.eulerAngles.y >= AnglesDrive && WheelFL.localRotation.eulerAngles.y <=90){
				var newAngle2 = WheelFL.localRotation;
				var newAngle3 = newAngle2.eulerAngles;
					newAngle3.y=AnglesDrive;
					newAngle2.eulerAngles= newAngle3;
					WheelFL.localRotation=newAngle2;
					var newAngle01 = WheelFR.localRotation;
					var newAngle02 = newAngle01.eulerAngles;
					newAngle02.y=AnglesDrive;
					newAngle01.eulerAngles= newAngle02;
					WheelFR.localRotation=newAngle01;
					return;
			}else if(WheelFL.localRotation.eulerAngles.y > 90 && WheelFL.localRotation.eulerAngles.y <= (360-AnglesDrive)){
					var newAngle20 = WheelFL.localRotation;
					var newAngle30 = newAngle20.eulerAngles;
					newAngle30.y=360-AnglesDrive;
					newAngle20.eulerAngles= newAngle30;
					WheelFL.localRotation=newAngle20;
					var newAngle20Z = WheelFR.localRotation;
					var newAngle30Z = newAngle20Z.eulerAngles;
					newAngle30Z.y=360-AnglesDrive;
					newAngle20Z.eulerAngles= newAngle30Z;
					WheelFR.localRotation=newAngle20Z;
			}	
		}
	}
}
