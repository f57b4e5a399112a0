/*
 * Spins four wheel transforms to match the Rigidbody's travel along world Z. On contact with an
 * object tagged Bullet or Explosion, it shows the fire transform and disables this component,
 * which stops the wheel spin.
 */
using UnityEngine;

public class AutoMoveVehcule : MonoBehaviour {
	public AutoMoveVehcule script;
	public float x;
	public float Speed;
	public Transform Tire01;
	public Transform Tire02;
	public Transform Tire03;
	public Transform Tire04;
	public Transform fire;
	// Use this for initialization
	public virtual void Start () {
		fire.transform.active =false;
		Speed=0;
	}
	
	public virtual void Update () {
		if(GetComponent<Rigidbody>().velocity.z < -0.5f){
			Speed=10;
			// With Speed 10, the wheels turn at x * 10 = 100 degrees per second. Between -0.5 and
			// 0.5, unless the body is fully stopped, x keeps its previous value.
			x= -1 * Speed;
		}else if(GetComponent<Rigidbody>().velocity.z > 0.5f){
			Speed=10;
			x= 1 * Speed;
		}else if(GetComponent<Rigidbody>().velocity.magnitude == 0)
			x=0;
		Debug.Log(GetComponent<Rigidbody>().velocity.z);
		Tire01.transform.Rotate(x * Time.deltaTime * 10,0,0);
		Tire02.transform.Rotate(x * Time.deltaTime * 10,0,0);
		Tire03.transform.Rotate(x * Time.deltaTime * 10,0,0);
		Tire04.transform.Rotate(x * Time.deltaTime * 10,0,0);
	}
	
	public virtual void OnCollisionEnter ( Collision collision  ) {
		if(collision.gameObject.tag=="Bullet" || collision.gameObject.tag=="Explosion"){
			fire.transform.active =true;
			script = GetComponent<AutoMoveVehcule>();
			script.enabled=false;
		}
	}
}
