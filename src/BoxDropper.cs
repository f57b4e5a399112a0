/*
 * Drops copies of Box at the Spawn point about every five seconds until Count reaches
 * MaxObjectDrop. Update starts the drop coroutine every frame, but the debut flag lets only one
 * through its wait at a time. When Rondom is set, each finished drop re-arms Move so MoveObject
 * shifts this object once to a new random point near zoneDrop.
 */
using UnityEngine;
using System.Collections;

public class BoxDropper : MonoBehaviour
{
	public Transform Box;
	public Transform Spawn;
	public float MaxObjectDrop = 10f;
	public int Count = 0;
	
	bool debut = true;
	bool Move = true;
	
	public bool Rondom = false;
	public bool FixedY = false;
	public Transform zoneDrop;
	public int Rdmx = 0;
	public int Rdmy = 0;
	public int Rdmz = 0;
	
	
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if (Count < MaxObjectDrop)
		StartCoroutine("CreatObject");
		
		if (Rondom == true)
		MoveObject();
	}
	
	IEnumerator CreatObject() 
	{
			if (debut == true)
			{
				Instantiate(Box, Spawn.transform.position,  Spawn.transform.rotation);
				debut = false;
				yield return new WaitForSeconds(5);
				debut = true;
				Move = true;
				Count +=1;
			}
	}
	
	void MoveObject()
	{
		
		if (Move == true)
		{		
			// Random.Range with ints excludes 500, so each offset is 0 to 499 units; FixedY keeps
			// the height at zoneDrop's.
			Rdmx = UnityEngine.Random.Range(0,500);
			if (FixedY == true)
			Rdmy = 0;
			else
			Rdmy = UnityEngine.Random.Range(0,500);
			Rdmz = UnityEngine.Random.Range(0,500);
			Vector3 pos = transform.position;
			pos.x = Rdmx + zoneDrop.position.x;
			transform.position = pos;
			pos = transform.position;
			pos.y = Rdmy + zoneDrop.position.y;
			transform.position = pos;
			pos = transform.position;
			pos.z = Rdmz + zoneDrop.position.z;
			transform.position = pos;
			Move = false;
		}
	}
}
