/*
 * On start, sets its GUITexture's pixel inset to 50 pixels wide, keeping its position and height.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TestGui : MonoBehaviour {
    public void Start()
    {
        int WidthNormal = 50;
        Rect inset = guiTexture.pixelInset;
        inset.width = WidthNormal;
        guiTexture.pixelInset = inset;
    }

    public void Update()
    {
    }
}
