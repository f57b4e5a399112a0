/*
 * Acts as a menu button: pressing it swaps in the small texture and shows the loading text, then
 * loads scene index Nextlevel five seconds later; releasing restores the big texture.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	public Texture2D BigButton;
	public Texture2D SmalButton;

	public GUIText guiLoading;
	public int Nextlevel;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	IEnumerator OnMouseDown()
	{
		guiTexture.texture = SmalButton;
		guiLoading.active = true;
		yield return new WaitForSeconds(5);
		Application.LoadLevel (Nextlevel);
	}
	
	void OnMouseUp()
	{
		guiTexture.texture = BigButton;
	}
}
