/*
 * When anything not named Terrain hits it, spawns the explosion prefab, plays the explosion sound
 * and the Destruction animation at five times speed, then destroys the barrel one second later.
 */
using UnityEngine;
using System.Collections;

public class DestructionBaril : MonoBehaviour {

	public AnimationClip Destruction;
	public GameObject explosion;
	public AudioClip AudioExplo;
	
	
	void OnCollisionEnter (Collision collision)
	{		
		if (collision.gameObject.name != "Terrain")
		{
			StartCoroutine ("Anim");
			Explosion ();
		}
	}

	IEnumerator  Anim()
	{
		animation.Play("Destruction");
		animation["Destruction"].speed = 5;
		yield return new WaitForSeconds (1);
		Destroy(this.gameObject);
	}
	
	public void Explosion()
	{
		Instantiate(explosion,gameObject.transform.position,Quaternion.identity);
		audio.clip = AudioExplo;
		audio.Play();
	}
}
