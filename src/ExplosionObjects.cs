/*
 * On collision, replaces this object with the explosion prefab and unparents the transform it hit;
 * with ExplosionIfCollideWithTerrain set any collision counts, otherwise only objects tagged
 * Explosion or Bullet.
 */
using UnityEngine;

public class ExplosionObjects : MonoBehaviour {

	public GameObject explosion;	
	
	public bool ExplosionIfCollideWithTerrain;
	
	void OnCollisionEnter(Collision collision)
	{
		if (ExplosionIfCollideWithTerrain == true)
		{
			Instantiate(explosion,gameObject.transform.position,Quaternion.identity);
			Destroy(gameObject);
			collision.transform.parent = null;
		}
		else if (collision.gameObject.tag == "Explosion" || collision.gameObject.tag == "Bullet" )
		{
			Instantiate(explosion,gameObject.transform.position,Quaternion.identity);
			Destroy(gameObject);
			collision.transform.parent = null;
		}
	}
	
}
