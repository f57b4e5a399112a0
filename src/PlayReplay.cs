/*
 * A button that, when pressed, shows its small image and the loading text. It then either loads
 * Nextlevel after 5 seconds (Play) or reloads the current level at once (Replay).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class PlayReplay : MonoBehaviour {
    public Texture2D BigButton;
    public Texture2D SmalButton;
    public GUIText guiLoading;
    public int Nextlevel;
    public bool Play;
    public bool Replay;
    public void Start()
    {
    }

    public void Update()
    {
    }

    public IEnumerator OnMouseDown()
    {
        if (Play == true) {
            // Clearing Replay stops the second branch from running after the wait, so Play wins
            // when both are set.
            Replay = false;
            guiTexture.texture = SmalButton;
            guiLoading.active = true;
            yield return new WaitForSeconds(5);
            Application.LoadLevel(Nextlevel);
        }
        if (Replay == true) {
            Play = false;
            guiTexture.texture = SmalButton;
            guiLoading.active = true;
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void OnMouseUp()
    {
        guiTexture.texture = BigButton;
    }
}
