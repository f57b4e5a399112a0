// Stand-in for Unity's engine, not Unity itself: the object model that the scripts in src/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal Object Copy () { return (Object)MemberwiseClone(); }

		// Copies the object with its children and components into the scene; references that led
		// inside the original lead to the copies.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = source.CopyInto(copies);
			foreach (Object made in copies.Values)
				Remap(made, copies);
			copy.transform.parentTransform = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copies[original];
		}

		static void Remap (Object made, Dictionary<Object, Object> copies)
		{
			for (Type type = made.GetType(); type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(made);
					Object[] array = value as Object[];
					if (array != null) {
						array = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] != null && copies.ContainsKey(array[i]))
								array[i] = copies[array[i]];
						field.SetValue(made, array);
					} else if (value is Object && copies.ContainsKey((Object)value))
						field.SetValue(made, copies[(Object)value]);
				}
		}

		// Removes the object at the end of the frame, or t seconds of scaled time later; an earlier
		// removal already asked for stands.
		public static void Destroy (Object obj, float t = 0)
		{
			double due = Host.time + t, asked;
			if (!Host.destroys.TryGetValue(obj, out asked) || due < asked)
				Host.destroys[obj] = due;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Host.Start(this, routine); }
		public void StartCoroutine (string methodName) { StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null)); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		internal List<Component> components = new List<Component>();
		internal bool inScene;

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Host.Add(this);
		}

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (Type type) { return components.Find(type.IsInstanceOfType); }
		public Component[] GetComponents (Type type) { return components.FindAll(type.IsInstanceOfType).ToArray(); }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find (string name) { return Host.scene.Find(g => g.active && g.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Host.scene.Find(g => g.active && g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.scene.FindAll(g => g.active && g.tag == tag).ToArray(); }

		// What Unity's physics and mouse report to the scripts, the host reports through this.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				Host.Call(script, methodName, value);
		}

		internal GameObject CopyInto (Dictionary<Object, Object> copies)
		{
			var copy = (GameObject)Copy();
			copies[this] = copy;
			copy.components = new List<Component>();
			foreach (Component component in components) {
				var made = (Component)component.Copy();
				copies[component] = made;
				copy.components.Add(made);
				if (made is MonoBehaviour)
					((MonoBehaviour)made).started = false;
			}
			copy.transform = (Transform)copies[transform];
			copy.transform.children = new List<Transform>();
			Host.Add(copy);
			foreach (Transform child in transform.children)
				copy.transform.children.Add(child.gameObject.CopyInto(copies).transform);
			return copy;
		}
	}

	// Position and rotation are kept relative to the parent; scale is left out.
	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion local = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation.Turn(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.Inverse().Turn(value - parentTransform.position); }
		}

		public Quaternion localRotation { get { return local; } set { local = value; } }

		public Quaternion rotation {
			get { return parentTransform == null ? local : parentTransform.rotation.Then(local); }
			set { local = parentTransform == null ? value : parentTransform.rotation.Inverse().Then(value); }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Vector3 forward { get { return TransformDirection(Vector3.forward); } }
		public Vector3 right { get { return TransformDirection(new Vector3(1, 0, 0)); } }
		public Vector3 TransformDirection (Vector3 direction) { return rotation.Turn(direction); }
		public void Translate (float x, float y, float z) { position = position + TransformDirection(new Vector3(x, y, z)); }
		public void Rotate (float x, float y, float z) { local = local.Then(Quaternion.Euler(new Vector3(x, y, z))); }
	}
}
