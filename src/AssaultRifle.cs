/*
 * Runs a first-person gun every frame by calling Shoot, then starting a SlideMove coroutine, then
 * calling MoveBulet, always in that order. countBall counts the rounds used. It rises by one for
 * each frame the left button is held, and Shoot and MoveBulet compare it against MaxBall. GuiBulet
 * shifts left for each round and shifts back on a refill. Shoot spawns projectiles and switches
 * the flash, the reload prompt and the audio. MoveBulet locks the gun when it runs empty and
 * reload is off.
 */
using UnityEngine;
using System.Collections;

public class AssaultRifle : MonoBehaviour {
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
	public Transform GuiReload;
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
	
	/// <summary>
	/// Shoot runs before MoveBulet, so each frame fires against the count before it is raised. From
	/// a full magazine with MaxBall 11 and shotInterval 1, the frames see countBall 0 through 10
	/// and spawn 11 projectiles.
	/// </summary>
	public virtual void Update () {
		Shoot();
		StartCoroutine(SlideMove());
		MoveBulet();
	}
	
	public virtual void Shoot () {
		// The R key refills only when reload is on and countBall has reached exactly MaxBall. It
		// raises countReload and reloading together, which leaves their difference unchanged, and
		// MoveBulet's automatic refills depend on that difference.
		if(Input.GetKeyDown("r") && reload == true && countBall == MaxBall){
			GuiReload.transform.active=false;
			countBall =0;
			countReload++;
			Vector3 buletPos = GuiBulet.transform.position;
			buletPos.x=0;
			GuiBulet.transform.position=buletPos;
			reloading++;
		  }
		if(Input.GetMouseButton(0) && countBall< MaxBall){
			flash.transform.active=true;
			count++;
			// With the defaults, shotInterval is 1, so a projectile spawns on every call while the
			// button is held.
			shotInterval=MaxBall-ShootCadence;
			if(count >= shotInterval){
				var shot = (Rigidbody)Instantiate(projectile, source.transform.position, source.rotation);
				// Velocity is this gun's local +Z axis scaled by speed, and each projectile is
				// destroyed after 5 seconds.
				shot.velocity = transform.TransformDirection(new Vector3(0,0,speed)); 
				Destroy(shot.gameObject,5);
				count=0;	
			}
		}else if(Input.GetMouseButton(0)){
			if(reload==true){
				GuiReload.transform.active=true;
			}else{
					GuiReload.transform.active=false;
			}
			flash.transform.active=false;
			audio.Stop();
			
		}
		if(Input.GetMouseButtonDown(0) && countBall<MaxBall){
				audio.clip=AudioShot;
				audio.Play();
				audio.loop=true;
		}else if(Input.GetMouseButtonUp(0)){
			flash.transform.active=false;
			audio.loop=false;
			if(Input.GetMouseButtonUp(0) && countBall>=MaxBall){
				audio.Stop();
				audio.clip=AudioEmpty;
				audio.Play();
			}
		}
	}
	
	public virtual IEnumerator SlideMove () {
		if(Input.GetMouseButton(0) && MoveSlide==true)
		if(SlideForward==true){
				yield return new WaitForSeconds(0.01f);
				slide.transform.Translate(0,0,0.01f);
				SlideForward=false;
		}else if(SlideForward==false){
				yield return new WaitForSeconds(0.01f);	
				slide.transform.Translate(0,0,-0.01f);
				SlideForward=true;
		}
	}
	
	/// <summary>
	/// Uses one round per held frame and moves the ammo bar 0.005 left. The automatic refill moves
	/// it back by 0.005 times the count, which is 0.055 for MaxBall 11, and runs only while
	/// countReload is below reloading.
	/// </summary>
	public virtual void MoveBulet () {
		if(Input.GetMouseButton(0) && countBall < MaxBall){
				GuiBulet.transform.Translate(-0.005f,0,0);
				countBall +=1;
		}
		
		if(countBall >=MaxBall && reload==false){
			audio.loop=false;
			GuiEmpty.transform.active=true;
			countBall=MaxBall;
		   	// MoveSlide is not set back to true in this class, so the slide stays still once the
		   	// gun runs dry with reload off.
		   	MoveSlide=false;
		}else if(countBall >=MaxBall && reload ==true && countReload < reloading){
			GuiBulet.transform.Translate(0.005f*countBall,0,0);
			countBall =0;
		  	countReload++;
		}
	}
}
