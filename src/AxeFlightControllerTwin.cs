/*
 * Drives a forward-flying Rigidbody with two spinning axes, then after 10 seconds shows the
 * character and switches cameras.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class AxeFlightControllerTwin : MonoBehaviour {
    public Transform Axe01;
    public Transform Axe02;
    public Transform character;
    public Transform CamSide;
    public Transform CamCharacter;
    public float SpeedAxeRotate = 10;
    public float SpeedFly = 10;
    public float MaxSpeedFly = 10;
    public void Update()
    {
        // A new coroutine starts on every frame, so the camera switch repeats each frame once the
        // first 10 seconds have passed.
        StartCoroutine(ActivCharacter());
        Movement();
    }

    public IEnumerator ActivCharacter()
    {
        yield return new WaitForSeconds(10);
        character.transform.active = true;
        CamSide.transform.active = false;
        CamCharacter.transform.active = true;
    }

    public void Movement()
    {
        if (GetComponent<Rigidbody>().velocity.magnitude <= MaxSpeedFly) {
            // Scaling by Time.deltaTime keeps thrust per second steady: at 50 fps and SpeedFly 10,
            // each frame adds 0.2.
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * SpeedFly * Time.deltaTime);
        }
        Axe01.transform.Rotate(0, 10 * SpeedAxeRotate * Time.deltaTime, 0);
        Axe02.transform.Rotate(0, 10 * SpeedAxeRotate * Time.deltaTime, 0);
    }
}
