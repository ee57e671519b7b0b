// Stands in for the Unity engine: the player loop. The host (stubs/Player) and the tests drive it:
//   UnityEngine.Engine.Frame()          runs one frame: Time advances by Engine.FrameTime (1/30 s, scaled by Time.timeScale),
//                                       then Start, Update, coroutines, animation events, LateUpdate, then the pending Destroys;
//   UnityEngine.Engine.RunFrames(n)     runs n frames.
// Awake/OnEnable run when a component becomes active (AddComponent, Instantiate, SetActive), OnDisable/OnDestroy when it stops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();

		// ---- loop

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		/// <summary>
		/// A frame here sends no FixedUpdate or OnGUI, and no physics or rendering runs, unlike
		/// Unity's player loop, which calls both messages every frame as their times come.
		/// </summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			ProcessDestroys();

			MonoBehaviour[] all = s_behaviours.ToArray();
			foreach (MonoBehaviour b in all)
			{
				if (Runs(b) && !b.m_bStarted)
				{
					b.m_bStarted = true;
					Messages.Call(b, "Start", null, true);
				}
			}
			foreach (MonoBehaviour b in all)
			{
				if (Runs(b) && b.m_bStarted)
					Messages.Call(b, "Update", null, false);
			}

			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (b.m_bDestroyed || b.m_coroutines.Count == 0)
					continue;
				// A coroutine that yields WaitForEndOfFrame resumes here in the next frame, before
				// LateUpdate, together with those that yield null, whereas Unity resumes it at the
				// end of the same frame, after rendering.
				foreach (Coroutine c in b.m_coroutines.ToArray())
					c.Step();
			}
			Animation.SampleAll();

			foreach (MonoBehaviour b in all)
			{
				if (Runs(b) && b.m_bStarted)
					Messages.Call(b, "LateUpdate", null, false);
			}
			ProcessDestroys();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.m_bDestroyed && b.m_bOnEnabled;
		}

		// ---- scene registry

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			s_objects.RemoveAll(o => o.m_bDestroyed);
			return new List<GameObject>(s_objects);
		}

		// ---- messages at Unity's times

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.m_bAsset || Cloner.s_nBuilding > 0)
				return;
			s_behaviours.Add(b);
			Sync(b);
		}

		// Brings a behaviour's messages in line with its state: Awake once active, OnEnable/OnDisable as it turns on/off.
		internal static void Sync(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			if (go == null || go.m_bAsset || b.m_bDestroyed || Cloner.s_nBuilding > 0)
				return;
			bool bActive = go.activeInHierarchy;
			if (bActive && !b.m_bAwoken)
			{
				b.m_bAwoken = true;
				Messages.Call(b, "Awake", null, false);
				if (b.m_bDestroyed)
					return;
				bActive = go.activeInHierarchy;
			}
			bool bOn = bActive && b.enabled;
			if (bOn && !b.m_bOnEnabled)
			{
				b.m_bOnEnabled = true;
				Messages.Call(b, "OnEnable", null, true);
			}
			else if (!bOn && b.m_bOnEnabled)
			{
				b.m_bOnEnabled = false;
				Messages.Call(b, "OnDisable", null, false);
			}
			if (!go.activeInHierarchy)
				b.StopAllCoroutines();
		}

		internal static void SyncTree(GameObject go)
		{
			if (go.m_bAsset || Cloner.s_nBuilding > 0)
				return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour)
					Sync((MonoBehaviour)c);
			}
			foreach (Transform t in go.transform.m_children.ToArray())
				SyncTree(t.gameObject);
		}

		// ---- destroy

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj.m_bDestroyPending)
				return;
			obj.m_bDestroyPending = true;
			s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroys()
		{
			float now = Time.time;
			List<Object> due = new List<Object>();
			for (int i = 0; i < s_destroys.Count; i++)
			{
				if (s_destroys[i].Value <= now)
				{
					due.Add(s_destroys[i].Key);
					s_destroys.RemoveAt(i--);
				}
			}
			foreach (Object o in due)
				DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_bDestroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.m_children.ToArray())
					DestroyNow(t.gameObject);
				foreach (Component c in go.m_components.ToArray())
				{
					if (!(c is Transform))
						DestroyNow(c);
				}
				Transform p = go.transform.m_parent;
				if (p != null)
					p.m_children.Remove(go.transform);
				go.transform.m_bDestroyed = true;
				go.m_bDestroyed = true;
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
				return;
			}
			if (comp != null)
			{
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null)
				{
					b.StopAllCoroutines();
					if (b.m_bOnEnabled)
					{
						b.m_bOnEnabled = false;
						Messages.Call(b, "OnDisable", null, false);
					}
					if (b.m_bAwoken)
						Messages.Call(b, "OnDestroy", null, false);
					s_behaviours.Remove(b);
				}
				if (comp.gameObject != null)
					comp.gameObject.m_components.Remove(comp);
			}
			obj.m_bDestroyed = true;
		}
	}
}
