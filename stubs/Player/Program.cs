// Stands in for the Unity player (the host): builds the first scene, runs the engine stand-in's frame loop, reads typed commands.
//   CMD v0 v1 ... [text]   a button press: CpCmd.ProcessCmd with the eCmd of that name, its values and string;
//                          a word @Type names the button's component, the active object of that type (CMD ClickMsgBox 2 @MsgBox);
//                          @Type/HOLDER the one whose hierarchy path holds HOLDER, object names as screen prints them
//                          (TT_ShowToolTip 0 @CpUI_ItemSlot/m_CpUIList_Item/2, a list's row; @CpUI_UnitIcon/m_aSlot[0]);
//                          a trailing #N the Nth of them in the order they were made (@TooltipItem#2, the second tooltip)
//   input NAME TEXT        types TEXT into the active UIInput whose object is named NAME
//   submit NAME            presses Enter in the active UIInput whose object is named NAME
//   press NAME METHOD [ROW] presses a button that the prefab wires to a method (NGUI's button message): METHOD sent to the
//                          active object named NAME, with the button's object, or with ROW where the button is a list row's
//   screen                 prints the text of every active UILabel, by hierarchy path
//   quit                   ends (so does the end of the input)
// Frames run all the time, at the engine's frame time; a typed line is carried out between two frames.
// The working folder is the program's own, as a player's is its install folder (the game writes its table caches there).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
	static readonly BlockingCollection<string> s_lines = new BlockingCollection<string>();

	public static int Main(string[] args)
	{
		// the phone's clock on Korea's time, as the game's timers take it (server times put on 1970-01-01 09:00, DateTime.Now)
		Environment.SetEnvironmentVariable("TZ", "Asia/Seoul");
		TimeZoneInfo.ClearCachedData();
		Console.OutputEncoding = Encoding.UTF8;
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		BuildScene();

		Thread reader = new Thread(ReadInput);
		reader.IsBackground = true;
		reader.Start();

		while (true)
		{
			Engine.Frame();

			string line;
			while (s_lines.TryTake(out line))
			{
				if (line == null)
					return 0;
				if (!Execute(line))
					return 0;
			}
			Thread.Sleep((int)(Engine.FrameTime * 1000));
		}
	}

	static void ReadInput()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
			s_lines.Add(line);
		s_lines.Add(null);
	}

	// The first scene: a UI root with UIMgr and its three child roots (UI_CAMERA with its Camera), and a Main object with Main and PatchManager.
	public static void BuildScene()
	{
		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.SetActive(false);
		UIMgr uiMgr = uiRoot.AddComponent<UIMgr>();
		uiMgr.UI_CAMERA = Child(uiRoot, "UI_CAMERA");
		uiMgr.UI_CAMERA.AddComponent<Camera>();
		uiMgr.UI_Normal = Child(uiRoot, "UI_Normal");
		uiMgr.UI_Clipping = Child(uiRoot, "UI_Clipping");
		uiRoot.SetActive(true);

		GameObject main = new GameObject("Main");
		main.AddComponent<global::Main>();
		main.AddComponent<PatchManager>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// Returns false on quit.
	public static bool Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0)
			return true;

		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "quit":
				return false;
			case "screen":
				Console.Write(Screen());
				return true;
			case "input":
				if (words.Length < 2)
				{
					Console.WriteLine("usage: input NAME TEXT");
					return true;
				}
				if (!Input(words[1], words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : string.Empty))
					Console.WriteLine("no active input " + words[1]);
				return true;
			case "submit":
				UIInput field = words.Length > 1 ? FindInput(words[1]) : null;
				if (field == null)
					Console.WriteLine("no active input " + (words.Length > 1 ? words[1] : ""));
				else
				{
					try
					{
						field.Submit();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
				return true;
			case "press":
				GameObject target = words.Length > 2 ? FindObject(words[1]) : null;
				int nRow;
				if (target == null)
					Console.WriteLine("usage: press NAME METHOD [ROW], NAME an active object");
				else
				{
					try
					{
						target.SendMessage(words[2], words.Length > 3 && int.TryParse(words[3], out nRow) ? (object)nRow : target, SendMessageOptions.RequireReceiver);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
				return true;
		}

		eCmd cmd;
		if (!Enum.TryParse(words[0], out cmd))
		{
			Console.WriteLine("unknown command " + words[0]);
			return true;
		}

		// as a CpCmd button: five values, the string "Default" unless given, the component named by @Type (its object the button's)
		MonoBehaviour component = null;
		List<string> rest = new List<string>();
		foreach (string w in words)
		{
			if (w.StartsWith("@") && w.Length > 1)
				component = FindActive(w.Substring(1));
			else
				rest.Add(w);
		}
		words = rest.ToArray();

		int[] aValue = new int[5];
		string strValue = "Default";
		int i = 1;
		for (; i < words.Length && i - 1 < aValue.Length; ++i)
		{
			int n;
			if (!int.TryParse(words[i], out n))
				break;
			aValue[i - 1] = n;
		}
		if (i < words.Length)
			strValue = string.Join(" ", words, i, words.Length - i);

		// as Unity does with an exception in a button's handler: logged, and the game goes on
		try
		{
			CpCmd.ProcessCmd(cmd, aValue, strValue, component, false, component != null ? component.gameObject : null);
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
		return true;
	}

	static MonoBehaviour FindActive(string typeName)
	{
		int nth = 1;
		int sharp = typeName.LastIndexOf('#');
		if (sharp > 0 && int.TryParse(typeName.Substring(sharp + 1), out nth))
			typeName = typeName.Substring(0, sharp);
		string[] parts = typeName.Split(new char[] { '/' }, 2);
		Type type = typeof(CpCmd).Assembly.GetType(parts[0]);
		if (type == null)
			return null;
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(type))
		{
			MonoBehaviour b = o as MonoBehaviour;
			if (b != null && b.gameObject.activeInHierarchy && (parts.Length == 1 || ("/" + PathOf(b.transform) + "/").Contains("/" + parts[1] + "/")) && --nth <= 0)
				return b;
		}
		return null;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	public static bool Input(string name, string text)
	{
		UIInput input = FindInput(name);
		if (input == null)
			return false;
		input.text = text;
		return true;
	}

	static UIInput FindInput(string name)
	{
		foreach (UIInput input in UnityEngine.Object.FindObjectsOfType<UIInput>())
		{
			if (input.gameObject.name == name && input.gameObject.activeInHierarchy)
				return input;
		}
		return null;
	}

	static GameObject FindObject(string name)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.gameObject.name == name && t.gameObject.activeInHierarchy)
				return t.gameObject;
		}
		return null;
	}

	// "path: text" for every active label, walking the hierarchy from each root
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null)
				Walk(t, t.name, sb);
		}
		return sb.ToString();
	}

	static void Walk(Transform t, string path, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf)
			return;
		foreach (UILabel label in t.GetComponents<UILabel>())
		{
			if (label.enabled)
				sb.Append(path).Append(": ").Append(label.text).Append('\n');
		}
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			Walk(c, path + "/" + c.name, sb);
		}
	}
}
