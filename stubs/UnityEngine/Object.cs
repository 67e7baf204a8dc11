// Stand-in for the Unity engine's Object: fake null, Instantiate (deep copy of a hierarchy), Destroy, DontDestroyOnLoad, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps Unity's fake null and deferred Destroy; Instantiate and FindObjectsOfType differ from
	/// Unity in places.
	/// </summary>
	public class Object
	{
		string m_Name = "";
		internal bool destroyed, dying;

		public string name
		{
			get { Component c = this as Component; return (object)c != null ? c.gameObject.name : m_Name; }
			set { Component c = this as Component; if ((object)c != null) c.gameObject.name = value; else m_Name = value; }
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return (object)x == (object)y;
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public override bool Equals(object other) { return this == (other as Object); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) EngineHost.doomed.Add(new KeyValuePair<Object, double>(obj, EngineHost.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null) EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null) go = ((Component)target).gameObject;
			go.kept = true;
		}

		// Components of that type on active objects.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			// Only components are collected, so typeof(GameObject) gives an empty array here,
			// while Unity returns the active GameObjects.
			foreach (GameObject go in EngineHost.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		// Copies the whole hierarchy of a GameObject (or of a Component's GameObject); references to objects
		// inside it point to the copies. Game scripts keep Unity's rule: only public fields are copied.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null) source = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> all = new List<GameObject>();
			EngineHost.Collect(source, all);
			foreach (GameObject go in all)
			{
				GameObject copy = new GameObject(go.name, true);
				copy.tag = go.tag;
				copy.isActive = go.isActive;
				map[go] = copy;
				foreach (Component c in go.components)
				{
					Component k = (Component)Activator.CreateInstance(c.GetType(), true);
					k.attachedTo = copy;
					Behaviour b = c as Behaviour;
					if ((object)b != null) ((Behaviour)k).enabled = b.enabled;
					copy.components.Add(k);
					map[c] = k;
				}
			}
			foreach (GameObject go in all)
				foreach (Component c in go.components)
					for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (t.Assembly == typeof(Object).Assembly || f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false))
								f.SetValue(map[c], Remap(f.GetValue(c), map));
			foreach (GameObject go in all)
				foreach (Component c in go.components)
					((Component)map[c]).AfterClone(c);
			GameObject root = (GameObject)map[source];
			root.name = source.name + "(Clone)";
			// The clone is always made active, unlike Unity, where a clone of an inactive object
			// stays inactive.
			root.isActive = true;
			root.transform.parentTransform = null;
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			EngineHost.Activate(root);
			return map[original];
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				array = (Array)array.Clone();
				if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					for (int i = 0; i < array.Length; i++)
						array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					list.Add(Remap(item, map));
				return list;
			}
			// Any other reference, such as a plain serializable class instance, is shared with the
			// copy, where Unity's Instantiate gives the copy its own instance.
			return value;
		}
	}
}
