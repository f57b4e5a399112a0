using UnityEngine;

public class SpawnMirror : MonoBehaviour
{
	public int Index;
	public Transform[] @object;
	public Transform[] spawn;
	void Start ()
	{
		// Always four pairs; both arrays need at least four entries.
		for  (int x=0; x<4;x++)		
		{
		Transform clone = (Transform)Instantiate(@object[x], spawn[x].transform.position, spawn[x].transform.rotation);
		// Moves the spawned clone to the mirrored position.
		clone.transform.position = spawn[x].transform.position * -1;
		
		}
	}
}
