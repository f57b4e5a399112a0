/*
 * Reacts to trigger contacts: touching a Target object shows the lose screen and pauses after 2
 * seconds, and leaving a Neutral object opens the parachute after 2 seconds. Pause sets
 * Time.timeScale every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class ParachuteTrigger : MonoBehaviour {
    bool boo = true;
    public Transform GuiTex;
    public Transform GuiLose;
    public Transform GuiWin;
    public Transform GuiPlay;
    public Transform Parachute;
    public int Nextlevel;
    bool Pause;
    public void Start()
    {
        // The parachute stays hidden until OnTriggerExit activates it.
        Parachute.transform.active = false;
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
    }

    /// <summary>
    /// Unity runs this message as a coroutine, so the 2-second wait does not block the physics
    /// callback.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Target") {
            yield return new WaitForSeconds(2);
            GuiLose.transform.active = true;
            guiTexture.enabled = true;
            Pause = true;
        }
    }

    public IEnumerator OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.tag == "Neutral") {
            yield return new WaitForSeconds(2);
            Parachute.transform.active = true;
        }
    }
}
