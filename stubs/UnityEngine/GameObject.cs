// Stand-in for the Unity engine's GameObject and SendMessageOptions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isActive = true, kept;

		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		// raw: no Transform yet (Instantiate adds copies of every component).
		internal GameObject(string name, bool raw)
		{
			this.name = name;
			if (!raw) components.Add(new Transform { attachedTo = this });
			EngineHost.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return isActive; } }

		public bool activeInHierarchy
		{
			get { Transform p = transform.parent; return isActive && ((object)p == null || p.gameObject.activeInHierarchy); }
		}

		// Unity 3/4's active: reads whether the object is active in the hierarchy, sets the object's own flag.
		public bool active
		{
			get { return activeInHierarchy; }
			set { isActive = value; EngineHost.Activate(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in EngineHost.Collect(this, new List<GameObject>()))
				go.isActive = state;
			EngineHost.Activate(this);
		}

		// The first object, active in the hierarchy, with that name; "A/B/C" is a path, which may start below a root.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in EngineHost.objects)
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform.parent;
				int i = parts.Length - 2;
				for (; i >= 0 && (object)t != null && t.name == parts[i]; i--)
					t = t.parent;
				if (i < 0) return go;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.attachedTo = this;
			components.Add(c);
			EngineHost.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		// Itself and its children in order, skipping inactive objects.
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineHost.Collect(this, new List<GameObject>()))
				if (go.activeInHierarchy)
					found.AddRange(go.GetComponents<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		// Every script on the object that has the method (private ones too) receives it; nobody receiving is silent.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					EngineHost.Invoke(c, methodName, value);
		}
	}
}
