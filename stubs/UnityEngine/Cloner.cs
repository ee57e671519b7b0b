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

		// The fields Unity serializes: in the engine's own types every field not marked [NonSerialized];
		// elsewhere the public and [SerializeField] ones not marked [NonSerialized].
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool bEngine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(FLAGS))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
						continue;
					if (!bEngine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					yield return f;
				}
			}
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v;
				if (CopyValue(f.GetValue(src), f.FieldType, map, depth, out v))
					f.SetValue(dst, v);
			}
		}

		// false: a value Unity does not serialize (the copy keeps its own).
		static bool CopyValue(object v, Type declared, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (v == null)
				return true;
			Type t = v.GetType();
			if (v is Object)
			{
				object mapped;
				if (map.TryGetValue(v, out mapped))
					result = mapped;
				return true;
			}
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType)
				return true;
			if (depth >= 7)
				return false;
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1)
					return false;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1, out e))
						na.SetValue(e, i);
				}
				result = na;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v;
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in l)
				{
					object ne;
					CopyValue(e, t.GetGenericArguments()[0], map, depth + 1, out ne);
					nl.Add(ne);
				}
				result = nl;
				return true;
			}
			if (t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map, depth + 1);
				result = n;
				return true;
			}
			return false;
		}
	}
}
