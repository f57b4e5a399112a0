/*
 * Runs the gun logic only while the left mouse button is involved. A press starts the looping shot
 * sound or the empty click through AudioPlay. Each held frame runs Shoot, a SlideMove coroutine
 * and MoveBulet, and a release ends the loop. countBall counts the rounds used against MaxBall and
 * is read by Shoot, MoveBulet and AudioPlay.
 */
using UnityEngine;
using System.Collections;

public class SlidingWeapon : MonoBehaviour{
	public Rigidbody projectile;
	public int speed=20;
	public int MaxBall=11;
	public int countReload;
	public float countBall;
	public Transform source;
	public Transform flash;
	public Transform slide;
	public Transform GuiBulet;
	public Transform GuiEmpty;
	public AudioClip AudioShot;
	public AudioClip AudioEmpty;
	private bool SlideForward;
	private bool MoveSlide=true;
	private bool boolView;
	public bool reload;
	public int reloading;
	public Transform body;
	public int ShootCadence=10;
	public Transform CamViewer;
	public int count;
	private int shotInterval;
	
	public virtual void Start () {
		audio.loop=false;
		GuiEmpty.transform.active=false;
		GuiBulet.transform.active=true;
	}
	
	public virtual void Update () {
		if(Input.GetMouseButtonDown(0))
			AudioPlay();
		if(Input.GetMouseButton(0)){
			Shoot();
			StartCoroutine(SlideMove());
			MoveBulet();
		}
		if(Input.GetMouseButtonUp(0))
			audio.loop=false;
	}
	
	public virtual void Shoot () {
		if(countBall < MaxBall){
			count++;
			// With MaxBall 11 and ShootCadence 10, shotInterval is 1, so every call fires; raising
			// ShootCadence toward MaxBall makes the shot interval shorter.
			shotInterval=MaxBall-ShootCadence;
			if(count >= shotInterval){
				var shot = (Rigidbody)Instantiate(projectile, source.transform.position, source.rotation);
				shot.velocity = transform.TransformDirection(new Vector3(0,0,speed)); 
				// The flash turns on only when a projectile spawns, and SlideMove's backward
				// stroke turns it off, so the flash flickers with the slide.
				flash.transform.active=true;
				Destroy(shot.gameObject,5);
				count=0;	
			}
		}
	}
	
	public virtual IEnumerator SlideMove () {
		
		// Each call either pushes the slide forward or pulls it back and hides the flash,
		// alternating through SlideForward; once MoveSlide is false it does nothing.
		if(MoveSlide==true)
		if(SlideForward==true){
				yield return new WaitForSeconds(0.01f);
				slide.transform.Translate(0,0,0.01f);
				SlideForward=false;
		}else if(SlideForward==false){
				yield return new WaitForSeconds(0.01f);	
				slide.transform.Translate(0,0,-0.01f);
				flash.transform.active=false;
				SlideForward=true;
		}
	}
	
	/// <summary>
	/// Each held frame uses one round and moves the ammo bar 0.006 left. A refill moves it back by
	/// 0.006 times the count, which is 0.066 at MaxBall 11. A refill happens only while countReload
	/// is below reloading, and each refill raises countReload, so reloading caps the number of
	/// refills.
	/// </summary>
	public virtual void MoveBulet () {
		if(countBall < MaxBall){
				GuiBulet.transform.Translate(-0.006f,0,0);
				countBall +=1;
		}
		
		if(countBall >=MaxBall && reload==false){
			audio.loop=false;
			GuiEmpty.transform.active=true;
			flash.transform.active=false;
			countBall=MaxBall;
		   	MoveSlide=false;
		}else if(countBall >=MaxBall && reload ==true && countReload < reloading){
			GuiBulet.transform.Translate(0.006f*countBall,0,0);
			countBall =0;
		  	countReload++;
		}
	}
	
	/// <summary>
	/// This runs on the press frame before MoveBulet, so it chooses between the shot loop and the
	/// empty click using the count left by the previous frame.
	/// </summary>
	public virtual void AudioPlay () {
		if(countBall < MaxBall){
			audio.clip=AudioShot;
			audio.Play();
			audio.loop=true;
		}
		if(countBall >= MaxBall){
			audio.loop=false;
			audio.clip=AudioEmpty;
			audio.Play();
		}
	}
}
