/*
 * Fires a pistol on each left click: plays the shot sound, launches a projectile while rounds
 * remain, kicks the slide back for 0.01 seconds and steps the ammo strip left. countBall counts
 * shots up to MaxBall, and a click past that swaps in the empty sound and shows GuiEmpty.
 */
using UnityEngine;
using System.Collections;

public class FiveSeven : MonoBehaviour {

	public Rigidbody projectile;
	
	/// <summary>
	/// Muzzle speed of each projectile, in units per second.
	/// </summary>
	public int speed = 20;
	
	public int MaxBall = 11;
	public float countBall = 0;
	
	public Transform source;
	public Transform flash;
	public Transform slide;
	
	public Transform GuiBulet;
	public Transform GuiEmpty;
	public Transform GuiViewer;
	
	public Transform CamViewer;
	
	public AudioClip AudioShot;
	public AudioClip AudioEmpty;
	
	bool @bool = false;

	void Start ()
	{
	
		GuiEmpty.transform.active = false;
		GuiBulet.transform.active = true;
		
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			AudioPlay();
			Shoot();
			// MoveBulet runs after AudioPlay, so on an empty click its empty sound replaces the
			// shot sound.
			StartCoroutine(WaitAndShoot());
			MoveBulet();
		}
	}
	
	void Shoot()
	{
		// With MaxBall 11, clicks one to eleven fire and leave countBall at 11; the twelfth fails
		// this test.
		if (countBall < MaxBall)
		{ 
			Rigidbody instantiatedProjectile = (Rigidbody)Instantiate ( projectile, source.transform.position , source.transform.rotation ) ;
		
			// Velocity follows this object's forward axis, not the source point's rotation.
			instantiatedProjectile.velocity = transform.TransformDirection( new Vector3(0, 0, speed ) ) ;

			Destroy(instantiatedProjectile.gameObject,10);
			flash.transform.active = true;
		}
		slide.transform.Translate(0,0,0.1f);
	}
	
	IEnumerator WaitAndShoot()
	{
		yield return new WaitForSeconds(0.01f);
		slide.transform.Translate(0,0,-0.1f);
	}
	
	void MoveBulet()
	{
		GuiBulet.transform.Translate(-0.02f,0,0);
		countBall += 1;
		// Firing past empty plays the empty click and holds countBall and the strip where they were.
		if (countBall > MaxBall)
		{
			GuiBulet.transform.Translate(0.02f,0,0);
			audio.clip = AudioEmpty;
			audio.Play();
			GuiEmpty.transform.active = true;
			countBall = MaxBall;
		}
	}

	void AudioPlay()
	{
		audio.clip = AudioShot;
		audio.Play();
	}
}
