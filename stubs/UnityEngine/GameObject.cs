// Stands in for the Unity engine: GameObject, a node of the object tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_components = new List<Component>();
		[NonSerialized] internal bool m_bActive = true;
		[NonSerialized] internal bool m_bAsset;			// a loaded prefab: outside the scene, no messages
		[NonSerialized] internal bool m_bBlank;			// a placeholder for a prefab data/ does not hold
		[NonSerialized] internal bool m_bBlankRow;		// a blank row the placeholder made under a list
		[NonSerialized] Transform m_transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool bAsset)
		{
			this.name = name;
			m_bAsset = bAsset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!bAsset)
				Engine.Register(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_bActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_bActive)
					return false;
				Transform p = m_transform.m_parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_bActive == value)
				return;
			m_bActive = value;
			Engine.SyncTree(this);
		}

		// ---- components

		public Component AddComponent(Type componentType)
		{
			return AddComponentInternal(componentType, m_bBlank);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponentInternal(Type componentType, bool bFillBlank)
		{
			if (componentType == typeof(Transform))
				return m_transform;
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponents(req.m_Type0).Length == 0)
					AddComponentInternal(req.m_Type0, bFillBlank);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (bFillBlank)
				Blank.FillFields(c);
			Engine.OnComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
					return c;
			}
			// On a placeholder object (m_bBlank), a missing component that Blank allows is created
			// and returned. Unity's GetComponent never adds one and gives null when none is found.
			if (m_bBlank && Blank.CanAdd(type) && !Blank.IsOtherIcon(this, type))
				return AddComponentInternal(type, true);
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
			{
				if (c.GetType().Name == type && !c.m_bDestroyed)
					return c;
			}
			if (m_bBlank)
			{
				Type t = Blank.FindType(type);
				if (t != null && Blank.CanAdd(t))
					return AddComponentInternal(t, true);
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
					list.Add(c);
			}
			return list.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return ToArray<T>(GetComponents(typeof(T)));
		}

		public Component GetComponentInChildren(Type type)
		{
			Component c = FindInChildren(type);
			// A placeholder that finds nothing in itself or its active children adds the component
			// to itself here, instead of giving null as Unity does.
			if (c == null && m_bBlank && Blank.CanAdd(type))
				return AddComponentInternal(type, true);
			return c;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		// on active objects only
		Component FindInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
					return c;
			}
			foreach (Transform t in m_transform.m_children)
			{
				Component c = t.gameObject.FindInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return ToArray<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
					list.Add(c);
			}
			foreach (Transform t in m_transform.m_children)
				t.gameObject.CollectInChildren(type, includeInactive, list);
		}

		internal static T[] ToArray<T>(Component[] cs)
		{
			T[] ret = new T[cs.Length];
			for (int i = 0; i < cs.Length; i++)
				ret[i] = (T)(object)cs[i];
			return ret;
		}

		// ---- messages

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// messages are not sent to inactive objects
			if (!activeInHierarchy)
				return;
			bool bFound = false;
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour && !c.m_bDestroyed)
					bFound |= Messages.Send(c, methodName, value, true);
			}
			if (!bFound && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		// ---- lookup

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.m_transform.m_parent != null || !go.activeInHierarchy)
					continue;
				if (name.StartsWith("/"))
				{
					Transform t = go.m_transform.FindPath(name.Substring(1), true);
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
					continue;
				}
				GameObject found = FindDeep(go, name);
				if (found != null)
					return found;
			}
			return null;
		}

		static GameObject FindDeep(GameObject go, string name)
		{
			if (!go.activeInHierarchy)
				return null;
			if (name.IndexOf('/') < 0)
			{
				if (go.name == name)
					return go;
			}
			else
			{
				Transform t = go.m_transform.FindPath(name, true);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			foreach (Transform c in go.m_transform.m_children)
			{
				GameObject found = FindDeep(c.gameObject, name);
				if (found != null)
					return found;
			}
			return null;
		}

	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}
}
