/*
 * Ends the player's run on contact with an Enemy-tagged collider, or when bullets entering its
 * trigger drop Health to zero. Either way it shows the lose screen, detaches the camera, destroys
 * the body and reloads the current scene after five seconds.
 */
using UnityEngine;
using System.Collections;

public partial class PlayerHealth : MonoBehaviour
{

	public GameObject body;
	
	public int Health;
	public Transform GuiHealth;
	public Camera Cam;
	
	public Transform GuiLose;
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	IEnumerator waitAndRestart()
	{
		GuiLose.transform.active = true;
		yield return new WaitForSeconds(5);
		Application.LoadLevel ( Application.loadedLevel );
	}
	
	/// <summary>
	/// Detaches the camera so the view and the lose screen stay, and removes the body.
	/// </summary>
	void death()
	{
		Cam.transform.parent = null;
		Destroy(body);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Enemy")
		{
			StartCoroutine("waitAndRestart");
			death();		
		}
	}
	
	void OnTriggerEnter( Collider collision)
	{
		if (collision.gameObject.tag == "Bullet")
		{
			Health -=1;
			GuiHealth.guiText.text = " "+ Health;
			if (Health <= 0)
			{
				Health = 1;
				StartCoroutine("waitAndRestart");
				death();
			}
			
		}	
	
	}
}
