// Stands in for the Unity engine: Transform, a GameObject's place in the tree and in space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		// ---- tree

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent)
				return;
			if (p != null && p.gameObject.m_bBlank && !gameObject.m_bBlankRow)
				Blank.MakeRoom(p);
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.SyncTree(gameObject);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the List's ArgumentOutOfRangeException, unlike Unity,
			// which throws a UnityException saying the child is out of bounds.
			return m_children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		public Transform Find(string name)
		{
			Transform t = FindPath(name, false);
			if (t == null && gameObject.m_bBlank)
				t = Blank.MakePath(this, name);
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		// "a/b/c": each step a direct child of that name.
		internal Transform FindPath(string path, bool bSelfFirst)
		{
			string[] parts = path.Split('/');
			Transform cur = this;
			int i = 0;
			if (bSelfFirst)
			{
				if (cur.name != parts[0])
					return null;
				i = 1;
			}
			for (; i < parts.Length && cur != null; i++)
			{
				if (parts[i].Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in cur.m_children)
				{
					if (c.name == parts[i] && !c.m_bDestroyed)
					{
						next = c;
						break;
					}
				}
				cur = next;
			}
			return cur;
		}

		// ---- space

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform t = m_parent; t != null; t = t.m_parent)
					s = Vector3.Scale(s, t.localScale);
				return s;
			}
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			// localEulerAngles has no setter here, unlike Unity, where assigning it sets
			// localRotation.
			get { return localRotation.eulerAngles; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return rotation * Vector3.Scale(lossyScale, p) + position;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public Vector3 InverseTransformDirection(Vector3 d)
		{
			return Quaternion.Inverse(rotation) * d;
		}
	}
}
