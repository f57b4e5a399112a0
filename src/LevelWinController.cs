/*
 * Shows the win screen when the number of Fire-tagged objects reaches exactly NbrOfTargetToWin,
 * then loads the next level 20 seconds later. The mission screen hides 10 seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class LevelWinController : MonoBehaviour {
    public Transform GuiWin;
    public Transform GuiMission;
    public int Nextlevel = 1;
    public float NbrOfTargetToWin = 1;
    public void Start()
    {
        GuiWin.transform.active = false;
        GuiMission.transform.active = true;
    }

    public void Update()
    {
        StartCoroutine(Mission());
        GameObject[] fire = GameObject.FindGameObjectsWithTag("Fire");
        // Only exact equality counts: with the default of 1, a second fire stops new progress
        // timers from starting, though GuiWin stays shown.
        if (fire.Length == NbrOfTargetToWin) {
            GuiWin.transform.active = true;
            StartCoroutine(WaitAndProgress());
        }
    }

    public IEnumerator WaitAndProgress()
    {
        yield return new WaitForSeconds(20);
        Application.LoadLevel(Nextlevel);
    }

    public IEnumerator Mission()
    {
        yield return new WaitForSeconds(10);
        GuiMission.transform.active = false;
    }
}
