// Stand-in for Unity's objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return o is not null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Makes an empty object with only a Transform and the (Clone) name, where Unity copies
			// the original with all its components.
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			PlayerLoop.Trace ("Instantiate " + copy.name);
			return copy;
		}

		public static void Destroy (Object obj, float t)
		{
			PlayerLoop.destroys.Add ((obj, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public void SetActive (bool value)
		{
			if (value != activeSelf)
				PlayerLoop.Trace (name + " active " + value);
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (string className)
		{
			return AddComponent (AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className)).First (t => t != null));
		}

		Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			// As Unity's serializer does, every public GUIStyle field left empty gets a style.
			foreach (FieldInfo field in type.GetFields ())
				if (field.FieldType == typeof (GUIStyle) && field.GetValue (component) == null)
					field.SetValue (component, new GUIStyle ());
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName)
		{
			// A message that no behaviour handles passes silently here, where Unity by default
			// logs an error that it had no receiver.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				PlayerLoop.Call (behaviour, methodName);
		}

		public static GameObject Find (string name)
		{
			return PlayerLoop.objects.FirstOrDefault (o => o.name == name && o.activeSelf);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			PlayerLoop.invokes.Add ((this, methodName, Time.time + time));
		}

		public bool IsInvoking (string methodName)
		{
			return PlayerLoop.invokes.Exists (i => i.target == this && i.method == methodName);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			PlayerLoop.Step (this, routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 forward {
			get { return rotation * new Vector3 (0, 0, 1); }
			// Turns the shortest way from +z, so the roll can differ from Unity, which sets the
			// rotation with Quaternion.LookRotation using world up.
			set { rotation = Quaternion.FromToRotation (new Vector3 (0, 0, 1), value); }
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}
}
