/*
 * Pushes a Rigidbody forward up to a speed cap while spinning two axes, and after a 10-second
 * delay swaps to the character camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class AxeFlightController : MonoBehaviour {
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
        // Thrust is only added while speed is at or below MaxSpeedFly, so the body can slightly
        // overshoot the cap.
        if (GetComponent<Rigidbody>().velocity.magnitude <= MaxSpeedFly) {
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * SpeedFly * Time.deltaTime);
        }
        // This is 10 * SpeedAxeRotate degrees per second, so 100 degrees per second at the
        // default.
        Axe01.transform.Rotate(0, 10 * SpeedAxeRotate * Time.deltaTime, 0);
        Axe02.transform.Rotate(0, 10 * SpeedAxeRotate * Time.deltaTime, 0);
    }
}
