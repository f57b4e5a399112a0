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
    bool boo = true;
    bool boo2 = true;
    public void Start()
    {
        // Stores the starting target count as the baseline for WaitAndProgress.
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
        StartCoroutine(Mission());
        StartCoroutine(WaitAndRestart());
        StartCoroutine(WaitAndProgress());
    }

    public IEnumerator WaitAndRestart()
    {
        GameObject[] Fires = GameObject.FindGameObjectsWithTag("Fire");
        // boo2 becomes false once a win starts, so fires that appear later do not cause a loss.
        if (Fires.Length > 0 && boo2 == true) {
            // Clearing boo blocks the win branch after a loss has begun.
            boo = false;
            print(Fires.Length);
            GuiLose.transform.active = true;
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
        GameObject[] Target2 = GameObject.FindGameObjectsWithTag("Target");
        print(Target2.Length);
        // The count must first go above the baseline, for example 3 against 2, before a later
        // return to 2 can count as a win.
        if (Target2.Length > Targets.Length) {
            Win = true;
        }
        if (Target2.Length == Targets.Length && Win == true && boo == true) {
            print(Target2.Length);
            boo2 = false;
            GuiWin.transform.active = true;
            yield return new WaitForSeconds(5);
            Application.LoadLevel(Nextlevel);
        }
    }
}
