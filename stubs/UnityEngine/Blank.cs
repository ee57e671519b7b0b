// Stands in for the Unity engine: blank placeholders for the prefabs and art that data/ does not hold.
// A blank GameObject answers GetComponent<T>() for a component it lacks by adding it, with the component's null
// inspector fields (public or [SerializeField], of GameObject, component or asset types, arrays too, and those inside the
// game's [Serializable] classes) filled with blank children named after their fields (a null array of plain values becomes empty); Transform.Find on it answers with a blank child of that name.
// A screen's row arrays stand under the list (CpUIList) that owns them, as in a real prefab (PlaceRows); a row of a
// [Serializable] class by its row object (its GameObject field), the row's other fields under that.
// A widget made so for a screen sends its events to the screen (its unset eventReceiver), as a prefab wires it.
// A child that the screen's prefab holds hidden (HIDDEN), which the screen's code shows when it needs it, starts hidden.
// A child that the screen's prefab stands under another of its fields' objects (UNDER) is made under that one.
// A prefab whose code finds children by path, not by field (SLOTS), holds them: the sort wheel's slots.
// A blank holding one of the icons that the info tooltip tells apart (ICONS) is not given another of them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	internal static class Blank
	{
		// length of a null inspector array of components on a blank placeholder
		const int NULL_ARRAY_LENGTH = 16;

		// the children (screen type.field) that the screens' prefabs hold hidden: the defense dungeon's guide, which the
		// battle screen shows only to a user who has not seen it (CpUI_Battle.CheckTutorial), and the tray's "connect reward
		// due" icon, which the tray shows only once the reward's hour has passed (CpUI_TrayUserInfo.UpdateUI_ConnectReward);
		// a select box row's pick mark, shown on a pick (CpUI_SelectGacha.SelectGachaSlot)
		static readonly HashSet<string> HIDDEN = new HashSet<string> { "CpUI_Battle.m_utDefenceInfo", "CpUI_TrayUserInfo.m_utOpenConnectReward",
			"CpUI_SelectGacha_Slot.m_usSelect" };

		// the children (screen type.field) that the screens' prefabs stand under another field's object: the upgrade count box's
		// count, the label of its input (CpUI_SelectBox reads the typed count off it, and writes the clamped count into the input)
		static readonly Dictionary<string, string> UNDER = new Dictionary<string, string> { { "CpUI_SelectBox.m_ulCount", "m_upInput" } };

		// the touched icons that the info tooltip tells apart by the one its object holds (TooltipInfo.GetComponentType):
		// a blank placeholder holding one of them, as its prefab's object, is none of the others
		static readonly HashSet<string> ICONS = new HashSet<string> { "CpUI_ItemSlot", "CpUI_UnitIcon", "CpUI_ChatList", "CpUI_Attendance_Slot" };

		internal static bool IsOtherIcon(GameObject go, Type type)
		{
			return ICONS.Contains(type.Name) && go.m_components.Exists(c => ICONS.Contains(c.GetType().Name) && !c.m_bDestroyed);
		}

		// the prefabs (by name) whose code finds their slots by path: the sort wheel's, under panel_clipping/scale, as many as
		// the largest count InvenSort.Show asks (the units' 11), each a button (CpCmd ClickSortMenu) with its label
		static readonly Dictionary<string, int> SLOTS = new Dictionary<string, int> { { "InvenSort", 11 } };

		internal static GameObject MakePrefab(string name)
		{
			GameObject go = new GameObject(name, true);
			go.m_bBlank = true;
			int nSlots;
			SLOTS.TryGetValue(name, out nSlots);
			for (int i = 0; i < nSlots; ++i)
			{
				Transform slot = MakePath(go.transform, "panel_clipping/scale/slot" + i);
				MakePath(slot, "label");
				Component cmd = slot.gameObject.GetComponent(FindType("CpCmd"));
				cmd.GetType().GetField("UICmd").SetValue(cmd, "ClickSortMenu");
			}
			return go;
		}

		internal static bool CanAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)
				&& type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		// a component type by its class name, in any loaded assembly
		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in a.GetTypes())
				{
					if (t.Name == name && typeof(Component).IsAssignableFrom(t))
						return t;
				}
			}
			return null;
		}

		static GameObject MakeChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, parent.gameObject.m_bAsset);
			go.m_bBlank = true;
			go.transform.m_parent = parent;
			parent.m_children.Add(go.transform);
			if (!go.m_bAsset)
				Engine.SyncTree(go);
			return go;
		}

		internal static Transform MakePath(Transform from, string path)
		{
			Transform cur = from;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = cur.FindPath(part, false);
				if (next == null)
					next = MakeChild(cur, part).transform;
				cur = next;
			}
			return cur;
		}

		// Only the game's own components get their fields filled; the engine's and the widget kit's keep their own.
		static bool IsProjectType(Type t)
		{
			return !Cloner.IsStandIn(t.Assembly);
		}

		// the component types being filled just now: a field of one of them (a loop of types) stays null
		static readonly HashSet<Type> s_filling = new HashSet<Type>();

		internal static void FillFields(Component c)
		{
			if (!IsProjectType(c.GetType()) || !s_filling.Add(c.GetType()))
				return;
			try
			{
				FillFieldsOf(c, c.transform, "");
			}
			finally
			{
				s_filling.Remove(c.GetType());
			}
		}

		// o is the component, or a [Serializable] class of the game's held in one of its fields (named by prefix)
		static void FillFieldsOf(object o, Transform tr, string prefix)
		{
			PlaceRows(o, tr, prefix);
			foreach (FieldInfo f in Cloner.SerializedFields(o.GetType()))
			{
				if (!IsProjectType(f.DeclaringType))
					continue;
				Type ft = f.FieldType;
				if (s_filling.Contains(ft.IsArray ? ft.GetElementType() : ft))
					continue;
				object v = f.GetValue(o);
				if (v == null && ft.IsArray && ft.GetArrayRank() == 1 && !typeof(Object).IsAssignableFrom(ft.GetElementType()))
				{
					// as Unity's serializer: an array of plain values is empty, not null
					f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
				}
				else if (ft.IsArray && ft.GetArrayRank() == 1 && typeof(Object).IsAssignableFrom(ft.GetElementType()))
				{
					Type et = ft.GetElementType();
					if (!CanMake(et))
						continue;
					Array a = (Array)v;
					if (a == null)
					{
						a = Array.CreateInstance(et, NULL_ARRAY_LENGTH);
						f.SetValue(o, a);
					}
					for (int i = 0; i < a.Length; i++)
					{
						if (a.GetValue(i) == null)
							a.SetValue(Make(tr, prefix + f.Name + "[" + i + "]", et), i);
					}
				}
				else if (v == null && typeof(Object).IsAssignableFrom(ft) && CanMake(ft))
				{
					f.SetValue(o, v = Make(Parent(o, f, tr), prefix + f.Name, ft));
					if (HIDDEN.Contains(o.GetType().Name + "." + f.Name))
						(v as GameObject ?? ((Component)v).gameObject).SetActive(false);
				}
				else if (ft.IsArray && IsPlainClass(ft.GetElementType()))
				{
					// as Unity's serializer: each entry of an array of [Serializable] classes is there, its fields filled
					Array a = (Array)v;
					for (int i = 0; i < a.Length; i++)
					{
						if (a.GetValue(i) == null)
							a.SetValue(Activator.CreateInstance(ft.GetElementType()), i);
						FillPlain(a.GetValue(i), tr, prefix + f.Name + "[" + i + "].");
					}
				}
				else if (IsPlainClass(ft))
				{
					if (v == null)
						f.SetValue(o, v = Activator.CreateInstance(ft));
					FillPlain(v, tr, prefix + f.Name + ".");
				}
			}
		}

		// the object a field's child stands under: tr, or the object of the field UNDER names
		static Transform Parent(object o, FieldInfo f, Transform tr)
		{
			string under;
			if (!UNDER.TryGetValue(o.GetType().Name + "." + f.Name, out under))
				return tr;
			object p = o.GetType().GetField(under).GetValue(o);
			return p is GameObject ? ((GameObject)p).transform : p is Component ? ((Component)p).transform : tr;
		}

		// the game's list: it takes its rows from its own children when it wakes
		const string LIST_TYPE = "CpUIList";

		// what a field's name says it is about: m_CpUIList_BattleArenaReward -> BattleArenaReward, m_ulRankList -> Rank,
		// m_aItem_BattleArenaReward -> ItemBattleArenaReward, m_aItem -> "" (a row array also drops a trailing Item)
		static string Key(FieldInfo f, bool bRows)
		{
			string s = Regex.Replace(Regex.Replace(f.Name, "^m_|CpUI(List)?|_", ""), "^[a-z]+", "");
			return Regex.Replace(s, bRows ? "(List|Item)$" : "List$", "");
		}

		// As a real prefab: a screen's row arrays (of the game's components, or of its [Serializable] classes with a row
		// object) are made under the list that owns them, before the list wakes. A row array goes to the list whose key its own key holds (the longest); else a plain one (m_aItem)
		// to the plain list (m_CpUIList); else to the first list still without rows.
		static void PlaceRows(object o, Transform tr, string prefix)
		{
			List<FieldInfo> lists = new List<FieldInfo>(), rows = new List<FieldInfo>();
			foreach (FieldInfo f in Cloner.SerializedFields(o.GetType()))
			{
				Type et = f.FieldType.IsArray ? f.FieldType.GetElementType() : null;
				Array a = f.GetValue(o) as Array;
				if (f.FieldType.Name == LIST_TYPE && f.GetValue(o) == null)
					lists.Add(f);
				else if (et != null && et.Name != LIST_TYPE && IsProjectType(et) && (CanAdd(et) || RowObject(et) != null) && (a == null || a.Length > 0 && a.GetValue(0) == null))
					rows.Add(f);
			}
			Dictionary<FieldInfo, List<FieldInfo>> owned = new Dictionary<FieldInfo, List<FieldInfo>>();
			foreach (FieldInfo l in lists)
				owned[l] = new List<FieldInfo>();
			List<FieldInfo> left = new List<FieldInfo>();
			foreach (FieldInfo r in rows)
			{
				FieldInfo best = null;
				foreach (FieldInfo l in lists)
				{
					if (Key(l, false).Length > 0 && Key(r, true).Contains(Key(l, false)) && (best == null || Key(l, false).Length > Key(best, false).Length))
						best = l;
				}
				if (best != null)
					owned[best].Add(r);
				else
					left.Add(r);
			}
			foreach (bool bPlain in new bool[] { true, false })
			{
				foreach (FieldInfo r in left)
				{
					if ((Key(r, true).Length == 0) != bPlain)
						continue;
					FieldInfo to = (bPlain ? lists.Find(l => Key(l, false).Length == 0) : null) ?? lists.Find(l => owned[l].Count == 0);
					if (to != null)
						owned[to].Add(r);
				}
			}
			foreach (FieldInfo l in lists)
			{
				if (owned[l].Count == 0)
					continue;
				GameObject list = MakeChild(tr, prefix + l.Name);
				foreach (FieldInfo r in owned[l])
				{
					Array a = (Array)r.GetValue(o) ?? Array.CreateInstance(r.FieldType.GetElementType(), NULL_ARRAY_LENGTH);
					r.SetValue(o, a);
					for (int i = 0; i < a.Length; i++)
					{
						Type et = a.GetType().GetElementType();
						FieldInfo row = RowObject(et);
						if (row == null)
						{
							a.SetValue(Make(list.transform, prefix + r.Name + "[" + i + "]", et), i);
							((Component)a.GetValue(i)).gameObject.m_bBlankRow = true;
							continue;
						}
						// a [Serializable] class's row: its row object under the list, its other fields under that
						GameObject go = MakeChild(list.transform, prefix + r.Name + "[" + i + "]");
						go.m_bBlankRow = true;
						a.SetValue(Activator.CreateInstance(et), i);
						row.SetValue(a.GetValue(i), go);
						FillPlain(a.GetValue(i), go.transform, "");
					}
				}
				l.SetValue(o, list.GetComponent(l.FieldType));
			}
		}

		// A screen whose code makes its own rows under a list (and runs the list's Init again) had none there in its
		// prefab: the blank rows go back to the screen's root when the code's first row comes in.
		internal static void MakeRoom(Transform list)
		{
			foreach (Transform t in list.m_children.ToArray())
			{
				if (!t.gameObject.m_bBlankRow)
					continue;
				t.gameObject.m_bBlankRow = false;
				t.SetParent(list.m_parent, false);
			}
		}

		// a row of a [Serializable] class (CpUI_Store_FriendList.CFriendList): its GameObject field, the row's object
		static FieldInfo RowObject(Type t)
		{
			return IsPlainClass(t) ? Array.Find(t.GetFields(), f => f.FieldType == typeof(GameObject)) : null;
		}

		// a [Serializable] class of the game's (not an engine object), as Unity stores one in a field
		static bool IsPlainClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && IsProjectType(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static void FillPlain(object o, Transform tr, string prefix)
		{
			if (!s_filling.Add(o.GetType()))
				return;
			try
			{
				FillFieldsOf(o, tr, prefix);
			}
			finally
			{
				s_filling.Remove(o.GetType());
			}
		}

		static bool CanMake(Type t)
		{
			if (t == typeof(GameObject) || t == typeof(Transform))
				return true;
			if (typeof(Component).IsAssignableFrom(t))
				return CanAdd(t);
			return !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static Object Make(Transform parent, string name, Type t)
		{
			if (t == typeof(GameObject))
				return MakeChild(parent, name);
			if (t == typeof(Transform))
				return MakeChild(parent, name).transform;
			if (typeof(Component).IsAssignableFrom(t))
				return Wire(MakeChild(parent, name).GetComponent(t), parent.gameObject);
			Object o = (Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}

		// as a prefab wires a screen's widget to it: a widget's unset event receiver (an input's Enter) is the screen's object
		static Component Wire(Component c, GameObject screen)
		{
			FieldInfo f = c.GetType().GetField("eventReceiver");
			if (f != null && f.FieldType == typeof(GameObject) && f.GetValue(c) == null)
				f.SetValue(c, screen);
			return c;
		}
	}
}
