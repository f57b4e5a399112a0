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
		Instantiate(@object[x], spawn[x].transform.position, spawn[x].transform.rotation);
		// Moves the source prefab, not the spawned clone, to the mirrored position.
		@object[x].transform.position = spawn[x].transform.position * -1;
		
		}
	}
}
