/*
 * Runs the end of a level from the count of Target-tagged objects. While any exist, a lose timer
 * is armed; once they are gone after being seen, the win screen shows and the next level loads.
 * Pause drives Time.timeScale, and CanLose lets a started win cancel pending losses. Clicking
 * restarts the current level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class LevelEndController : MonoBehaviour {
    public Texture2D BigReplay;
    public Texture2D SmallReplay;
    public Transform GuiWin;
    public Transform GuiEmpty;
    public Transform GuiLose;
    public Transform GuiMisssion;
    bool Win;
    public int Nextlevel = 1;
    bool Pause;
    bool CanLose = true;
    public void Start()
    {
        GuiWin.transform.active = false;
        GuiMisssion.transform.active = true;
        Win = false;
    }

    public void Update()
    {
        if (Pause == true) {
            // With timeScale at 0, the WaitForSeconds timers in this class stop counting until
            // play resumes.
            Time.timeScale = 0;
        } else {
            if (!Pause) {
                Time.timeScale = 1;
            }
        }
        StartCoroutine(Mission());
        GameObject[] Target = GameObject.FindGameObjectsWithTag("Target");
        if (Target.Length > 0) {
            StartCoroutine(WaitAndRestart());
            print(Target.Length);
            // Win here only records that targets were seen at least once, so a scene that is empty
            // from the start never counts as a win.
            Win = true;
        } else {
            if (Target.Length == 0 && Win == true) {
                print(Target.Length);
                GuiEmpty.transform.active = false;
                StartCoroutine(WaitAndProgress());
            }
        }
    }

    public IEnumerator WaitAndRestart()
    {
        // The lose screen shows only while GuiEmpty is active and no win has begun;
        // WaitAndProgress clears CanLose.
        if (GuiEmpty.transform.active == true && CanLose == true) {
            yield return new WaitForSeconds(5);
            // CanLose is checked again after the wait because runs started before the win are
            // still pending.
            if (CanLose != true) yield break;
            GuiLose.transform.active = true;
            guiTexture.enabled = true;
            Pause = true;
        }
    }

    public IEnumerator WaitAndProgress()
    {
        // Clearing CanLose first stops later WaitAndRestart runs from pausing on the lose screen.
        CanLose = false;
        GuiWin.transform.active = true;
        yield return new WaitForSeconds(5);
        Application.LoadLevel(Nextlevel);
    }

    public IEnumerator Mission()
    {
        yield return new WaitForSeconds(5);
        GuiMisssion.transform.active = false;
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
}
