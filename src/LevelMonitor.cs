/*
 * Decides win or loss from tagged objects each frame. Start records how many Target objects exist;
 * a win needs that count to rise and then fall back, while any Fire object starts a loss. CanWin
 * and CanLose let whichever outcome begins first block the other, and Pause drives Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class LevelMonitor : MonoBehaviour {
    public Texture2D BigReplay;
    public Texture2D SmallReplay;
    public Transform GuiWin;
    public Transform GuiEmpty;
    public Transform GuiLose;
    public Transform GuiMission;
    public bool Win;
    bool Pause;
    public int Nextlevel = 1;
    GameObject[] Targets;
    bool CanWin = true;
    bool CanLose = true;
    public void Start()
    {
        Targets = GameObject.FindGameObjectsWithTag("Target");
        GuiWin.transform.active = false;
        GuiMission.transform.active = true;
        Win = false;
    }

    public void Update()
    {
        if (Pause == true) {
            Time.timeScale = 0;
        } else {
            if (!Pause) {
                Time.timeScale = 1;
            }
        }
        // All three coroutines are started anew every frame, so each check runs once per frame.
        StartCoroutine(Mission());
        StartCoroutine(WaitAndRestart());
        StartCoroutine(WaitAndProgress());
    }

    public IEnumerator WaitAndRestart()
    {
        GameObject[] Fires = GameObject.FindGameObjectsWithTag("Fire");
        // CanLose becomes false once a win starts, so fires that appear later do not cause a loss.
        if (Fires.Length > 0 && CanLose == true) {
            // Clearing CanWin blocks the win branch after a loss has begun.
            CanWin = false;
            print(Fires.Length);
            GuiLose.transform.active = true;
            // Pause is still false during this wait, so the game keeps running for 5 seconds
            // before it stops.
            yield return new WaitForSeconds(5);
            guiTexture.enabled = true;
            Pause = true;
        }
    }

    public IEnumerator Mission()
    {
        yield return new WaitForSeconds(5);
        GuiMission.transform.active = false;
    }

    public void OnMouseDown()
    {
        Pause = false;
        guiTexture.texture = SmallReplay;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnMouseUp()
    {
        guiTexture.texture = BigReplay;
    }

    public IEnumerator WaitAndProgress()
    {
        GameObject[] CurrentTargets = GameObject.FindGameObjectsWithTag("Target");
        print(CurrentTargets.Length);
        // A count above the starting one marks that the rise has happened: starting with 3
        // targets, a fourth sets Win.
        if (CurrentTargets.Length > Targets.Length) {
            Win = true;
        }
        // Continuing the example, falling back to 3 targets with Win set and no loss begun shows
        // the win screen.
        if (CurrentTargets.Length == Targets.Length && Win == true && CanWin == true) {
            print(CurrentTargets.Length);
            CanLose = false;
            GuiWin.transform.active = true;
            yield return new WaitForSeconds(5);
            Application.LoadLevel(Nextlevel);
        }
    }
}
