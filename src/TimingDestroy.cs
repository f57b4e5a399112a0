/*
 * Schedules an explosion effect and a flame for removal after 3 seconds. On collision, it frees
 * any Target-tagged colliders it touches as heavy physics bodies and plays a sound.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TimingDestroy : MonoBehaviour {
    public GameObject Explosion;
    public GameObject flame;
    public AudioClip AudioExplo;
    public void Update()
    {
        // Scheduled once, 3 seconds out: once they are gone, their transforms can no longer be read.
        Destroy(Explosion, 3);
        Destroy(flame, 3);
        // Turning itself off after the first frame keeps the removals from being rescheduled;
        // collision messages still reach disabled scripts.
        enabled = false;
    }

    public void OnCollisionEnter(Collision collision)
    {
        ContactPoint[] contacts = collision.contacts;
        int i = 0;
        int j = contacts.Length;
        while (i < j) {
            ContactPoint contact = contacts[i];
            if (contact.otherCollider.gameObject.tag == "Target") {
                // The target is unparented so it moves on its own once it has a Rigidbody of mass
                // 100.
                contact.otherCollider.gameObject.transform.parent = null;
                collision.rigidbody.isKinematic = false;
                contact.otherCollider.gameObject.AddComponent(typeof(Rigidbody));
                contact.otherCollider.gameObject.GetComponents(typeof(Rigidbody));
                contact.otherCollider.rigidbody.mass = 100;
            }
            i++;
        }
        audio.clip = AudioExplo;
        audio.Play();
    }
}
