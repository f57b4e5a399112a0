/*
 * Lays a trail of trigger-sphere objects named Point at the Player's position, one for every
 * SmoothTrack frames in which the Player moved. It moves this object toward a Point at 2 units per
 * second while turning to face it. A Point is destroyed when a 1-unit forward ray from the
 * follower hits it, which lets GameObject.Find move on to another Point.
 */
using UnityEngine;

public class TargetFollower : MonoBehaviour {
	public Transform Player;
	private GameObject point;
	public RaycastHit hit;
	private Vector3 lastPos;
	private int count;
	
	public int SmoothTrack=5;
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		// lastPos starts at the origin, so the first frame counts as movement unless the Player is
		// already there.
		Vector3 lastMove = Player.transform.position - lastPos;
		lastPos = Player.transform.position;
		if(lastMove!=Vector3.zero){
			++count;
			if(count >= SmoothTrack){
				point = new GameObject("Point");
				point.AddComponent(typeof(SphereCollider));
				point.collider.isTrigger=true;
				point.transform.position=Player.transform.position;
				count=0;
			}
		}		
		// Finds a GameObject named "Point" each frame; with none in the scene, the follower stays put.
		var lookAt = GameObject.Find("Point");
		if(lookAt == null) return;
		var mover = lookAt.transform.position - transform.position;
		var move = mover.normalized * 2 * Time.deltaTime;
		transform.position = transform.position + move;
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(mover), 4*Time.deltaTime);
		if(Physics.Raycast(transform.position,transform.forward,out hit,1)){
			if(hit.transform.name== "Point"){
				Destroy(hit.transform.gameObject);	
			}
		
		}
	}
}
