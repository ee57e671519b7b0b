// Stands in for the Unity engine: Instantiate's deep copy of a GameObject tree, its components and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static int s_nBuilding;		// > 0 while a copy is being built: no messages yet
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool bPlace, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (srcComp != null)
				srcGo = srcComp.gameObject;
			if (srcGo == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			s_nBuilding++;
			try
			{
				root = CopyTree(srcGo, map);
				foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				{
					if (kv.Key is Component && !(kv.Key is Transform))
						CopyFields(kv.Key, kv.Value, map, 0);
				}
			}
			finally
			{
				s_nBuilding--;
			}
			root.name = srcGo.name + "(Clone)";
			if (parent != null)
				root.transform.SetParent(parent, false);
			if (bPlace)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			foreach (object o in map.Values)
			{
				MonoBehaviour b = o as MonoBehaviour;
				if (b != null)
					Engine.OnComponentAdded(b);
			}
			return srcComp != null ? (Object)map[srcComp] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_bActive = src.m_bActive;
			go.m_bBlank = src.m_bBlank;
			go.m_bBlankRow = src.m_bBlankRow;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_bDestroyed)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = go;
				go.m_components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.m_children)
			{
				if (child.m_bDestroyed)
					continue;
				GameObject cgo = CopyTree(child.gameObject, map);
				cgo.transform.m_parent = t;
				t.m_children.Add(cgo.transform);
			}
			return go;
		}

		// The stand-ins of the engine and of the widget kit (NGUI): they keep their state in plain private fields
		// where the real ones mark theirs [SerializeField].
		internal static bool IsStandIn(Assembly a)
		{
			return a == typeof(Object).Assembly || a.GetName().Name == "NGUI";
		}

		// The fields Unity serializes: public or [SerializeField] (in the stand-ins any), not [NonSerialized],
		// of a type it stores.
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool bStandIn = IsStandIn(t.Assembly);
				foreach (FieldInfo f in t.GetFields(FLAGS))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!bStandIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					if (!Stored(f.FieldType, false))
						continue;
					yield return f;
				}
			}
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		// values, strings, engine objects, one level of array or List<> of those, and [Serializable] classes
		static bool Stored(Type t, bool bInCollection)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray || IsList(t))
			{
				if (bInCollection || (t.IsArray && t.GetArrayRank() != 1))
					return false;
				return Stored(t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0], true);
			}
			return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		// Engine objects inside the copied tree are swapped for their copies; collections and plain classes are copied
		// (Unity stops at 7 levels of nested classes).
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			Type t = v.GetType();
			if (v is Object)
			{
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			if (t.IsValueType || v is string)
				return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return na;
			}
			if (IsList(t))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					nl.Add(CopyValue(e, map, depth));
				return nl;
			}
			if (depth >= 7)
				return null;
			object n = RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
	}
}
