/*
 * Drives a Rigidbody vehicle with two steerable tire transforms, either toward the Player or, when
 * the Player is farther than MaxDistanceFolow, around objects tagged Obstacle. Update lowers the
 * centre of mass and applies a forward push below maxSpeed on every frame. It then calls Folow or
 * Obstacle, depending on the distance it measured. Folow steers the tires toward the Player and
 * clamps their yaw. Obstacle uses raycasts to choose an avoidance side, keeps that choice in
 * DirectionLeft and DirectionRight across frames, and sets the tire yaw to 315, 45 or 0.
 */
using UnityEngine;

public class PursuitVehicle : MonoBehaviour {
	public Transform Tire01;
	public Transform Tire02;
	public float MaxDistanceFolow=20;
	public float distance;
	public float speed = 3;
	public float maxSpeed= 1.5f;
	public float AnglesDrive=45;
	public float forceStability=-0.9f;
	public Transform Player;
	public bool flow = true;
	public RaycastHit hit;
	public RaycastHit hit01;
	public float DistanceDetection=1.5f;
	public bool DirectionLeft= true;
	public bool DirectionRight;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0,forceStability,0);
		if(GetComponent<Rigidbody>().velocity.magnitude < maxSpeed)
		GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * speed);
		distance=Vector3.Distance(Player.transform.position,transform.position);
			
		if(distance <= MaxDistanceFolow){
			Folow();		
		}else{
			Obstacle();			
		}	
	}
		
	/// <summary>
	/// Recomputes the distance, pushes forward below maxSpeed, eases both tires toward the Player
	/// and then clamps their local yaw, using Tire01 as the reference.
	/// </summary>
	public virtual void Folow () {
		distance= Vector3.Distance(Player.transform.position,transform.position);
		if(distance <= MaxDistanceFolow){
			if(GetComponent<Rigidbody>().velocity.magnitude <= maxSpeed)
			GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * speed);
			var WheelDirection = Quaternion.LookRotation(Player.transform.position - transform.position);
			Tire01.transform.rotation = Quaternion.Slerp(Tire01.transform.rotation, WheelDirection, 1 *Time.deltaTime);
			Tire02.transform.rotation = Quaternion.Slerp(Tire02.transform.rotation, WheelDirection, 1 *Time.deltaTime);
			// Yaw is read in the 0 to 360 range. With AnglesDrive 45, a Tire01 yaw of 70 snaps
			// both tires to 45 and a yaw of 200 snaps them to 315. A yaw below 45 or above 315 is
			// left as eased.
			if(Tire01.localRotation.eulerAngles.y >= AnglesDrive && Tire01.localRotation.eulerAngles.y <=90){
				var newAngle2 = Tire01.localRotation;
				var newAngle3 = newAngle2.eulerAngles;
					newAngle3.y=AnglesDrive;
					newAngle2.eulerAngles= newAngle3;
					Tire01.localRotation=newAngle2;
					var newAngle01 = Tire02.localRotation;
					var newAngle02 = newAngle01.eulerAngles;
					newAngle02.y=AnglesDrive;
					newAngle01.eulerAngles= newAngle02;
					Tire02.localRotation=newAngle01;
			}else if(Tire01.localRotation.eulerAngles.y > 90 && Tire01.localRotation.eulerAngles.y <= (360-AnglesDrive)){
					var newAngle20 = Tire01.localRotation;
					var newAngle30 = newAngle20.eulerAngles;
					newAngle30.y=360-AnglesDrive;
					newAngle20.eulerAngles= newAngle30;
					Tire01.localRotation=newAngle20;
					var newAngle20Z = Tire02.localRotation;
					var newAngle30Z = newAngle20Z.eulerAngles;
					newAngle30Z.y=360-AnglesDrive;
					newAngle20Z.eulerAngles= newAngle30Z;
					Tire02.localRotation=newAngle20Z;
			}	
		}else{
			var WheelDirectionA = Quaternion.LookRotation(Tire01.gameObject.transform.position - transform.position );
			var WheelDirectionB = Quaternion.LookRotation(Tire02.gameObject.transform.position - transform.position );
			Tire01.transform.rotation = Quaternion.Slerp(transform.rotation, WheelDirectionA, 10 *Time.deltaTime);
			Tire02.transform.rotation = Quaternion.Slerp(transform.rotation, WheelDirectionB, 10 *Time.deltaTime);
		 }
	}
	
	/// <summary>
	/// Casts 15-unit rays to the right and to the left to pick an avoidance side, then casts
	/// shorter rays to decide whether to steer. A side ray that hits nothing leaves the flags as
	/// they were on the previous frame.
	/// </summary>
	public virtual void Obstacle () {
		// An Obstacle on the right selects DirectionLeft and clears DirectionRight. Any other hit
		// on the right clears DirectionLeft.
		if(Physics.Raycast(transform.position,transform.right,out hit01, 15))
		if(hit01.transform.gameObject.tag=="Obstacle"){
			DirectionRight=false;
			DirectionLeft=true;
		}else{
			DirectionLeft=false;
		}
		
		// The left check runs second, so when both sides have obstacles, DirectionRight wins.
		// Starting from the defaults, no branch leaves both flags true, so at most one steering
		// block below runs. Both flags may be false, and then the tires keep their last yaw.
		if(Physics.Raycast(transform.position,transform.right * -1,out hit01, 15))
		if(hit01.transform.gameObject.tag=="Obstacle"){
			DirectionLeft=false;
			DirectionRight=true;
		}else{
			DirectionRight=false;
		}
		
		if(DirectionLeft==true){
			// The forward ray reaches 3 * DistanceDetection, which is 4.5 units with the default
			// 1.5. An Obstacle there turns both tires to local yaw 315, the same as -45.
			if(Physics.Raycast(transform.position,transform.forward,out hit, 3 * DistanceDetection)  && hit.transform.gameObject.tag=="Obstacle" ){
				if(GetComponent<Rigidbody>().velocity.magnitude <= maxSpeed)
				GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * speed);
				var newAngle2 = Tire01.localRotation;
				var newAngle3 = newAngle2.eulerAngles;
				newAngle3.y=315;
				newAngle2.eulerAngles= newAngle3;
				Tire01.localRotation=newAngle2;
				var newAngle01 = Tire02.localRotation;
				var newAngle02 = newAngle01.eulerAngles;
				newAngle02.y=315;
				newAngle01.eulerAngles= newAngle02;
				Tire02.localRotation=newAngle01;
			}else if(Physics.Raycast(transform.position,transform.right, out hit, 2 * DistanceDetection) && hit.transform.gameObject.tag=="Obstacle" ){
				if(GetComponent<Rigidbody>().velocity.magnitude <= maxSpeed)
				GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * speed);
				var newAngle2M = Tire01.localRotation;
				var newAngle01M = newAngle2M.eulerAngles;
				newAngle01M.y=315;
				newAngle2M.eulerAngles= newAngle01M;
				Tire01.localRotation=newAngle2M;
				var newAngle2E = Tire02.localRotation;
				var newAngle01E = newAngle2E.eulerAngles;
				newAngle01E.y=315;
				newAngle2E.eulerAngles= newAngle01E;
				Tire02.localRotation=newAngle2E;
			}else{
				var newAngle2A = Tire01.localRotation;
				var newAngle3A = newAngle2A.eulerAngles;
				newAngle3A.y=0;
				newAngle2A.eulerAngles= newAngle3A;
				Tire01.localRotation=newAngle2A;
				var newAngle01BA = Tire02.localRotation;
				var newAngle02CA = newAngle01BA.eulerAngles;
				newAngle02CA.y=0;
				newAngle01BA.eulerAngles= newAngle02CA;
				Tire02.localRotation=newAngle01BA;
			}
		}
		
		if(DirectionRight==true){
			// This mirrors the left case, but the tires turn to yaw 45 instead.
			if(Physics.Raycast(transform.position,transform.forward ,out hit, 3 * DistanceDetection) && hit.transform.gameObject.tag=="Obstacle" ){
				if(GetComponent<Rigidbody>().velocity.magnitude <= maxSpeed)
				GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * speed);
				var newAngle2 = Tire01.localRotation;
				var newAngle3 = newAngle2.eulerAngles;
				newAngle3.y=45;
				newAngle2.eulerAngles= newAngle3;
				Tire01.localRotation=newAngle2;
				var newAngle01 = Tire02.localRotation;
				var newAngle02 = newAngle01.eulerAngles;
				newAngle02.y=45;
				newAngle01.eulerAngles= newAngle02;
				Tire02.localRotation=newAngle01;
			}else if(Physics.Raycast(transform.position,transform.forward - transform.right, out hit, 2 * DistanceDetection) && hit.transform.gameObject.tag=="Obstacle" ){
				if(GetComponent<Rigidbody>().velocity.magnitude <= maxSpeed)
				GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * speed);
				var newAngle2MM = Tire01.localRotation;
				var newAngle01MM = newAngle2MM.eulerAngles;
				newAngle01MM.y=45;
				newAngle2MM.eulerAngles= newAngle01MM;
				Tire01.localRotation=newAngle2MM;
				var newAngle2EM = Tire02.localRotation;
				var newAngle01EM = newAngle2EM.eulerAngles;
				newAngle01EM.y=45;
				newAngle2EM.eulerAngles= newAngle01EM;
				Tire02.localRotation=newAngle2EM;
			}else{
				var newAngle2A = Tire01.localRotation;
				var newAngle01A = newAngle2A.eulerAngles;
				newAngle01A.y=0;
				newAngle2A.eulerAngles= newAngle01A;
				Tire01.localRotation=newAngle2A;
				var newAngle01D0 = Tire02.localRotation;
				var newAngle02F0 = newAngle01D0.eulerAngles;
				newAngle02F0.y=0;
				newAngle01D0.eulerAngles= newAngle02F0;
				Tire02.localRotation=newAngle01D0;
			}
		}
	}
}
