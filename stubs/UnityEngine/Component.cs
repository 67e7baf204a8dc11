// Stand-in for the Unity engine's Component and Behaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject attachedTo;
		internal bool awoken, started;

		public GameObject gameObject { get { return attachedTo; } }
		public Transform transform { get { return attachedTo.transform; } }
		public string tag { get { return attachedTo.tag; } set { attachedTo.tag = value; } }
		public Renderer renderer { get { return attachedTo.renderer; } }
		public Collider collider { get { return attachedTo.collider; } }
		public Rigidbody rigidbody { get { return attachedTo.rigidbody; } }
		public AudioSource audio { get { return attachedTo.audio; } }
		public Animation animation { get { return attachedTo.animation; } }

		public T GetComponent<T>() where T : Component { return attachedTo.GetComponent<T>(); }
		public Component GetComponent(Type type) { return attachedTo.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return attachedTo.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return attachedTo.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return attachedTo.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { attachedTo.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { attachedTo.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { attachedTo.SendMessage(methodName, value, options); }

		// Stand-in hook: called on the copy after Instantiate copied the fields, so a part can deep-copy its own state.
		internal virtual void AfterClone(Component original) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag here: setting it calls neither OnEnable nor OnDisable, which Unity sends to
		/// a script when its enabled changes.
		/// </summary>
		public bool enabled { get; set; } = true;
	}
}
