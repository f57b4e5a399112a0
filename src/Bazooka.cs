/*
 * Spawns a missile on left mouse button while ammo remains, pushes a "Missile"-tagged object
 * forward, then blocks firing for five seconds through the wait coroutine. Touching a "Munition"
 * trigger adds ammo up to MaxMissile and updates the on-screen count. Right-click toggles the
 * viewer camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class Bazooka : MonoBehaviour
{

public Transform projectile;
public Transform spawn;
public float speed = 2000;
public int count;
public int MaxMissile = 2;
private bool canFire =true;
public bool boolView;
public Transform CamViewer;
public int NbrMissile;
public Transform GuiMissile;
public ParticleSystem FlamCanon;
public AudioClip AudioBazoka;


    public void Start()
    {
            }
    
	public void Update  () {
		SwitchCamViewer();
		
		if(Input.GetMouseButton(0) && canFire ==  true)
		{
			// count is decremented before the check, so with count 0 it becomes -1, no clone is
			// made, and it is reset to 0.
			count--;
			if(count >= 0)
			{
			Transform clone = (Transform)Instantiate(projectile, spawn.transform.position, spawn.transform.rotation);
			clone.parent = gameObject.transform;
			NbrMissile--;
			GuiMissile.guiText.text =" x " + NbrMissile ;
			}
			else count = 0;
			
		// This takes whichever object tagged "Missile" is found first, which is not necessarily
		// the clone just made; with none in the scene there is no missile to push.
		GameObject missile = GameObject.FindGameObjectWithTag("Missile");
		if(missile != null)
		{
		missile.transform.rigidbody.AddRelativeForce (Vector3.forward * speed);
		
		GameObject missileFlame = GameObject.FindGameObjectWithTag("FlamMisiBazka");
		missileFlame.particleSystem.Play();
	    
	  	Destroy(missile.gameObject,5);
	    // Unparenting lets the missile move free of the launcher; it is destroyed five seconds
	    // after launch.
	    missile.transform.parent = null;
		}
		// The cooldown, muzzle flame and sound all run even when no missile was spawned.
		StartCoroutine(wait());
		canFire = false; //pour n'appler qu'une fois
		FlamCanon.Play ();
        AudioPlay();
		}
	}
	
	public void OnTriggerEnter(Collider collision){
		// Pickups met at MaxMissile stay in the scene.
		if(collision.tag == "Munition" && count < MaxMissile)
		    {
			count++;
			Destroy(collision.gameObject);
			NbrMissile++;
			GuiMissile.guiText.text = " x " + NbrMissile ;		    
		    }		
	}
	
	public void SwitchCamViewer()
	{
		if(Input.GetMouseButtonDown(1))
		{
			boolView = !boolView;
			CamViewer.transform.active = boolView;
		}
	}
	
	public IEnumerator wait()
	{
		yield return new WaitForSeconds(5);
		canFire = true;
	}
	
    public void AudioPlay()
    {
    audio.clip = AudioBazoka;
    audio.Play();
    } 

 
}
