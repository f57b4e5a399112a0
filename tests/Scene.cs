using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene of the stand-in and builds what the editor would.
public abstract class Scene
{
	protected Scene () { Host.Reset(); }

	protected static Transform Make (string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.active = active;
		g.tag = tag;
		return g.transform;
	}

	protected static T Add<T> (Transform t) where T : Component { return (T)t.gameObject.AddComponent(typeof(T)); }

	// A body that Unity's physics would report as a collision or a trigger.
	protected static Collider Body (string tag, Vector3 position = new Vector3())
	{
		Transform t = Make(tag, null, true, tag);
		t.position = position;
		Add<Rigidbody>(t);
		return Add<SphereCollider>(t);
	}

	protected static void Hit (Component target, Collider other) { target.gameObject.SendMessage("OnCollisionEnter", new Collision(other)); }

	protected static void Play (float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Host.Frame();
	}

	protected static void Click (int button)
	{
		Input.SetMouseButton(button, true);
		Host.Frame();
		Input.SetMouseButton(button, false);
		Host.Frame();
	}
}
