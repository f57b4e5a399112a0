/*
 * Adds one to NbrMissile every frame and shows it as " x N" in the gui text.
 */
using UnityEngine;

public class GuiMissile : MonoBehaviour {

	public int NbrMissile;
	
	public Transform gui;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		NbrMissile+=1;
		gui.guiText.text = " x " + NbrMissile;
	}
}
