// Stands in for the game's login, game, chat and battle servers: the client's own framing and structs, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using NETWORK;
using NETWORK.Protocol;
using NETWORK.Util;

/// <summary>
/// A user the stand-in holds: what the login, user info and inventory replies carry.
/// Unit and item indexes are rows of data/'s CharData and ItemData tables.
/// </summary>
public partial class StandInUser
{
	public string strName = "Hero";
	public byte byLevel = 10;
	public int nExp = 1050;					// half way through level 10 (UserExpData); the level and gold that creating a guild needs
	public byte byKingdom = 1;
	public int nMoney = 100000;
	public int nGem = 100;
	public int nHCoin = 10;
	public ulong nSessionKey = 0x5EED;
	public List<UNIT_DATA_S> aUnit = new List<UNIT_DATA_S>();	// the units it owns (serials from 1001) and its items (from 2001)
	public List<ITEM_DATA_S> aItem = new List<ITEM_DATA_S>();
	public int nSp = 30, nSpMax = 30;
	public int nAp = 10, nApMax = 10;
	public byte byFriendMax = 20;		// the friends it may hold
	public byte byTrialNCnt, byTrialHCnt;	// the trial tower's entries left today (normal, hard; Stages.cs)
	public long tLastGoldTree;		// when the gold tree was last harvested (unix seconds)
	public long tLastConnectReward;	// when the last connect reward was taken, and how many were taken
	public int nConnectRewardCnt;
	public ushort wStageIdx;		// the stage entered last (ENTER_STAGE), its type, and its explores since
	public byte byStageType;
	public int nProcCnt;

	public StandInUser()
	{
		AddUnit(1);		// Lire0
		AddUnit(7);		// Mari0
		AddItem(5, 1);		// a wooden sword (Sword0)
		AddItem(6, 1);		// an AP potion (ApPotion0)
		AddItem(100, 3);	// quick battle tickets (RaidTick0)
		AddItem(8, 3);		// SP potions (SpPotion0)
	}

	// A new unit of that CharData row, level 1.
	public UNIT_DATA_S AddUnit(ushort wIdx)
	{
		UNIT_DATA_S unit = new UNIT_DATA_S(true);
		unit.wIdx = wIdx;
		unit.Serial = 1001 + aUnit.Count;
		while (aUnit.Exists(u => u.Serial == unit.Serial))
			++unit.Serial;
		unit.byLevel = 1;
		aUnit.Add(unit);
		return unit;
	}

	// nCount of that ItemData row: onto the one it owns already where the row stacks (nOverlap > 1), else a new one.
	public ITEM_DATA_S AddItem(ushort wIdx, int nCount)
	{
		CItemData data = ItemTbl.GetData(wIdx);
		int i = data != null && data.nOverlap > 1 ? aItem.FindIndex(it => it.wIdx == wIdx) : -1;
		if (i >= 0)
		{
			ITEM_DATA_S had = aItem[i];
			had.nCount += nCount;
			aItem[i] = had;
			return had;
		}
		ITEM_DATA_S item = new ITEM_DATA_S(true);
		item.wIdx = wIdx;
		item.Serial = Math.Max(2001 + aItem.Count, nLastItemSerial + 1);
		while (aItem.Exists(it => it.Serial == item.Serial))
			++item.Serial;
		nLastItemSerial = item.Serial;
		item.nCount = nCount;
		for (int o = 0; o < item.aOptionType.Length; ++o)
			item.aOptionType[o] = 0xff;		// no extra option
		if (data != null && data.itemType < eItemType.Design)
			item.bLock[1] = 1;		// gear's second card slot, locked until bought (ADD_ITEM_CARDSLOT)
		aItem.Add(item);
		return item;
	}
}

public partial class StandInServer : IDisposable
{
	public const int LOGIN_PORT = 10000;	// where LogIn dials
	public const string ADDR = "127.0.0.1";
	public static readonly string Addr = Environment.GetEnvironmentVariable("SERVER_ADDR") ?? ADDR;	// a setting may move it on the loopback

	public readonly int[] aPort;			// by LINE
	public PACKET_VERSION ePacketVersion = PACKET_VERSION.PV_LOCAL_KEY;
	public int nLoginResult = (int)NET_RESULT.RES_SUCCESS;	// what the login answers; a test may set another result
	public Action<string> Log = s => Console.WriteLine(s);

	// The reply struct the client's handler reads, by line, type and id (from Net.RegistHandler).
	readonly Dictionary<int, Type> m_Reply = new Dictionary<int, Type>();
	readonly List<TcpListener> m_Listeners = new List<TcpListener>();
	readonly List<TcpClient> m_Clients = new List<TcpClient>();
	readonly Assembly m_Game = typeof(Net).Assembly;
	readonly List<string> m_Requests = new List<string>();
	readonly Dictionary<int, MethodInfo> m_Handles = new Dictionary<int, MethodInfo>();
	readonly Dictionary<string, List<MethodInfo>> m_Fills = new Dictionary<string, List<MethodInfo>>();
	static readonly Random s_Rand = new Random();	// the draws of every part (gacha, crafting, ...)
	[ThreadStatic] static int t_nLine;				// the request being answered: its line, and the replies so far
	[ThreadStatic] static List<byte[]> t_Replies;
	volatile bool m_bStop;

	public StandInServer(int nLoginPort = LOGIN_PORT, int nGamePort = LOGIN_PORT + 1, int nChatPort = LOGIN_PORT + 2, int nBattlePort = LOGIN_PORT + 3)
	{
		aPort = new int[] { nLoginPort, nGamePort, nChatPort, nBattlePort };
	}

	/// <summary>
	/// How many requests of this type and id have come in on any line.
	/// </summary>
	public int Received(MSGT eType, int nMsg)
	{
		string key = eType + " " + nMsg;
		lock (m_Requests)
			return m_Requests.FindAll(r => r == key).Count;
	}

	static int Key(int nLine, int nType, int nMsg)
	{
		return (nLine << 16) | (nType << 8) | nMsg;
	}

	public void Start()
	{
		if (Net.m_Net == null)
			Net.Init();
		foreach (MethodInfo m in typeof(StandInServer).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			foreach (HandlesAttribute h in m.GetCustomAttributes<HandlesAttribute>())
				m_Handles[((int)h.eType << 8) | h.nMsg] = m;
			foreach (FillsAttribute f in m.GetCustomAttributes<FillsAttribute>())
			{
				if (!m_Fills.ContainsKey(f.strName))
					m_Fills[f.strName] = new List<MethodInfo>();
				m_Fills[f.strName].Add(m);
			}
		}
		for (int l = 0; l < (int)LINE.MAX; ++l)
		{
			Network.Callback[,] table = Net.m_Net[l].netHandler;
			for (int t = 0; t < table.GetLength(0); ++t)
				for (int m = 0; m < table.GetLength(1); ++m)
					if (table[t, m] != null)
					{
						Type type = ReadType(table[t, m].Method);
						if (type != null)
							m_Reply[Key(l, t, m)] = type;
					}
		}

		for (int l = 0; l < (int)LINE.MAX; ++l)
		{
			TcpListener listener = new TcpListener(IPAddress.Parse(Addr), aPort[l]);
			listener.Start();
			m_Listeners.Add(listener);
			int nLine = l;
			Thread thread = new Thread(() => Accept(listener, nLine));
			thread.IsBackground = true;
			thread.Start();
			Log("[server] " + (LINE)l + " line on " + Addr + ":" + aPort[l]);
		}
	}

	public void Dispose()
	{
		m_bStop = true;
		foreach (TcpListener listener in m_Listeners)
			listener.Stop();
		lock (m_Clients)
		{
			foreach (TcpClient client in m_Clients)
				client.Close();
			m_Clients.Clear();
		}
	}

	// The struct a handler reads: the T of its NetUtil.PACKET<T> call.
	static Type ReadType(MethodInfo method)
	{
		MethodBody body = method.GetMethodBody();
		if (body == null)
			return null;
		byte[] il = body.GetILAsByteArray();
		for (int i = 0; i + 4 < il.Length; ++i)
		{
			if (il[i] != 0x28)		// call
				continue;
			try
			{
				MethodBase callee = method.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1));
				if (callee is MethodInfo mi && mi.IsGenericMethod && mi.Name == "PACKET" && mi.DeclaringType == typeof(NetUtil))
					return mi.GetGenericArguments()[0];
			}
			catch (Exception)
			{
			}
		}
		return null;
	}

	void Accept(TcpListener listener, int nLine)
	{
		while (!m_bStop)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch (Exception)
			{
				return;
			}
			lock (m_Clients)
				m_Clients.Add(client);
			Thread thread = new Thread(() => Serve(client, nLine));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	void Serve(TcpClient client, int nLine)
	{
		Log("[server] " + (LINE)nLine + " client connected");
		NetworkStream stream = client.GetStream();
		// the game line hears the stand-in's clock each minute, which the client's timers (connect reward, gold tree) count from
		Timer clock = nLine != (int)LINE.GAME ? null : new Timer(_ => Tick(stream), null, 60 * 1000, 60 * 1000);
		try
		{
			while (!m_bStop)
			{
				PACKET p = Network.ReadPacket(stream, ePacketVersion, 0);
				foreach (byte[] reply in Answer(nLine, p))
					Write(stream, reply);
			}
		}
		catch (IOException)
		{
		}
		catch (ObjectDisposedException)
		{
		}
		catch (Exception e)
		{
			Log("[server] " + e);
		}
		Log("[server] " + (LINE)nLine + " client closed");
		if (clock != null)
			clock.Dispose();
		client.Close();
		lock (m_Clients)
			m_Clients.Remove(client);
	}

	void Tick(NetworkStream stream)
	{
		Log("[server] GAME USER 144 -> SERVER_TIME_RES_S_TO_C (the minute's clock)");
		Write(stream, Network.MakePacket(MSGT.USER, 144, ServerTime(), ePacketVersion, 0, 0));
	}

	// One packet to the client, whole (the clock's and the replies' do not interleave); a closed line takes nothing.
	static void Write(NetworkStream stream, byte[] packet)
	{
		try
		{
			lock (stream)
				stream.Write(packet, 0, packet.Length);
		}
		catch (Exception e) when (e is IOException || e is ObjectDisposedException)
		{
		}
	}

	/// <summary>
	/// The replies to one request: the struct the client registered for id + 1 on this line, result
	/// success, fields of the same name copied from the request; the login also gets the server list.
	/// </summary>
	public List<byte[]> Answer(int nLine, PACKET p)
	{
		int nType = p.head.H.m_byType;
		int nMsg = p.head.H.m_byMsg;
		List<byte[]> replies = new List<byte[]>();
		lock (m_Requests)
			m_Requests.Add((MSGT)nType + " " + nMsg);
		t_nLine = nLine;
		t_Replies = replies;

		MethodInfo handle;
		if (m_Handles.TryGetValue((nType << 8) | nMsg, out handle) && (bool)handle.Invoke(this, new object[] { p }))
		{
			Log("[server] " + (LINE)nLine + " " + (MSGT)nType + " " + nMsg + " (" + handle.Name + ")");
			return replies;
		}

		Type type;
		int nRes = ReplyMsg(nType, nMsg);
		if (!m_Reply.TryGetValue(Key(nLine, nType, nRes), out type))
		{
			Log("[server] " + (LINE)nLine + " " + (MSGT)nType + " " + nMsg + " (no reply)");
			return replies;
		}

		object req = null;
		Type reqType = RequestType(type);
		if (reqType != null)
			req = NetUtil.ByteToObject(p.byData, reqType);

		object res = Blank(type);
		if (req != null)
			CopySameNamed(req, res);
		Set(res, "byEnd", 1);
		Set(res, "byPingpong", 1);
		Fill(type.Name, req, res);

		Log("[server] " + (LINE)nLine + " " + (MSGT)nType + " " + nMsg + " -> " + nRes + " " + type.Name);
		replies.Add(Network.MakePacket((MSGT)nType, (byte)nRes, res, ePacketVersion, 0, 0));

		// a purchase is followed by the user's new balances
		if (type == typeof(USE_STORE_RES_S_TO_C))
			PushBalances();

		// the login's user info and a real-time raid's reward are followed by the user's raid data (RaidGuild.cs)
		if (type == typeof(USERINFO_RES_S_TO_C) || type == typeof(BATTLE_REWARD_RES_S_TO_C) && CurStage().StageType == eStageType.RealTimeRaid)
			PushRaidInfo();

		if (type == typeof(LOGIN_RES_S_TO_C) && nLoginResult == 0)
		{
			Type listType;
			if (m_Reply.TryGetValue(Key(nLine, nType, 7), out listType))
			{
				object list = Blank(listType);
				Set(list, "byEnd", 1);
				Fill(listType.Name, null, list);
				replies.Add(Network.MakePacket((MSGT)nType, 7, list, ePacketVersion, 0, 0));
			}
		}

		// the user info is followed by the stand-in's clock
		if (type == typeof(USERINFO_RES_S_TO_C))
			Push(MSGT.USER, 144, ServerTime());

		// a cleared stage opens the stages that require it: one ADD_STAGE (USER 125) each, new
		Type addType;
		if (type == typeof(BATTLE_REWARD_RES_S_TO_C) && m_aOpened != null && m_Reply.TryGetValue(Key(nLine, (int)MSGT.USER, 125), out addType))
		{
			foreach (ushort wIdx in m_aOpened)
			{
				object add = Blank(addType);
				STAGE_DATA_S data = new STAGE_DATA_S();
				data.wIdx = wIdx;
				data.byState = (byte)CStage.eType.New;
				Set(add, "byType", (int)eDefeatType.Normal);
				Set(add, "Stage", data);
				Log("[server] " + (LINE)nLine + " USER 125 " + addType.Name + " stage " + wIdx);
				replies.Add(Network.MakePacket(MSGT.USER, 125, add, ePacketVersion, 0, 0));
			}
			m_aOpened = null;
		}
		return replies;
	}

	// The id of the request's reply in its type's message list (_X_REQ_C_TO_S -> _X_RES_S_TO_C), else the next id.
	int ReplyMsg(int nType, int nMsg)
	{
		Type list = m_Game.GetType("NETWORK.Protocol.MSGT_" + (MSGT)nType);
		if (list != null && Enum.IsDefined(list, nMsg))
		{
			string name = Enum.GetName(list, nMsg);
			if (name.EndsWith("_REQ_C_TO_S") && Enum.IsDefined(list, name.Substring(0, name.Length - 11) + "_RES_S_TO_C"))
				return (int)Enum.Parse(list, name.Substring(0, name.Length - 11) + "_RES_S_TO_C");
		}
		return nMsg + 1;
	}

	// X_RES_S_TO_C is the answer to X_REQ_C_TO_S, X_S_TO_C to X_C_TO_S.
	Type RequestType(Type reply)
	{
		string name = reply.Name;
		string req = name.EndsWith("_RES_S_TO_C") ? name.Substring(0, name.Length - 11) + "_REQ_C_TO_S"
			: name.EndsWith("_S_TO_C") ? name.Substring(0, name.Length - 7) + "_C_TO_S" : null;
		return req == null ? null : m_Game.GetType(reply.Namespace + "." + req);
	}

	// A reply with every field zero: strings empty, fixed arrays allocated.
	static object Blank(Type type)
	{
		return NetUtil.ByteToObject(new byte[Marshal.SizeOf(type)], type);
	}

	static void CopySameNamed(object from, object to)
	{
		foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			FieldInfo t = to.GetType().GetField(f.Name, BindingFlags.Instance | BindingFlags.Public);
			// an array of another length (the request's 8 materials, the reply's 10) would not marshal
			if (t != null && t.FieldType == f.FieldType && t.Name != "nResult"
				&& !(f.FieldType.IsArray && ((Array)f.GetValue(from)).Length != ((Array)t.GetValue(to)).Length))
				t.SetValue(to, f.GetValue(from));
		}
	}

	static bool Set(object o, string name, object value)
	{
		FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public);
		if (f == null)
			return false;
		f.SetValue(o, f.FieldType.IsArray || f.FieldType.IsValueType && !f.FieldType.IsPrimitive ? value : Convert.ChangeType(value, f.FieldType));
		return true;
	}

	static object Get(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	// What the next step of the start path needs, from the user held here.
	void Fill(string name, object req, object res)
	{
		switch (name)
		{
			case "LOGIN_RES_S_TO_C":
			{
				string strId = req == null ? null : (string)Get(req, "szId");
				if (!string.IsNullOrEmpty(strId))
					User.strName = strId;
				Set(res, "nResult", nLoginResult);
				Set(res, "szName", User.strName);
				Set(res, "nSessionkey", User.nSessionKey);
				Set(res, "nID_Fenvirio", 1);
				Set(res, "byKingdom", User.byKingdom);
				Set(res, "wServerIdx", (int)LINE.GAME);
				Set(res, "wChatServerIdx", (int)LINE.CHAT);
				Set(res, "wBattleServerIdx", (int)LINE.BATTLE);
				break;
			}
			case "SERVER_INFO_NOTICE_S_TO_C":
			{
				// the game, chat and battle lines of this stand-in, indexed by their LINE value
				SERVER_DATA[] aData = (SERVER_DATA[])Get(res, "aData");
				for (int l = (int)LINE.GAME; l < (int)LINE.MAX; ++l)
				{
					SERVER_DATA d = aData[l - 1];
					d.wIndex = (ushort)l;
					d.byType = 1;
					d.szAddr = Addr;
					d.szDomainName = string.Empty;
					d.wPort = (ushort)aPort[l];
					d.wChatPort = (ushort)aPort[(int)LINE.CHAT];
					aData[l - 1] = d;
				}
				Set(res, "wCount", (int)LINE.MAX - 1);
				break;
			}
			case "USERINFO_RES_S_TO_C":
			{
				LevelUp();
				object u = Get(res, "u");
				Set(u, "chName", User.strName);
				Set(u, "nID_Fenvirio", 1);
				Set(u, "nSessionKey", User.nSessionKey);
				Set(u, "byLevel", User.byLevel);
				Set(u, "nExp", User.nExp);
				Set(u, "byKingdom", User.byKingdom);
				Set(u, "nMoney", User.nMoney);
				Set(u, "nGem", User.nGem);
				Set(u, "nHCoin", User.nHCoin);
				Set(u, "tLastGoldTree", User.tLastGoldTree);
				Set(u, "tLastConnectReward", User.tLastConnectReward);
				Set(u, "nConnectRewardCnt", User.nConnectRewardCnt);
				Set(u, "byUnitSlotCnt", User.byUnitSlotCnt);
				Set(u, "byItemSlotCnt", User.byItemSlotCnt);
				Set(u, "byCardSlotCnt", User.byCardSlotCnt);
				Set(u, "bySoulStoneSlotCnt", 50);
				Set(u, "byFriendMax", User.byFriendMax);
				Set(u, "nSp", User.nSp);
				Set(u, "nSpMax", User.nSpMax);
				Set(u, "nAp", User.nAp);
				Set(u, "nApMax", User.nApMax);
				Set(u, "nTutorialQuater", User.nTutorialQuater);
				Set(u, "nTutorialInfo", User.nTutorialInfo);
				Set(u, "byTutorialClear", User.byTutorialClear);
				Set(u, "nTutorial_IgnoreQuater", User.nTutorialIgnore);
				Set(res, "u", u);

				Set(res, "tCurSeverTime", Now());
				break;
			}
			case "UNITINVEN_RES_S_TO_C":
			case "PETINVEN_RES_S_TO_C":
			{
				// the heroes (or the pets: UnitData's type) of the request's page (byStep), as many as a reply holds; the last page ends the list
				bool bPet = name == "PETINVEN_RES_S_TO_C";
				List<UNIT_DATA_S> aOwned = User.aUnit.FindAll(o => (Tables() && UnitTbl.GetData(o.wIdx) != null && UnitTbl.GetData(o.wIdx).unitDataType == eUnitDataType.Pet) == bPet);
				UNIT_DATA_S[] aUnit = (UNIT_DATA_S[])Get(res, "aUnit");
				int nFirst = Math.Min((byte)Get(req, "byStep") * aUnit.Length, aOwned.Count);
				int nUnit = Math.Min(aOwned.Count - nFirst, aUnit.Length);
				aOwned.CopyTo(nFirst, aUnit, 0, nUnit);
				Set(res, "wCount", nUnit);
				Set(res, "byEnd", nFirst + nUnit == aOwned.Count ? 1 : 0);
				break;
			}
			case "QUESTINFO_RES_S_TO_C":
			{
				// quest slot i of the user, at its first step
				QUEST_DATA_S[] aQuest = (QUEST_DATA_S[])Get(res, "aQuest");
				for (int i = 0; i < aQuest.Length; ++i)
					aQuest[i].byType = (byte)i;
				break;
			}
			case "ENTER_STAGE_RES_S_TO_C":
			{
				User.wStageIdx = (ushort)Get(req, "wStageIdx");
				User.byStageType = (byte)Get(req, "byStageType");
				Set(res, "nResult", (int)TakeCost(CurStage()));
				User.nProcCnt = 0;
				FillParty(res);
				break;
			}
			case "EXPLORE_EVENT_RES_S_TO_C":
			{
				// each explore meets the stage's first mob group; the party the stage fights with, its abilities by the game's rules
				CStageData stage = CurStage();
				bool bTutorial = stage != null && stage.StageType == eStageType.Tutorial;
				Set(res, "nResult", (int)eExploreEvent.Mob_0);
				Set(res, "nCostSp", User.nSp);
				Set(res, "byProcCnt", ++User.nProcCnt);
				SERVER_UNIT_INFO_S[] aAlly = (SERVER_UNIT_INFO_S[])Get(res, "aAllyInfo");
				for (int i = 0; i < aAlly.Length; ++i)
				{
					if (bTutorial && TUTORIAL_TEAM[i] != null)
					{
						aAlly[i].unit.wIdx = UnitTbl.GetData(TUTORIAL_TEAM[i]).wIdx;
						aAlly[i].unit.byLevel = 70;
					}
					else if (!bTutorial && User.PartyUnit(i) != null)
						aAlly[i].unit = User.PartyUnit(i).Value;
					else
						continue;
					aAlly[i].aAbility = Ability(aAlly[i].unit);
				}
				break;
			}
			case "BATTLE_REWARD_RES_S_TO_C":
			{
				// a won step of several goes on exploring; the stage's last pays its money and mob exp; the steps count from the entry
				CStageData stage = CurStage();
				bool bWin = (byte)Get(req, "byWin") == 1;
				if (bWin && stage != null && User.nProcCnt < stage.nStepCnt)
				{
					Set(res, "nResult", (int)NET_RESULT.RES_EXPLORE_CONTINUE);
					break;
				}
				if (bWin && stage != null)
				{
					Set(res, "nRewardMoney", stage.nRewardMoney);
					Set(res, "nRewardExp", stage.aMobInfo[0].nExp);
					User.nMoney += stage.nRewardMoney;
					User.nExp += stage.aMobInfo[0].nExp;
					Set(res, "byLvUp", LevelUp() ? 1 : 0);
					if (stage.StageType != eStageType.Tutorial)		// the tutorial's team is not the user's
						PartyExp((int[])Get(res, "aRewardUnitExp"), stage.aMobInfo[0].nExp);
					m_aOpened = NextStages(stage.Code);
				}
				SetUserCounts(res);
				break;
			}
			case "CONNECTREWARD_TAKE_RES_S_TO_C":
			{
				// one reward an hour, five in all; the reward is the first potion of data/'s ItemData. The clock first, which
				// the client counts the wait from.
				long tNow = Now();
				Push(MSGT.USER, 144, ServerTime());
				if (User.nConnectRewardCnt >= 5)
					Set(res, "nResult", (int)NET_RESULT.RES_CONNECTREWARD_RECEIVE_MAX);
				else if (tNow - User.tLastConnectReward < 60 * 60)
					Set(res, "nResult", (int)NET_RESULT.RES_CONNECTREWARD_TIME_FAILED);
				else
				{
					User.tLastConnectReward = tNow;
					User.nConnectRewardCnt++;
				}
				Set(res, "tLastConnectRewardTime", User.tLastConnectReward);
				Set(res, "nCoinnectRewardCnt", User.nConnectRewardCnt);
				Set(res, "szRewardCode", "ApPotion0");
				Set(res, "nRewardCnt", 1);
				break;
			}
			case "USE_STORE_RES_S_TO_C":
			{
				// the store row's price comes off its money; a gold row pays its gold
				CStoreData store = Tables() ? StoreTbl.GetData((int)(ushort)Get(req, "wStoreIdx")) : null;
				if (store == null)
					break;
				Money(store.emoney, -(int)store.fCost);
				if (store.itemType == eRewardType.Gold)
					User.nMoney += (int)store.fValue;
				break;
			}
			case "GOLDTREE_TAKE_RES_S_TO_C":
			{
				// the tree grows a gold a minute since the last harvest, full after the four hours the lobby shows
				long tNow = Now();
				int nGrown = (int)Math.Min((tNow - User.tLastGoldTree) / 60, 4 * 60);
				User.tLastGoldTree = tNow;
				User.nMoney += nGrown;
				Set(res, "nMoney", nGrown);
				Set(res, "tCurServerTime", tNow);
				Set(res, "nTotalMoney", User.nMoney);
				break;
			}
			case "ITEMINVEN_RES_S_TO_C":
			{
				ITEM_DATA_S[] aItem = (ITEM_DATA_S[])Get(res, "aItem");
				int nItem = Math.Min(User.aItem.Count, aItem.Length);
				User.aItem.CopyTo(0, aItem, 0, nItem);
				Set(res, "wCount", nItem);
				break;
			}
			case "DISMANTLE_ITEM_RES_S_TO_C":
			{
				// the items asked for are gone (their reward: Inventory.cs)
				long[] aSerial = (long[])Get(req, "aSerial");
				long[] aRemove = (long[])Get(res, "aRemoveItem");
				int nCnt = Math.Min((ushort)Get(req, "wCnt"), aRemove.Length);
				Array.Copy(aSerial, aRemove, nCnt);
				Set(res, "wRemoveCnt", nCnt);
				break;
			}
			case "ITEM_RESET_OPTION_RES_S_TO_C":
			{
				// the user's item of that serial, its options drawn anew from its rows (Inventory.cs), for the gold that
				// CItem.CalcResetOptionCost asks after its resets so far (byState) or for a reset ticket
				long serial = (long)Get(req, "ItemSerial"), ticket = (long)Get(req, "TicketSerial");
				int i = Tables() ? FindItem(serial) : -1;
				bool bTicket = (byte)Get(req, "byUseFlag") == (byte)eResetCostKind.Ticket;
				int t = bTicket ? FindItem(ticket) : -1;
				int nCost = i < 0 || bTicket ? 0 : CItem.CalcResetOptionCost(ItemTbl.GetData(User.aItem[i].wIdx).nGrade, User.aItem[i].byUpgrade, User.aItem[i].byState);
				if (i < 0 || nCost > User.nMoney || bTicket && (t < 0 || TypeOf(User.aItem[t]) != eItemType.ResetOptionTicket))
				{
					Failed(res);
					break;
				}
				if (bTicket)
					TakeItem(ticket, 1);
				User.nMoney -= nCost;
				i = FindItem(serial);		// a ticket used up leaves the list
				ITEM_DATA_S item = User.aItem[i];
				DrawOptions(ref item);
				++item.byState;
				User.aItem[i] = item;
				Set(res, "ItemData", item);
				Set(res, "nMoney", User.nMoney);
				break;
			}
		}
		List<MethodInfo> fills;
		if (m_Fills.TryGetValue(name, out fills))
			foreach (MethodInfo m in fills)
				m.Invoke(this, new object[] { req, res });
	}

	// A reply of the struct that the client registers for that id on the request's line, every field zero.
	public object NewReply(MSGT eType, int nMsg)
	{
		Type type;
		if (!m_Reply.TryGetValue(Key(t_nLine, (int)eType, nMsg), out type))
			throw new InvalidOperationException("no handler for " + eType + " " + nMsg + " on " + (LINE)t_nLine);
		return Blank(type);
	}

	// The user's balances (USER_DATA_UPDATE), which the client shows.
	public void PushBalances()
	{
		Type updType;
		if (!m_Reply.TryGetValue(Key(t_nLine, (int)MSGT.USER, 126), out updType))
			return;
		object upd = Blank(updType);
		Set(upd, "nSp", User.nSp);
		Set(upd, "nAp", User.nAp);
		Set(upd, "nMoney", User.nMoney);
		Set(upd, "nHCoin", User.nHCoin);
		Set(upd, "nGem", User.nGem);
		Push(MSGT.USER, 126, upd);
	}

	// Sends one more reply to the request being answered.
	public void Push(MSGT eType, int nMsg, object res)
	{
		Log("[server] " + (LINE)t_nLine + " " + eType + " " + nMsg + " -> " + res.GetType().Name);
		t_Replies.Add(Network.MakePacket(eType, (byte)nMsg, res, ePacketVersion, 0, 0));
	}

	// The stand-in's time (unix seconds), as its replies carry it.
	public static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// The stand-in's day (days since 1970), which a day's counts and rewards go by.
	public const long DAY = 24 * 60 * 60;
	public static long Today()
	{
		return Now() / DAY;
	}

	// The stand-in's clock as the client hears it (SERVER_TIME, USER 144).
	static SERVER_TIME_RES_S_TO_C ServerTime()
	{
		SERVER_TIME_RES_S_TO_C res = new SERVER_TIME_RES_S_TO_C();
		res.tCurServerTime = Now();
		return res;
	}

	// The user's level from its exp: up while it reaches the next level's total (UserExpData, as User.LevelUp reads it);
	// its SP and AP maxima its level's row's. True where the level rose.
	bool LevelUp()
	{
		byte byLevel = User.byLevel;
		while (Tables() && UserExpTbl.GetData(User.byLevel + 1) != null && UserExpTbl.GetData(User.byLevel + 1).nNeedTotalExp <= User.nExp)
			++User.byLevel;
		CUserExpData row = Tables() ? UserExpTbl.GetData(User.byLevel) : null;
		if (row != null)
		{
			User.nSpMax = row.nSp;
			User.nApMax = row.nAp;
		}
		return User.byLevel != byLevel;
	}

	// A stage's cost (nCostSP: SP, or AP where its nCostType is 1), taken as it is entered; too little of it refuses the entry.
	NET_RESULT TakeCost(CStageData stage)
	{
		bool bAp = stage != null && stage.nCostType == 1;
		if (stage == null || stage.nCostType != 0 && !bAp)
			return NET_RESULT.RES_SUCCESS;
		if ((bAp ? User.nAp : User.nSp) < stage.nCostSP)
			return bAp ? NET_RESULT.RES_NEED_MORE_AP : NET_RESULT.RES_NEED_MORE_SP;
		if (bAp)
			User.nAp -= stage.nCostSP;
		else
			User.nSp -= stage.nCostSP;
		return NET_RESULT.RES_SUCCESS;
	}

	// A reply's result: failed.
	static void Failed(object res)
	{
		Set(res, "nResult", (int)NET_RESULT.RES_FAILED);
	}

	// The user's SP, AP and friend limits, which a battle reward carries.
	void SetUserCounts(object res)
	{
		Set(res, "nUserSpMax", User.nSpMax);
		Set(res, "nUserSp", User.nSp);
		Set(res, "nUserApMax", User.nApMax);
		Set(res, "nUserAp", User.nAp);
		Set(res, "byUserFriendMax", User.byFriendMax);
	}

	// The request's struct, as the client sent it.
	public static T Request<T>(PACKET p)
	{
		return (T)NetUtil.ByteToObject(p.byData, typeof(T));
	}

	List<ushort> m_aOpened;		// the stages the last battle reward opened

	// The stages whose required stage (strReqStage) is this one.
	static List<ushort> NextStages(string strCode)
	{
		List<ushort> aNext = new List<ushort>();
		for (int i = 0; i <= ushort.MaxValue; ++i)
		{
			CStageData data = StageTbl.GetData((ushort)i);
			if (data != null && data.strReqStage == strCode)
				aNext.Add((ushort)i);
		}
		return aNext;
	}

	// The tutorial stage's team by party position, level 70, as Stage.ProcCreateTutorialTeam makes it.
	static readonly string[] TUTORIAL_TEAM = { null, "TUElesis1", "TULire001", null, "TUArme001", null };

	// The stage entered last (an endless dungeon's floor from its own table); until one is, the opening's tutorial, which
	// CpUI_Openning starts without entering.
	CStageData CurStage()
	{
		if (!Tables())
			return null;
		CStageData stage = User.byStageType == (byte)eStageType.EndlessDungeon ? EndlessDungeonTbl.GetData(User.wStageIdx) : StageTbl.GetData(User.wStageIdx);
		return stage ?? StageTbl.GetData("StageTut0");
	}

	// The game's tables from data/ (as the client loads them), once; in the client's own process they are there already.
	static bool Tables()
	{
		if (UnitTbl.GetData((ushort)1) == null)
		{
			ResourceMgr.AddBundle("datatable", new UnityEngine.WWW("And/datatable.unity3d").assetBundle);
			Main.LoadTables();
		}
		return UnitTbl.GetData((ushort)1) != null;
	}

	// An entry's allies (aAllyGenInfo, aAllyInfo): the user's party (positions as in the user info's aParty_0_0) at full health.
	void FillParty(object res)
	{
		MOB_GEN_INFO_S[] aGen = (MOB_GEN_INFO_S[])Get(res, "aAllyGenInfo");
		SERVER_UNIT_INFO_S[] aInfo = (SERVER_UNIT_INFO_S[])Get(res, "aAllyInfo");
		for (int i = 0; i < aGen.Length; ++i)
		{
			if (User.PartyUnit(i) == null)
				continue;
			aInfo[i].unit = User.PartyUnit(i).Value;
			aInfo[i].aAbility = Ability(aInfo[i].unit);
			aGen[i].m_byLv = aInfo[i].unit.byLevel;
			aGen[i].m_wIdx = aInfo[i].unit.wIdx;
			aGen[i].m_nHp = aGen[i].m_nHp_Max = (int)aInfo[i].aAbility[(int)eAbility.Health_Max];
		}
	}

	// A unit's abilities as the game works them out from its table row, level and passive skills.
	static float[] Ability(UNIT_DATA_S unit)
	{
		float[] aAbility = new float[14];
		if (!Tables() || UnitTbl.GetData(unit.wIdx) == null)
			return aAbility;
		CUnitInfo info = new CUnitInfo();
		info.tbl = UnitTbl.GetData(unit.wIdx);
		info.data.wIdx = unit.wIdx;
		info.data.byLevel = unit.byLevel;
		info.UpdateData(info.data);
		CUnit.ApplyPassive(info, 0);
		CUnitInfo.UpdateAbility(info);
		Array.Copy(info.aAbility, aAbility, Math.Min(info.aAbility.Length, aAbility.Length));
		return aAbility;
	}

	public static long UnitSerial(int i)
	{
		return 1001 + i;
	}
}

// A part's own answer to a request of that type and id: a method bool M(PACKET p) of StandInServer that Pushes its
// replies and returns true, or returns false to leave the request to the generic answer.
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class HandlesAttribute : Attribute
{
	public readonly MSGT eType;
	public readonly int nMsg;
	public HandlesAttribute(MSGT eType, int nMsg)
	{
		this.eType = eType;
		this.nMsg = nMsg;
	}
}

// A part's filling of a reply struct of that name, after the generic answer's: a method void M(object req, object res)
// of StandInServer (req is null where the reply answers no request).
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class FillsAttribute : Attribute
{
	public readonly string strName;
	public FillsAttribute(string strName)
	{
		this.strName = strName;
	}
}
