/*
 * Spins this object about its local Y axis at 100 degrees per second.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SpinningObject : MonoBehaviour {
    public void Start()
    {
    }

    public void Update()
    {
        gameObject.transform.Rotate(0, 10 * Time.deltaTime * 10, 0);
    }
}
