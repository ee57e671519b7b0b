// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour, the parts attached to a GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		/// <summary>
		/// With no GameObject this stub keeps the name on the component itself, whereas a Unity
		/// component always belongs to a GameObject and its name is always that GameObject's name.
		/// </summary>
		public override string name
		{
			get { return m_gameObject != null ? m_gameObject.name : base.name; }
			set
			{
				if (m_gameObject != null)
					m_gameObject.name = value;
				else
					base.name = value;
			}
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value)
		{
			m_gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

	}

	public class Behaviour : Component
	{
		bool m_bEnabled = true;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value)
					return;
				m_bEnabled = value;
				if (this is MonoBehaviour)
					Engine.Sync((MonoBehaviour)this);
			}
		}

	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_bAwoken;
		[NonSerialized] internal bool m_bStarted;
		[NonSerialized] internal bool m_bOnEnabled;		// OnEnable called, OnDisable not yet
		[NonSerialized] internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutine.Start(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_coroutines.ToArray())
			{
				if (c.m_routine == routine)
					c.Stop();
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				c.Stop();
		}

	}
}
