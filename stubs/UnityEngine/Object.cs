// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object and asset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of engine objects: each construction and each ShallowCopy takes the next instance ID,
	/// which is also the hash. Equality and the bool cast count a destroyed object as null. Destroy
	/// schedules through Engine, Instantiate goes through Cloner, and the Find calls walk the
	/// active objects of Engine's scene.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool m_bDestroyed;
		[NonSerialized] internal bool m_bDestroyPending;
		[NonSerialized] string m_strName = "";
		[NonSerialized] int m_nInstanceID = ++s_nLastID;
		static int s_nLastID;

		public virtual string name
		{
			get { return m_strName; }
			set { m_strName = value ?? ""; }
		}

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.m_nInstanceID = ++s_nLastID;
			o.m_bDestroyPending = false;
			return o;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Unity's "a destroyed object equals null".
		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_bDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			Object other = o as Object;
			if (o != null && other == null)
				return false;
			return this == other;
		}

		public override int GetHashCode()
		{
			return m_nInstanceID;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Engine.ScheduleDestroy(obj, t);
		}

		// The game loads no other level here, so every object already outlives the loads.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			return all.Length > 0 ? (T)all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsAssignableFrom(typeof(GameObject)))
					list.Add(go);
				foreach (Component c in go.m_components)
				{
					if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
					{
						Behaviour b = c as Behaviour;
						if (b == null || b.enabled)
							list.Add(c);
					}
				}
			}
			return list.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] ret = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				ret[i] = (T)all[i];
			return ret;
		}
	}
}
