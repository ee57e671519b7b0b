/*
 * Routes client traffic for four server connections, held as Network objects in the static m_Net
 * array and addressed by casting a LINE value to an index. Init builds the four lines, then
 * RegistHandler fills each line's netHandler table, keyed by message type and message number. Most
 * Net_ handlers decode the byte array with NetUtil.PACKET into a typed response and pass it to the
 * User store or a game system. Login runs from Net_Login to Net_ServerInfoNotice, which connects
 * the game and chat lines. GameLineCallback then starts a chain of requests, each reply asking for
 * the next block, until Net_NoteInfo finishes login and opens the lobby or the story tutorial.
 */
using NETWORK;
using NETWORK.Protocol;
using NETWORK.Util;
using UnityEngine;

namespace NETWORK
{
	internal class Net
	{
		/// <summary>
		/// Set to LOGIN by Init and by a successful login-line connect, and set to GAME when the
		/// game line connects; this class assigns no other value.
		/// </summary>
		private static NETWORK.LINE m_eState;
		/// <summary>
		/// One Network per line, created by Init. Connect, Send, Disconnect, AddHandler and the
		/// callbacks all index this array by line number, so Init must run before any of them.
		/// </summary>
		public static Network[] m_Net;
		/// <summary>
		/// Chosen in Net_ServerInfoNotice by matching wIndex against User.wServerIdx,
		/// wChatServerIdx and wBattleServerIdx. All three start as default structs, so a wIndex of
		/// 0 after selection means no listed server matched.
		/// </summary>
		public static SERVER_DATA m_GameServer = default(SERVER_DATA);
		public static SERVER_DATA m_ChatServer = default(SERVER_DATA);
		public static SERVER_DATA m_BattleServer = default(SERVER_DATA);
		
		/// <summary>
		/// Real-time stamps around the post-login download: Net_UserInfo sets start_time,
		/// Net_NoteInfo sets end_time when the last note page arrives, and the difference is
		/// logged.
		/// </summary>
		public static float start_time;
		public static float end_time;
		
		/// <summary>
		/// Creates the four line objects and gives each its own index in nLine. It then registers
		/// every response handler. The handlers are stored on those Network objects, so
		/// RegistHandler has to run after the array is filled.
		/// </summary>
		public static void Init()
		{
			m_eState = LINE.LOGIN;
			m_Net = new Network[4];
			for (int i = 0; i < 4; ++i)
			{
				m_Net[i] = new Network();
				m_Net[i].nLine = i;
			}

			RegistHandler();
		}
		
		/// <summary>
		/// Only lines whose m_eConnectState is CONNECT are disconnected and released. Null slots
		/// and lines in any other state are skipped, and the array itself is kept.
		/// </summary>
		public static void Release()
		{
			for (int i = 0; i < 4; ++i)
			{
				if (m_Net[i] == null)
				{
					continue;
				}

				if (m_Net[i].m_eConnectState == CONNECT_STATE.CONNECT)
				{
					m_Net[i].Disconnect();
					m_Net[i].Release();
				}
			}
		}

		/// <summary>
		/// Stores fn in the target line's netHandler table at [mtype, msg], for example (LINE.GAME,
		/// MSGT.USER, 8) fills slot [USER, 8] of the game line with Net_UserInfo. It returns false
		/// and stores nothing when mtype is 24 or more. Registering the same line, type and number
		/// twice keeps only the later callback.
		/// </summary>
		public static bool AddHandler(LINE l, MSGT mtype, byte msg, Network.Callback fn)
		{
			if ((byte)l > 4 || (int)mtype >= 24 || (int)msg >= 256)
			{
				return false;
			}

			m_Net[(byte)l].netHandler[(int)mtype, (int)msg] = fn;
			return true;
		}

		/// <summary>
		/// Forwards to the line's own Network.Connect with the last argument fixed to false. In
		/// this class fn is either ConnectCallback or GameLineCallback.
		/// </summary>
		public static bool Connect(LINE l, string strDomain, string strAddr, int nPort, Network.ConnectCallback fn)
		{
			return m_Net[(byte)l].Connect(strDomain, strAddr, nPort, fn, false);
		}

		public static void Disconnect(LINE l)
		{
			m_Net[(byte)l].Disconnect();
		}

		/// <summary>
		/// msg is cast to byte before it reaches the line. Every message number this class sends is
		/// below 256.
		/// </summary>
		public static bool Send(LINE l, MSGT mtype, int msg, object data)
		{
			return m_Net[(byte)l].Send(mtype, (byte)msg, data);
		}

		/// <summary>
		/// Calls Update on each created line in index order 0 to 3.
		/// </summary>
		public static void Update()
		{
			for (int i = 0; i < 4; ++i)
			{
				if (m_Net[i] != null)
				{
					m_Net[i].Update();
				}
			}
		}

		public static void ConnectCallback(bool bConnect, int nLine, bool bAuto)
		{
			if (bConnect)
			{
				switch (nLine)
				{
					case 0:
						CpDebug.Log("LoginServer Connected");
						m_eState = LINE.LOGIN;
						break;
					case 2:
					{
						// Sent as soon as the chat line connects. The reply is CHATTING message 2,
						// registered to Net_Chat_ConnectRes.
						CHAT_CONNECT_REQ_C_TO_S data = new CHAT_CONNECT_REQ_C_TO_S(true);
						Send(LINE.CHAT, MSGT.CHATTING, 1, data);
					}
						break;
					case 3:
					{
						// Reads RealTimeRaid.m_SeletedStage, so a stage has to be chosen before
						// the battle line connects. The reply, RAID 8 on the battle line, is
						// registered to Net_InDunEnterWaitRes.
						INDUN_ENTER_WAIT_REQ_C_TO_S data = new INDUN_ENTER_WAIT_REQ_C_TO_S(true);

						data.nID_Fenvirio = User.data.nID_Fenvirio;
						data.nStageIdx = RealTimeRaid.m_SeletedStage.wIdx;
						
						Send(LINE.BATTLE, MSGT.RAID, 7, data);
					}
						break;
				}
			}
			else
			{
				// The retry count is read from the failing line, so each line keeps its own count.
				// Counts 0, 1 and 2 lead to another attempt; at 3 or more the give-up branch below
				// runs.
				if(m_Net[nLine].m_nRetryConnect < 3)
				{
					m_Net[nLine].RetryConnect();
				}
				else
				{
					switch (nLine) {
						case 0:
							Disconnect(LINE.LOGIN);
							CpDebug.Log("LoginServer Connect fail");
							break;
						case 2:
							Disconnect(LINE.CHAT);
							CpDebug.Log("ChattingServer Connect fail");
							break;
					}
				}
			}
		}

		/// <summary>
		/// Outcome handler for the game line, passed in Net_ServerInfoNotice. A fresh connect
		/// (bAuto false) starts the full user-data download unless one is already running or done.
		/// An automatic reconnect (bAuto true) instead sends a reconnect request with the saved
		/// session key and name. Both paths then connect the chat line. A failed connect retries
		/// while m_nRetryConnect is under 3, and after that nothing more happens.
		/// </summary>
		public static void GameLineCallback(bool bConnect, int nLine, bool bAuto)
		{
			CpDebug.Log("NetwoorkMgr::GameLineCallback() - " + bConnect);
			CpDebug.Log("GameServer bAuto - " + bAuto);
			if (bConnect)
			{
				m_eState = LINE.GAME;
				if (!bAuto)
				{
					// This state check keeps a repeated connect from restarting the download.
					// WaitUserInfo is set a few steps below, and UserInfoRecvComplete is set by
					// Net_NoteInfo when the chain ends. In either state the connect only updates
					// m_eState.
					if (User.m_NetState != eNetState.WaitUserInfo && User.m_NetState != eNetState.UserInfoRecvComplete)
					{
						CpDebug.Log("GameServer Connect success");

						// Runs before the user-info request is built and sent.
						User.ReConnect();

						// USER 7 opens the download chain. Its reply, USER 8, reaches
						// Net_UserInfo, which asks for units, and each later handler asks for the
						// next block.
						USERINFO_REQ_C_TO_S data = new USERINFO_REQ_C_TO_S(true);
						Send(LINE.GAME, MSGT.USER, 7, data);

						User.m_byLogin = 1;

						// Marks the download as started; the state check above reads it on any
						// later connect.
						User.m_NetState = eNetState.WaitUserInfo;
				
						// The chat connect uses m_ChatServer with its wChatPort, the same target
						// Net_ServerInfoNotice connects to.
						Connect(LINE.CHAT, m_ChatServer.szDomainName, m_ChatServer.szAddr, m_ChatServer.wChatPort, ConnectCallback);
					}
					
				}
				else
				{
					// Cleared before the reconnect request, as Net_CloseSocketNotice also does
					// when the game socket is closed.
					Party.m_bNetworkFlag = false;
					RECONNECT_REQ_C_TO_S data = new RECONNECT_REQ_C_TO_S(true);

					// The session key and name come from the success branch of Net_Login, so a
					// reconnect relies on an earlier successful login.
					data.c.nSessionKey = User.data.nSessionKey;
					data.c.szName = User.data.chName;

					CpDebug.Log("Reconnect try");
					Send(LINE.GAME, MSGT.USER, 2, data);

					Connect(LINE.CHAT, m_ChatServer.szDomainName, m_ChatServer.szAddr, m_ChatServer.wChatPort, ConnectCallback);
				}
			}
			else
			{
				if(m_Net[nLine].m_nRetryConnect < 3)
				{
					m_Net[nLine].RetryConnect();
				}
			}
		}

		/// <summary>
		/// Fills the handler tables of all four lines. Within the download chain, each reply number
		/// is one above the request number that asks for it; for example, request USER 9 for units
		/// is answered on USER 10 by Net_UnitInven. The same type and number can be registered
		/// separately on different lines, as USER 3 is for the game and battle lines.
		/// </summary>
		public static void RegistHandler()
		{
			// Login
			AddHandler(LINE.LOGIN, MSGT.LOGIN, 2, new Network.Callback(Net_Login));
			// LOGIN replies on the login line: 2 login result, 4 registration, 6 kingdom choice, 7
			// server list pages, 9 version check.
			AddHandler(LINE.LOGIN, MSGT.LOGIN, 4, new Network.Callback(Net_Register));
			AddHandler(LINE.LOGIN, MSGT.LOGIN, 6, new Network.Callback(Net_SelectKingdom));
			AddHandler(LINE.LOGIN, MSGT.LOGIN, 7, new Network.Callback(Net_ServerInfoNotice));
			AddHandler(LINE.LOGIN, MSGT.LOGIN, 9, new Network.Callback(Net_GameVersionCheck));
			
			//User
			AddHandler(LINE.GAME, MSGT.USER, 3, new Network.Callback(Net_CloseSocketNotice));
			// Same type and number as the game-line close notice above, but on the battle line,
			// where the handler only drops the battle connection.
			AddHandler(LINE.BATTLE, MSGT.USER, 3, new Network.Callback(Net_CloseBattleSocketNotice));
			// USER 8 through USER 41 carry the chain started in GameLineCallback: user info, then
			// unit, pet, item, card, essence, piece, medal, soul scroll, soul stone, stage, quest,
			// friend, gift, store and note data.
			AddHandler(LINE.GAME, MSGT.USER, 8, new Network.Callback(Net_UserInfo));
			AddHandler(LINE.GAME, MSGT.USER, 10, new Network.Callback(Net_UnitInven));
			AddHandler(LINE.GAME, MSGT.USER, 12, new Network.Callback(Net_PetInven));
			AddHandler(LINE.GAME, MSGT.USER, 14, new Network.Callback(Net_ItemInven));
			AddHandler(LINE.GAME, MSGT.USER, 16, new Network.Callback(Net_CardInven));
			AddHandler(LINE.GAME, MSGT.USER, 18, new Network.Callback(Net_EssenceInven));
			AddHandler(LINE.GAME, MSGT.USER, 20, new Network.Callback(Net_PieceInven));
			AddHandler(LINE.GAME, MSGT.USER, 22, new Network.Callback(Net_MedalInven));
			AddHandler(LINE.GAME, MSGT.USER, 24, new Network.Callback(Net_SoulScroll));
			AddHandler(LINE.GAME, MSGT.USER, 29, new Network.Callback(Net_SoulStoneInven));
			AddHandler(LINE.GAME, MSGT.USER, 31, new Network.Callback(Net_StageInfo));
			AddHandler(LINE.GAME, MSGT.USER, 33, new Network.Callback(Net_QuestInfo));
			AddHandler(LINE.GAME, MSGT.USER, 35, new Network.Callback(Net_FriendInfo));
			AddHandler(LINE.GAME, MSGT.USER, 37, new Network.Callback(Net_GiftInfo));
			AddHandler(LINE.GAME, MSGT.USER, 39, new Network.Callback(Net_RefreshStoreInfo));
			AddHandler(LINE.GAME, MSGT.USER, 41, new Network.Callback(Net_NoteInfo));
			AddHandler(LINE.GAME, MSGT.USER, 43, new Network.Callback(Net_BattleRoomTicket));
			AddHandler(LINE.GAME, MSGT.USER, 45, new Network.Callback(Net_BattleRoomInfo));
			AddHandler(LINE.GAME, MSGT.USER, 47, new Network.Callback(Net_GuildInfo));
			AddHandler(LINE.GAME, MSGT.USER, 48, new Network.Callback(Net_ApUpdate));
			AddHandler(LINE.GAME, MSGT.USER, 49, new Network.Callback(Net_SpUpdate));
			AddHandler(LINE.GAME, MSGT.USER, 50, new Network.Callback(Net_GpUpdate));
			AddHandler(LINE.GAME, MSGT.USER, 53, new Network.Callback(Net_AddUnit));
			AddHandler(LINE.GAME, MSGT.USER, 55, new Network.Callback(Net_SellUnit));
			AddHandler(LINE.GAME, MSGT.USER, 57, new Network.Callback(Net_ExtractUnit));
			AddHandler(LINE.GAME, MSGT.USER, 59, new Network.Callback(Net_UpgradeUnit));
			AddHandler(LINE.GAME, MSGT.USER, 61, new Network.Callback(Net_EvolutionUnit));
			AddHandler(LINE.GAME, MSGT.USER, 63, new Network.Callback(Net_SuccessionUnit));
			AddHandler(LINE.GAME, MSGT.USER, 65, new Network.Callback(Net_TranscendenceUnit));
			AddHandler(LINE.GAME, MSGT.USER, 67, new Network.Callback(Net_UnitEnchant));
			AddHandler(LINE.GAME, MSGT.USER, 69, new Network.Callback(Net_UnitSkillLvUp));
			AddHandler(LINE.GAME, MSGT.USER, 78, new Network.Callback(Net_AddItem));
			AddHandler(LINE.GAME, MSGT.USER, 80, new Network.Callback(Net_SellItem));
			AddHandler(LINE.GAME, MSGT.USER, 82, new Network.Callback(Net_DismantleItem));
			// Each call fills its own slot, so the order of registration has no effect; 71 to 77
			// can follow 82 here.
			AddHandler(LINE.GAME, MSGT.USER, 71, new Network.Callback(Net_EquipItem));
			AddHandler(LINE.GAME, MSGT.USER, 73, new Network.Callback(Net_UnequipItem));
			AddHandler(LINE.GAME, MSGT.USER, 75, new Network.Callback(Net_EquipSoulStone));
			AddHandler(LINE.GAME, MSGT.USER, 77, new Network.Callback(Net_UnequipSoulStone));
			AddHandler(LINE.GAME, MSGT.USER, 100, new Network.Callback(Net_ItemMake));
			AddHandler(LINE.GAME, MSGT.USER, 102, new Network.Callback(Net_ItemUpgrade));
			AddHandler(LINE.GAME, MSGT.USER, 104, new Network.Callback(Net_ItemDismantle));
			AddHandler(LINE.GAME, MSGT.USER, 106, new Network.Callback(Net_ItemUseRandomBox));
			AddHandler(LINE.GAME, MSGT.USER, 109, new Network.Callback(Net_ItemUseVipExp));
			AddHandler(LINE.GAME, MSGT.USER, 111, new Network.Callback(Net_EquipCard));
			AddHandler(LINE.GAME, MSGT.USER, 113, new Network.Callback(Net_UnequipCard));
			AddHandler(LINE.GAME, MSGT.USER, 114, new Network.Callback(Net_AddCard));
			AddHandler(LINE.GAME, MSGT.USER, 116, new Network.Callback(Net_SellCard));
			AddHandler(LINE.GAME, MSGT.USER, 118, new Network.Callback(Net_CardMix));
			AddHandler(LINE.GAME, MSGT.USER, 120, new Network.Callback(Net_SoulStoneMix));
			AddHandler(LINE.GAME, MSGT.USER, 121, new Network.Callback(Net_AddEssence));
			AddHandler(LINE.GAME, MSGT.USER, 122, new Network.Callback(Net_AddPiece));
			AddHandler(LINE.GAME, MSGT.USER, 123, new Network.Callback(Net_AddMedal));
			AddHandler(LINE.GAME, MSGT.USER, 124, new Network.Callback(Net_AddSoulStone));
			AddHandler(LINE.GAME, MSGT.USER, 125, new Network.Callback(Net_AddStage));
			AddHandler(LINE.GAME, MSGT.USER, 126, new Network.Callback(Net_UserDataUpdate));
			AddHandler(LINE.GAME, MSGT.USER, 127, new Network.Callback(Net_UserHeroSummonUpdate));
			AddHandler(LINE.GAME, MSGT.USER, 52, new Network.Callback(Net_UserUpdateComment));
			AddHandler(LINE.GAME, MSGT.USER, 129, new Network.Callback(Net_UserUpdateTutorial));
			AddHandler(LINE.GAME, MSGT.USER, 131, new Network.Callback(Net_UserUpdateTutorial_IgnoreQuater));
			AddHandler(LINE.GAME, MSGT.USER, 133, new Network.Callback(Net_VisitUserRes));
			AddHandler(LINE.GAME, MSGT.USER, 135, new Network.Callback(Net_QuadRupleUpdate));
			AddHandler(LINE.GAME, MSGT.USER, 138, new Network.Callback(Net_UserArenaClassUpdate));
			AddHandler(LINE.GAME, MSGT.USER, 140, new Network.Callback(Net_RegistrationIdRes));
			AddHandler(LINE.GAME, MSGT.USER, 147, new Network.Callback(Net_AccountChangeRes));
			AddHandler(LINE.GAME, MSGT.USER, 84, new Network.Callback(Net_AddItemSlot));
			AddHandler(LINE.GAME, MSGT.USER, 88, new Network.Callback(Net_AddUnitSlot));
			AddHandler(LINE.GAME, MSGT.USER, 90, new Network.Callback(Net_AddCardSlot));
			AddHandler(LINE.GAME, MSGT.USER, 92, new Network.Callback(Net_AddSoulStoneSlot));
			AddHandler(LINE.GAME, MSGT.USER, 86, new Network.Callback(Net_AddItemCardSlot));
			AddHandler(LINE.GAME, MSGT.USER, 94, new Network.Callback(Net_UseApPotion));
			AddHandler(LINE.GAME, MSGT.USER, 96, new Network.Callback(Net_UseSpPotion));
			AddHandler(LINE.GAME, MSGT.USER, 98, new Network.Callback(Net_BuyGp));
            AddHandler(LINE.GAME, MSGT.USER, 142, new Network.Callback(Net_GoldTreeTakeRes));
			AddHandler(LINE.GAME, MSGT.USER, 144, new Network.Callback(Net_ServerTimeRes));
			AddHandler(LINE.GAME, MSGT.USER, 149, new Network.Callback(Net_RabyrinthDungeonData));
			AddHandler(LINE.GAME, MSGT.USER, 155, new Network.Callback(Net_ItemResetOption));
			AddHandler(LINE.GAME, MSGT.USER, 157, new Network.Callback(Net_CanBuyUnit));
			AddHandler(LINE.GAME, MSGT.USER, 159, new Network.Callback(Net_BuyUnit));
			AddHandler(LINE.GAME, MSGT.USER, 150, new Network.Callback(Net_GooglePlayDataRes));
			AddHandler(LINE.GAME, MSGT.USER, 151, new Network.Callback(Net_GooglePlayQuestDataRes));
			AddHandler(LINE.GAME, MSGT.USER, 162, new Network.Callback(Net_LeaderUnitUpdateRes));
			AddHandler(LINE.GAME, MSGT.USER, 164, new Network.Callback(Net_ConnectRewardTakeRes));
			AddHandler(LINE.GAME, MSGT.USER, 166, new Network.Callback(Net_MakePieceRes));
			AddHandler(LINE.GAME, MSGT.USER, 168, new Network.Callback(Net_MedalUpgradeRes));
			AddHandler(LINE.GAME, MSGT.USER, 170, new Network.Callback(Net_VipUpdateRes));
			AddHandler(LINE.GAME, MSGT.USER, 172, new Network.Callback(Net_VipRewardRes));

			//Stage
			AddHandler(LINE.GAME, MSGT.EXPLORE, 2, new Network.Callback(Net_EnterStageRes));
			AddHandler(LINE.GAME, MSGT.EXPLORE, 4, new Network.Callback(Net_ExploreEventRes));
			AddHandler(LINE.GAME, MSGT.EXPLORE, 6, new Network.Callback(Net_LeaveStageRes));
			AddHandler(LINE.GAME, MSGT.EXPLORE, 10, new Network.Callback(Net_StageLvMaxRewardRes));
			AddHandler(LINE.GAME, MSGT.EXPLORE, 12, new Network.Callback(Net_RetryEndlessDungeonRes));
			AddHandler(LINE.GAME, MSGT.EXPLORE, 16, new Network.Callback(Net_EnterNextFloorRes));
			AddHandler(LINE.GAME, MSGT.EXPLORE, 14, new Network.Callback(Net_RetryRaidRes));
			AddHandler(LINE.GAME, MSGT.EXPLORE, 18, new Network.Callback(Net_ContinueStageRes));
			
			//Battle
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 2, new Network.Callback(Net_ActMoveToPosRes));
			// The real-time combat replies are registered on the battle line. From BATTLE 19
			// onward the same type is registered on the game line.
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 4, new Network.Callback(Net_ActActionRes));
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 6, new Network.Callback(Net_ActFireBulletRes));
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 8, new Network.Callback(Net_ActAttackRes));
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 10, new Network.Callback(Net_ActSkillRes));
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 12, new Network.Callback(Net_ActSkillListRes));
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 16, new Network.Callback(Net_ActBuffAddRes));
			AddHandler(LINE.BATTLE, MSGT.BATTLE, 18, new Network.Callback(Net_ActBuffRemoveRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 19, new Network.Callback(Net_ActBossTakeoffRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 22, new Network.Callback(Net_BattleRewardRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 23, new Network.Callback(Net_CreateBattleRoomRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 25, new Network.Callback(Net_EnterBattleRoomRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 26, new Network.Callback(Net_BattleRoomMsgRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 27, new Network.Callback(Net_BRUserDataRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 29, new Network.Callback(Net_BRInfoHeaderRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 30, new Network.Callback(Net_BRInfoRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 32, new Network.Callback(Net_BattleRecordRewardRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 34, new Network.Callback(Net_BattleRecordAllRewardRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 39, new Network.Callback(Net_SummonHeroRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 41, new Network.Callback(Net_ResetSummonCountRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 43, new Network.Callback(Net_ResetSummonCooldownRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 45, new Network.Callback(Net_ResetSummonLevelRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 47, new Network.Callback(Net_ShowSummonRewardRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 49, new Network.Callback(Net_ReceiveSummonRewardRes));
			AddHandler(LINE.GAME, MSGT.BATTLE, 37, new Network.Callback(Net_ReceiveDefeatGuideRes));
			
			//Quest
			AddHandler(LINE.GAME, MSGT.QUEST, 1, new Network.Callback(Net_QuestUpdateRes));
			AddHandler(LINE.GAME, MSGT.QUEST, 3, new Network.Callback(Net_QuestRewardRes));
			AddHandler(LINE.GAME, MSGT.QUEST, 5, new Network.Callback(Net_QuestUpdateChapterRes));
			
			//Friend
			AddHandler(LINE.GAME, MSGT.FRIEND, 3, new Network.Callback(Net_FindFriendRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 20, new Network.Callback(Net_FindExplorerRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 5, new Network.Callback(Net_InviteFriendRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 7, new Network.Callback(Net_AcceptFriendRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 9, new Network.Callback(Net_RejectFriendRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 11, new Network.Callback(Net_DeleteFriendRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 15, new Network.Callback(Net_HCoinToFriendRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 16, new Network.Callback(Net_ExploreWithFriendRes));
			AddHandler(LINE.GAME, MSGT.FRIEND, 18, new Network.Callback(Net_ExplorerInfoRes));

			//Note
			AddHandler(LINE.GAME, MSGT.NOTE, 2, new Network.Callback(Net_InsertNoteRes));
			AddHandler(LINE.GAME, MSGT.NOTE, 4, new Network.Callback(Net_DeleteNoteRes));

			//Store
			AddHandler(LINE.GAME, MSGT.STORE, 2, new Network.Callback(Net_UseStoreRes));
			AddHandler(LINE.GAME, MSGT.STORE, 3, new Network.Callback(Net_UseStoreGachaRes));
			AddHandler(LINE.GAME, MSGT.STORE, 4, new Network.Callback(Net_UseStoreGacha11Res));
			AddHandler(LINE.GAME, MSGT.STORE, 6, new Network.Callback(Net_PayRes));
			AddHandler(LINE.GAME, MSGT.STORE, 8, new Network.Callback(Net_ReceiptRes));
			AddHandler(LINE.GAME, MSGT.STORE, 10, new Network.Callback(Net_CheckSubscribeRes));
			AddHandler(LINE.GAME, MSGT.STORE, 12, new Network.Callback(Net_RefreshStoreGachaRes));
			AddHandler(LINE.GAME, MSGT.STORE, 13, new Network.Callback(Net_RefreshStoreBuyRes));
			AddHandler(LINE.GAME, MSGT.STORE, 15, new Network.Callback(Net_RefreshStoreRenewalRes));
			AddHandler(LINE.GAME, MSGT.STORE, 16, new Network.Callback(Net_StorePayRelease));

			//Gift
			AddHandler(LINE.GAME, MSGT.GIFT, 2, new Network.Callback(Net_SendGiftRes));
			AddHandler(LINE.GAME, MSGT.GIFT, 4, new Network.Callback(Net_ReceiveGiftRes));
			AddHandler(LINE.GAME, MSGT.GIFT, 6, new Network.Callback(Net_ReceiveAllGiftsRes));
			AddHandler(LINE.GAME, MSGT.GIFT, 7, new Network.Callback(Net_AddGiftRes));
			
			//Wanted
			AddHandler(LINE.GAME, MSGT.WANTED, 2, new Network.Callback(Net_WantedInfoRes));
			AddHandler(LINE.GAME, MSGT.WANTED, 4, new Network.Callback(Net_WantedCntResetRes));
			AddHandler(LINE.GAME, MSGT.WANTED, 5, new Network.Callback(Net_WanteArrestedRes));
			
			//BattleArena
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 1, new Network.Callback(Net_BattleArenaInfoRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 3, new Network.Callback(Net_ArenaRankInfoRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 5, new Network.Callback(Net_IncreaseBattleArenaScoreRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 7, new Network.Callback(Net_ReceiveBattleArenaRewardRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 10, new Network.Callback(Net_EnterBattleArenaQueueRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 9, new Network.Callback(Net_BattleArenaClassUpRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 13, new Network.Callback(Net_ArenaUserRankRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 15, new Network.Callback(Net_ArenaFindMatchUnitRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 17, new Network.Callback(Net_ArenaFindMatchItemRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 19, new Network.Callback(Net_ArenaUpdateCountRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 21, new Network.Callback(Net_ArenaRankListRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 23, new Network.Callback(Net_ArenaUserInfoRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 25, new Network.Callback(Net_ArenaUserItemInfoRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 27, new Network.Callback(Net_ArenaRecordRes));
			AddHandler(LINE.GAME, MSGT.BATTLEARENA, 28, new Network.Callback(Net_ArenaRecordAlramRes));
			
			//Raid
			AddHandler(LINE.GAME, MSGT.RAID, 1, new Network.Callback(Net_RaidInfoRes));
			AddHandler(LINE.GAME, MSGT.RAID, 3, new Network.Callback(Net_TotalRaidRankInfoRes));
			AddHandler(LINE.GAME, MSGT.RAID, 4, new Network.Callback(Net_FriendRaidRankInfoRes));
			AddHandler(LINE.GAME, MSGT.RAID, 6, new Network.Callback(Net_ReceiveRaidRewardRes));
			// RAID 8 to 20 on the battle line belong to the dungeon flow started by the enter-wait
			// request in ConnectCallback. RAID 22 is back on the game line.
			AddHandler(LINE.BATTLE, MSGT.RAID, 8, new Network.Callback(Net_InDunEnterWaitRes));
			AddHandler(LINE.BATTLE, MSGT.RAID, 10, new Network.Callback(Net_InDunLeaveDungeonRes));
			AddHandler(LINE.BATTLE, MSGT.RAID, 12, new Network.Callback(Net_InDunMasterInfoRes));
			AddHandler(LINE.BATTLE, MSGT.RAID, 14, new Network.Callback(Net_InDunEnterRes));
			AddHandler(LINE.BATTLE, MSGT.RAID, 16, new Network.Callback(Net_InDunReadyCompleteRes));
			AddHandler(LINE.BATTLE, MSGT.RAID, 18, new Network.Callback(Net_InDunStartBattleRes));
			AddHandler(LINE.BATTLE, MSGT.RAID, 20, new Network.Callback(Net_InDunEndRes));
			AddHandler(LINE.GAME, MSGT.RAID, 22, new Network.Callback(Net_InDunUpdateCountRes));
						
			//KingdomWar
			AddHandler(LINE.GAME, MSGT.KINGDOM_WAR, 1, new Network.Callback(Net_KingdomWarInfoRes));
			AddHandler(LINE.GAME, MSGT.KINGDOM_WAR, 3, new Network.Callback(Net_KingdomWarRankInfoRes));			
			AddHandler(LINE.GAME, MSGT.KINGDOM_WAR, 5, new Network.Callback(Net_KingdomWarAreaInfoRes));
			AddHandler(LINE.GAME, MSGT.KINGDOM_WAR, 7, new Network.Callback(Net_ReceiveKingdomWarRewardRes));
			
			//EndlessDungeon
			AddHandler(LINE.GAME, MSGT.ENDLESS_DUNGEON, 1, new Network.Callback(Net_EndlessDungeonInfoRes));
			AddHandler(LINE.GAME, MSGT.ENDLESS_DUNGEON, 3, new Network.Callback(Net_TotalEndlessDungeonRankInfoRes));
			AddHandler(LINE.GAME, MSGT.ENDLESS_DUNGEON, 4, new Network.Callback(Net_FriendEndlessDungeonRankInfoRes));
			AddHandler(LINE.GAME, MSGT.ENDLESS_DUNGEON, 6, new Network.Callback(Net_ReceiveEndlessDungeonRewardRes));
			
			//Chatting
			AddHandler(LINE.CHAT, MSGT.CHATTING, 2, new Network.Callback(Net_Chat_ConnectRes));
			// All chat replies are registered on the chat line. The guild channel connect and
			// disconnect replies, 11 and 13, sit in the same type as the general chat ones.
			AddHandler(LINE.CHAT, MSGT.CHATTING, 4, new Network.Callback(Net_Chat_ChangeChanel));
			AddHandler(LINE.CHAT, MSGT.CHATTING, 11, new Network.Callback(Net_Guild_Chat_ConnetRes));
			AddHandler(LINE.CHAT, MSGT.CHATTING, 13, new Network.Callback(Net_Chat_DisconnectGuildChannel));
			AddHandler(LINE.CHAT, MSGT.CHATTING, 7, new Network.Callback(Net_Chat_NoticeRes));
			AddHandler(LINE.CHAT, MSGT.CHATTING, 8, new Network.Callback(Net_Chat_BroadCastingRes));

			// System
			AddHandler(LINE.GAME, MSGT.SYSTEM, 1, new Network.Callback(Net_Notice));
			AddHandler(LINE.GAME, MSGT.SYSTEM, 2, new Network.Callback(Net_NoticeMessage));

			//Guild
			AddHandler(LINE.GAME, MSGT.GUILD, 3, new Network.Callback(Net_GuildRecommend));
			AddHandler(LINE.GAME, MSGT.GUILD, 7, new Network.Callback(Net_GuildJoin));
			AddHandler(LINE.GAME, MSGT.GUILD, 9, new Network.Callback(Net_GuildJoinCancle));
			AddHandler(LINE.GAME, MSGT.GUILD, 11, new Network.Callback(Net_GuildStateChange));
			AddHandler(LINE.GAME, MSGT.GUILD, 14, new Network.Callback(Net_GuildAccept));
			AddHandler(LINE.GAME, MSGT.GUILD, 16, new Network.Callback(Net_GuildRefusal));
			AddHandler(LINE.GAME, MSGT.GUILD, 18, new Network.Callback(Net_GuildSecede));
			AddHandler(LINE.GAME, MSGT.GUILD, 20, new Network.Callback(Net_GuildIntroduceChange));
			AddHandler(LINE.GAME, MSGT.GUILD, 22, new Network.Callback(Net_GuildNoticeChange));
			AddHandler(LINE.GAME, MSGT.GUILD, 24, new Network.Callback(Net_GuildMemberKick));
			AddHandler(LINE.GAME, MSGT.GUILD, 26, new Network.Callback(Net_GuildGradeChange));
			AddHandler(LINE.GAME, MSGT.GUILD, 27, new Network.Callback(Net_GuildServerNotice));
			AddHandler(LINE.GAME, MSGT.GUILD, 29, new Network.Callback(Net_GuildAttend));
			AddHandler(LINE.GAME, MSGT.GUILD, 31, new Network.Callback(Net_GuildAttendReward));
			AddHandler(LINE.GAME, MSGT.GUILD, 33, new Network.Callback(Net_GuildContribute));
			AddHandler(LINE.GAME, MSGT.GUILD, 34, new Network.Callback(Net_GuildUpdateExpPoint));
			AddHandler(LINE.GAME, MSGT.GUILD, 35, new Network.Callback(Net_GuildUpdateRepute));
			AddHandler(LINE.GAME, MSGT.GUILD, 37, new Network.Callback(Net_GuildMatching));
			AddHandler(LINE.GAME, MSGT.GUILD, 39, new Network.Callback(Net_GuildSkillReset));
			AddHandler(LINE.GAME, MSGT.GUILD, 41, new Network.Callback(Net_GuildSkillUp));
			AddHandler(LINE.GAME, MSGT.GUILD, 43, new Network.Callback(Net_GuildLvUp));
			AddHandler(LINE.GAME, MSGT.GUILD, 45, new Network.Callback(Net_GuildRaidEnterRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 47, new Network.Callback(Net_GuildInitRemainRaidCntRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 49, new Network.Callback(Net_GuildRankDataRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 50, new Network.Callback(Net_GuildRaidPointUpdate));
			AddHandler(LINE.GAME, MSGT.GUILD, 54, new Network.Callback(Net_GuildBattleRoom));
			AddHandler(LINE.GAME, MSGT.GUILD, 56, new Network.Callback(Net_GuildWarLog));
			AddHandler(LINE.GAME, MSGT.GUILD, 60, new Network.Callback(Net_GuildRaidRankDataRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 62, new Network.Callback(Net_GuildWarEnemyPartyRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 64, new Network.Callback(Net_GuildWarEnemyPartyItemRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 66, new Network.Callback(Net_GuildWarEnemyCheckRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 68, new Network.Callback(Net_GuildWarRewardRes));
			AddHandler(LINE.GAME, MSGT.GUILD, 70, new Network.Callback(Net_GuildRaidRewardRes));

			//CharBoard
			AddHandler(LINE.GAME, MSGT.CHARBOARD, 2, new Network.Callback(Net_CharBoardInfoRes));
			AddHandler(LINE.GAME, MSGT.CHARBOARD, 4, new Network.Callback(Net_CharBoardWriteRes));
			AddHandler(LINE.GAME, MSGT.CHARBOARD, 6, new Network.Callback(Net_CharBoardRecommendRes));
			AddHandler(LINE.GAME, MSGT.CHARBOARD, 8, new Network.Callback(Net_CharBoardDeleteRes));

			AddHandler(LINE.GAME, MSGT.USER ,174, new Network.Callback(Net_AreaGift));

			// The password-change reply is registered under its own type, DORSATIX, on the game
			// line.
			AddHandler(LINE.GAME, MSGT.DORSATIX, 2, new Network.Callback(Net_ChangePWRes));
			
		}

		/// <summary>
		/// Handles the login line's reply. On success it copies the session key, name, byDID,
		/// nID_Fenvirio and kingdom into User.data, and the game, chat and battle server indexes
		/// into User for Net_ServerInfoNotice to match later. It then saves the ID and password.
		/// Failure codes hide loading UI and show a message box. Unlisted results change nothing.
		/// The method always returns true.
		/// </summary>
		public static bool Net_Login(byte[] ar)
		{
			LOGIN_RES_S_TO_C _LOGIN_RES_S_TO_C = NetUtil.PACKET<LOGIN_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_LOGIN_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					CpDebug.Log("LoginSuccess");
					
					User.data.nSessionKey = _LOGIN_RES_S_TO_C.nSessionkey;
					User.data.chName = _LOGIN_RES_S_TO_C.szName;
					User.data.byDID = _LOGIN_RES_S_TO_C.byDID;

					User.data.nID_Fenvirio = _LOGIN_RES_S_TO_C.nID_Fenvirio;

					User.wServerIdx = _LOGIN_RES_S_TO_C.wServerIdx;
					User.wChatServerIdx = _LOGIN_RES_S_TO_C.wChatServerIdx;
					User.wBattleServerIdx = _LOGIN_RES_S_TO_C.wBattleServerIdx;
					
					User.data.byKingdom = _LOGIN_RES_S_TO_C.byKingdom;

					DB.Save_ID();
					DB.Save_PW();
					break;
					
				case NET_RESULT.RES_LOGIN_FAIL_INVALID_FENVIRIO_ID:
					// Publisher.m_bFenvirioLogin picks the follow-up. Without it, the box's
					// command is LI_GoogleLogin. With it, the loading screens are hidden first and
					// the box's command is LI_LogIn.
					if (!Publisher.m_bFenvirioLogin)
					{
						MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LOGIN01"), KW.Get("STR_OK"), eCmd.LI_GoogleLogin, eCmd.CloseMsgBox);
					}
					else
					{
						CpUI_Loading.Show(false, 0, false);
						Connecting.Show(false, 10f, false);
						MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_Login06"), "default", eCmd.LI_LogIn, eCmd.CloseMsgBox);
					}
					break;
					
				case NET_RESULT.RES_LOGIN_FAIL_BUSY:
					CpUI_Loading.Show(false, 0, false);
					Connecting.Show(false, 10f, false);
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_NetworkMSG00"), "default", eCmd.LI_LogIn, eCmd.CloseMsgBox);
					break;

				case NET_RESULT.RES_BLOCK_USER:
					CpUI_Loading.Show(false, 0, false);
					Connecting.Show(false, 10f, false);
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LOGIN00"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					// Quit is called right after the box opens, without waiting for a button
					// press.
					Application.Quit();
					break;
					
				case NET_RESULT.RES_FAILED:
				// RES_FAILED and RES_ERROR share one message and hide only the connecting
				// indicator, not the loading screen.
				case NET_RESULT.RES_ERROR:
					Connecting.Show(false, 10f, false);
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_LOGIN_0_4"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// On success it hides the patch UI, saves the credentials, sets LogIn.m_bRegistID, hides
		/// the login UI and shows the opening. Each of the account-exists, name-exists and failure
		/// codes shows a message box. The connecting indicator is hidden after the switch for every
		/// result.
		/// </summary>
		public static bool Net_Register(byte[] ar)
		{
			REGIST_RES_S_TO_C _REGIST_RES_S_TO_C = NetUtil.PACKET<REGIST_RES_S_TO_C>(ar);
			CpDebug.Log("" + _REGIST_RES_S_TO_C);
			switch ((NET_RESULT)_REGIST_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					CpUI_Patch.Show(false, 0, false);

					DB.Save_ID();
					DB.Save_PW();

					LogIn.m_bRegistID = true;
					LogIn.Show(false, LogIn.eUISubState.CNT, true);

					CpUI_Openning.Show(true, 0);
					
					CpDebug.Log("계정생성성공");
					break;
					
				case NET_RESULT.RES_EXIST_ACCOUNT:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_LOGIN_0_1"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); 
					break;
				case NET_RESULT.RES_EXIST_NAME:
					MsgBox.Open(eMsgBoxType.OneButton, "此暱稱已存在，無法使用", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); 
					break;
					
				case NET_RESULT.RES_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_LOGIN_0_1"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); 
					break;
			}
			Connecting.Show(false, 10f, false);
			return true;
		}

		/// <summary>
		/// Hides the connecting indicator first, for any result. On success it stores the chosen
		/// kingdom, closes the login line and moves to the lobby; RES_FAILED changes nothing else.
		/// </summary>
		public static bool Net_SelectKingdom(byte[] ar)
		{
			Connecting.Show(false, 10f, false);
			
			SELECT_KINGDOM_RES_S_TO_C _SELECT_KINGDOM_RES_S_TO_C =
				NetUtil.PACKET<SELECT_KINGDOM_RES_S_TO_C>(ar);
			CpDebug.Log("" + _SELECT_KINGDOM_RES_S_TO_C);
			switch ((NET_RESULT)_SELECT_KINGDOM_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					User.data.byKingdom = _SELECT_KINGDOM_RES_S_TO_C.byKingdom;
				
					Net.Disconnect(LINE.LOGIN);
					CpCmd.Cmd_ToLobby();
					
					break;
				
				case NET_RESULT.RES_FAILED:
					
					break;
			}
			return true;
		}
		
		/// <summary>
		/// The server list can span several packets. Each packet's first wCount entries of aData
		/// are appended to User.ServerInfo, and while byEnd is 0 the handler returns and waits for
		/// more. On the closing packet it drops the login line and picks the game, chat and battle
		/// entries from the whole list. It then connects the game line with GameLineCallback and
		/// the chat line with ConnectCallback.
		/// </summary>
		public static bool Net_ServerInfoNotice(byte[] ar)
		{
			SERVER_INFO_NOTICE_S_TO_C _SERVER_INFO_NOTICE_S_TO_C =
					NetUtil.PACKET<SERVER_INFO_NOTICE_S_TO_C>(ar);
			
			for (int i = 0; i < _SERVER_INFO_NOTICE_S_TO_C.wCount; ++i)
			{
				// User.ServerInfo is only appended to here, never cleared, so entries from every
				// page stay in the list.
				User.ServerInfo.Add(_SERVER_INFO_NOTICE_S_TO_C.aData[i]);
			}

			if (_SERVER_INFO_NOTICE_S_TO_C.byEnd == 0)
			{
				return true;
			}

			Net.Disconnect(LINE.LOGIN);

			{
				// Every entry is tested against all three indexes, so one entry can fill several
				// roles, and if indexes repeat the last match wins. Example: entries with wIndex
				// 1, 2, 3, with wServerIdx 2 and wChatServerIdx 2, make entry 2 both the game and
				// the chat server.
				for (int i = 0; i < User.ServerInfo.Count; ++i)
				{
					if (User.ServerInfo[i].wIndex == User.wServerIdx)
					{
						m_GameServer = User.ServerInfo[i];
					}											
					
					if (User.ServerInfo[i].wIndex == User.wChatServerIdx)
					{
						m_ChatServer = User.ServerInfo[i];
					}

					if (User.ServerInfo[i].wIndex == User.wBattleServerIdx)
					{
						m_BattleServer = User.ServerInfo[i];
					}
				}
				
				// 0 is the value a default struct holds, so it stands for no match. These checks
				// only log; the connect calls below run either way.
				if (m_GameServer.wIndex == 0)
				{
					CpDebug.Log("m_GameServer.wIndex == 0 Error");
				}

				if (m_ChatServer.wIndex == 0)
				{
					CpDebug.Log("m_ChatServer.wIndex == 0 Error");
				}
			}
			
			// A false return from Connect is logged and the game line disconnected. The chat
			// connect below is attempted whatever this result is.
			bool bRtn = Net.Connect(LINE.GAME, m_GameServer.szDomainName, m_GameServer.szAddr, m_GameServer.wPort, GameLineCallback);

			if (bRtn == false)
			{
				CpDebug.Log("Connect Fail");
				Net.Disconnect(LINE.GAME);
			}

			bRtn = Net.Connect(LINE.CHAT, m_ChatServer.szDomainName, m_ChatServer.szAddr, m_ChatServer.wChatPort, ConnectCallback);
			if (bRtn == false)
			{
				CpDebug.Log("Connect Fail");
				Net.Disconnect(LINE.CHAT);
			}
			
			return true;
		}
		
		/// <summary>
		/// Success does nothing. RES_FAILED opens a one-button box whose command is GoogleStore,
		/// with Korean text when Main.m_eLanguage is KR and English text otherwise.
		/// </summary>
		public static bool Net_GameVersionCheck(byte[] ar)
		{
			GAME_VERSION_CHECK_RES_S_TO_C _GAME_VERSION_CHECK_RES_S_TO_C = 
					NetUtil.PACKET<GAME_VERSION_CHECK_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GAME_VERSION_CHECK_RES_S_TO_C.nResult)
			{
			case NET_RESULT.RES_SUCCESS:
				break;
				
				case NET_RESULT.RES_FAILED:
					if (Main.m_eLanguage == eLanguage.KR)
					{
						MsgBox.Open(eMsgBoxType.OneButton, "새로운 업데이트가 있습니다." + "업데이트를 받기 위해 스토어로 이동합니다.", "default",
							eCmd.GoogleStore, eCmd.CloseMsgBox, "확인");
					}
					else
					{
						MsgBox.Open(eMsgBoxType.OneButton, "Outdated Version, Directly Connecting to The Playstore", "default",
							eCmd.GoogleStore, eCmd.CloseMsgBox, "OK");
					}

					break;
			}
			return true;
		}

		/// <summary>
		/// Handles a server close of the game socket. It closes any open box and calls
		/// User.ReConnect_Save before User.Init, then clears Party.m_bNetworkFlag and drops both
		/// the game and chat lines. Codes 129 and 125 set Main.m_bGameOut and show a box whose
		/// buttons both run Destroy. Any other code is shown in the message, and both buttons run
		/// ReStart.
		/// </summary>
		public static bool Net_CloseSocketNotice(byte[] ar)
		{
			CLOSE_SOCKET_NOTICE_S_TO_C _CLOSE_SOCKET_NOTICE_S_TO_C =
					NetUtil.PACKET<CLOSE_SOCKET_NOTICE_S_TO_C>(ar);
			
			if (MsgBox.bShow)
			{
				MsgBox.Close(false);
			}
			
			User.ReConnect_Save();
			User.Init();
			
			Party.m_bNetworkFlag = false;
			Net.Disconnect(LINE.GAME);
			Net.Disconnect(LINE.CHAT);

			if (_CLOSE_SOCKET_NOTICE_S_TO_C.nResult == 129)
			{
				Main.m_bGameOut = true;
				
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHECKSRTVER00"), "default", eCmd.Destroy, eCmd.Destroy);
			}
			else if (_CLOSE_SOCKET_NOTICE_S_TO_C.nResult == 125)
			{
				Main.m_bGameOut = true;
				
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WARNING2"), "default", eCmd.Destroy, eCmd.Destroy);
			}
			else
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CONNECTIONFAIL00") + "\n( Code : " + _CLOSE_SOCKET_NOTICE_S_TO_C.nResult + " )", string.Empty, eCmd.ReStart, eCmd.ReStart, KW.Get("STR_CONNECTIONFAIL01"));
			}
			return true;
		}
		
		/// <summary>
		/// Does not decode the packet; it only closes the battle line.
		/// </summary>
		public static bool Net_CloseBattleSocketNotice(byte[] ar)
		{
			Net.Disconnect(LINE.BATTLE);

			return true;
		}
		
		/// <summary>
		/// First link of the download chain. On success it stores the user info, requests the first
		/// unit page with USER 9 (no byStep set here), and joins the guild chat channel when the
		/// condition below holds. RES_QUERY_FAILED shows a box. Any other result ends the chain
		/// here and leaves User.m_NetState at WaitUserInfo.
		/// </summary>
		public static bool Net_UserInfo(byte[] ar)
		{
			start_time = Time.realtimeSinceStartup;
			CpDebug.Log("Net_UserInfo - start : " + start_time);
			USERINFO_RES_S_TO_C _USERINFO_RES_S_TO_C = NetUtil.PACKET<USERINFO_RES_S_TO_C>(ar);

			switch((NET_RESULT)_USERINFO_RES_S_TO_C.nResult)
			{
			case NET_RESULT.RES_SUCCESS:
				User.RecvUserInfo(ref _USERINFO_RES_S_TO_C);

				{
					UNITINVEN_REQ_C_TO_S data = new UNITINVEN_REQ_C_TO_S(true);
					Net.Send(LINE.GAME, MSGT.USER, 9, data);
				}

				// Connects unless the user has no guild channel while Chatting already holds one.
				// Examples: user channel 5 connects; user 0 with Chatting 0 connects; user 0 with
				// Chatting 5 skips.
				if (User.data.m_nGuildChannel != 0 || Chatting.m_nGuildChannel == 0)
				{
					Chatting.ConnectGuildChannel();
				}
				break;
				
			case NET_RESULT.RES_QUERY_FAILED:
				MsgBox.Open(eMsgBoxType.OneButton, "RES_QUERY_FAILED" ,"접속실패", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
				
			default:
			break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Paged reply. Each page is stored first. The loop body then runs once: with byEnd 1 it
		/// requests pets with USER 11, otherwise it requests the next unit page with byStep one
		/// above this page's. Example: a page with byStep 0 and byEnd 0 leads to a request with
		/// byStep 1; once a page has byEnd 1 the chain moves on to pets.
		/// </summary>
		public static bool Net_UnitInven(byte[] ar)
		{
			UNITINVEN_RES_S_TO_C _UNITINVEN_RES_S_TO_C =
					NetUtil.PACKET<UNITINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_UNITINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvUnitData(ref _UNITINVEN_RES_S_TO_C);
				
					while (true)
					{
						if (_UNITINVEN_RES_S_TO_C.byEnd == 1)
						{
							PETINVEN_REQ_C_TO_S data = new PETINVEN_REQ_C_TO_S(true);
							Net.Send(LINE.GAME, MSGT.USER, 11, data);

							break;
						}

						UNITINVEN_REQ_C_TO_S data2 = new UNITINVEN_REQ_C_TO_S(true);
						data2.byStep = (byte)(_UNITINVEN_RES_S_TO_C.byStep + 1);
						Net.Send(LINE.GAME, MSGT.USER, 9, data2);
						break;
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Same paging as Net_UnitInven. Pet pages repeat USER 11 with byStep plus one until byEnd
		/// is 1, then items are requested with USER 13.
		/// </summary>
		public static bool Net_PetInven(byte[] ar)
		{
			PETINVEN_RES_S_TO_C _PETINVEN_RES_S_TO_C =
					NetUtil.PACKET<PETINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_PETINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvPetData(ref _PETINVEN_RES_S_TO_C);
					
					while (true)
					{
						if (_PETINVEN_RES_S_TO_C.byEnd == 1)
						{
							ITEMINVEN_REQ_C_TO_S data = new ITEMINVEN_REQ_C_TO_S(true);
							Net.Send(LINE.GAME, MSGT.USER, 13, data);
							
							break;
						}
						
						PETINVEN_REQ_C_TO_S data2 = new PETINVEN_REQ_C_TO_S(true);
						data2.byStep = (byte)(_PETINVEN_RES_S_TO_C.byStep + 1);
						Net.Send(LINE.GAME, MSGT.USER, 11, data2);
						break;
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Item pages repeat USER 13 with byStep plus one until byEnd is 1, then cards are
		/// requested with USER 15.
		/// </summary>
		public static bool Net_ItemInven(byte[] ar)
		{
			ITEMINVEN_RES_S_TO_C _ITEMINVEN_RES_S_TO_C =
					NetUtil.PACKET<ITEMINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_ITEMINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvItemData(ref _ITEMINVEN_RES_S_TO_C);

					while (true)
					{
						if (_ITEMINVEN_RES_S_TO_C.byEnd == 1)
						{
							CARDINVEN_REQ_C_TO_S data = new CARDINVEN_REQ_C_TO_S(true);
							Net.Send(LINE.GAME, MSGT.USER, 15, data);
							
							break;
						}
						
						ITEMINVEN_REQ_C_TO_S data2 = new ITEMINVEN_REQ_C_TO_S(true);
						data2.byStep = (byte)(_ITEMINVEN_RES_S_TO_C.byStep + 1);
						Net.Send(LINE.GAME, MSGT.USER, 13, data2);
						break;
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Card pages repeat USER 15 with byStep plus one until byEnd is 1, then essences are
		/// requested with USER 17.
		/// </summary>
		public static bool Net_CardInven(byte[] ar)
		{
			CARDINVEN_RES_S_TO_C _CARDINVEN_RES_S_TO_C =
					NetUtil.PACKET<CARDINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_CARDINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvCardData(ref _CARDINVEN_RES_S_TO_C);

					while (true)
					{
						if (_CARDINVEN_RES_S_TO_C.byEnd == 1)
						{
							ESSENCEINVEN_REQ_C_TO_S data = new ESSENCEINVEN_REQ_C_TO_S(true);
							Net.Send(LINE.GAME, MSGT.USER, 17, data);
							break;
						}

						CARDINVEN_REQ_C_TO_S data2 = new CARDINVEN_REQ_C_TO_S(true);
						data2.byStep = (byte)(_CARDINVEN_RES_S_TO_C.byStep + 1);
						Net.Send(LINE.GAME, MSGT.USER, 15, data2);
						break;
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Essence data arrives in one reply: there is no byEnd check, and the piece request USER
		/// 19 follows directly.
		/// </summary>
		public static bool Net_EssenceInven(byte[] ar)
		{
			ESSENCEINVEN_RES_S_TO_C _ESSENCEINVEN_RES_S_TO_C =
					NetUtil.PACKET<ESSENCEINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_ESSENCEINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvEssenceData(ref _ESSENCEINVEN_RES_S_TO_C);

					{
						PIECEINVEN_REQ_C_TO_S data2 = new PIECEINVEN_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 19, data2);
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Piece pages repeat USER 19 with byStep plus one until byEnd is 1, then medals are
		/// requested with USER 21.
		/// </summary>
		public static bool Net_PieceInven(byte[] ar)
		{
			PIECEINVEN_RES_S_TO_C _PIECEINVEN_RES_S_TO_C =
					NetUtil.PACKET<PIECEINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_PIECEINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvPieceData(ref _PIECEINVEN_RES_S_TO_C);

					while (true)
					{
						if (_PIECEINVEN_RES_S_TO_C.byEnd == 1)
						{
							MEDALINVEN_REQ_C_TO_S data = new MEDALINVEN_REQ_C_TO_S(true);
							Net.Send(LINE.GAME, MSGT.USER, 21, data);
							break;
						}

						PIECEINVEN_REQ_C_TO_S data2 = new PIECEINVEN_REQ_C_TO_S(true);
						data2.byStep = (byte)(_PIECEINVEN_RES_S_TO_C.byStep + 1);
						Net.Send(LINE.GAME, MSGT.USER, 19, data2);
						break;
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Medals arrive in one reply and lead straight to the soul scroll request, USER 23.
		/// </summary>
		public static bool Net_MedalInven(byte[] ar)
		{
			MEDALINVEN_RES_S_TO_C _MEDALINVEN_RES_S_TO_C =
					NetUtil.PACKET<MEDALINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_MEDALINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvMedalData(ref _MEDALINVEN_RES_S_TO_C);

					{
						SOULSCROLL_REQ_C_TO_S data2 = new SOULSCROLL_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 23, data2);
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// After storing the soul scroll data it sends the first soul stone request, USER 28; that
		/// reply is registered as USER 29.
		/// </summary>
		public static bool Net_SoulScroll(byte[] ar)
		{
			SOULSCROLL_RES_S_TO_C _SOULSCROLL_RES_S_TO_C =
					NetUtil.PACKET<SOULSCROLL_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_SOULSCROLL_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvSoulScrollData(ref _SOULSCROLL_RES_S_TO_C);
				
					{
						SOULSTONEINVEN_REQ_C_TO_S data = new SOULSTONEINVEN_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 28, data);
					}
					
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Soul stone pages repeat USER 28 with byStep plus one until byEnd is 1, then stage info
		/// is requested with USER 30.
		/// </summary>
		public static bool Net_SoulStoneInven(byte[] ar)
		{
			SOULSTONEINVEN_RES_S_TO_C _SOULSTONEINVEN_RES_S_TO_C =
					NetUtil.PACKET<SOULSTONEINVEN_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_SOULSTONEINVEN_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvSoulStoneData(ref _SOULSTONEINVEN_RES_S_TO_C);

					while(true)
					{
						if (_SOULSTONEINVEN_RES_S_TO_C.byEnd == 1)
						{
							STAGEINFO_REQ_C_TO_S data = new STAGEINFO_REQ_C_TO_S(true);
							Net.Send(LINE.GAME, MSGT.USER, 30, data);
							break;
						}

						SOULSTONEINVEN_REQ_C_TO_S data2 = new SOULSTONEINVEN_REQ_C_TO_S(true);
						data2.byStep = (byte)(_SOULSTONEINVEN_RES_S_TO_C.byStep + 1);
						Net.Send(LINE.GAME, MSGT.USER, 28, data2);
						break;
					}
					
					break;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Stage info may arrive in several replies. Only the reply with byPingpong 1 sends the
		/// quest request USER 32; earlier ones are only stored.
		/// </summary>
		public static bool Net_StageInfo(byte[] ar)
		{
			STAGEINFO_RES_S_TO_C _STAGEINFO_RES_S_TO_C = NetUtil.PACKET<STAGEINFO_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_STAGEINFO_RES_S_TO_C.nResult;
			switch ((NET_RESULT)_STAGEINFO_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvStageInfo(ref _STAGEINFO_RES_S_TO_C);
					if (_STAGEINFO_RES_S_TO_C.byPingpong == 1)
					{
						QUESTINFO_REQ_C_TO_S data = new QUESTINFO_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 32, data);
					}
					break;
			}
			return true;
		}
		
		/// <summary>
		/// Quest info is a single reply, and on success it requests friend info with USER 34.
		/// </summary>
		public static bool Net_QuestInfo(byte[] ar)
		{
			NET_RESULT eRES;
			QUESTINFO_RES_S_TO_C _QUESTINFO_RES_S_TO_C =
					NetUtil.PACKET<QUESTINFO_RES_S_TO_C>(ar);

			eRES = (NET_RESULT)_QUESTINFO_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvQuestInfo(ref _QUESTINFO_RES_S_TO_C);

					{
						FRIENDINFO_REQ_C_TO_S data = new FRIENDINFO_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 34, data);
					}
					
					break;
			}

			return true;
		}

		/// <summary>
		/// Friend info may span replies; the gift request USER 36 goes out only on the one with
		/// byEnd 1.
		/// </summary>
		public static bool Net_FriendInfo(byte[] ar)
		{
			FRIENDINFO_RES_S_TO_C _FRIENDINFO_RES_S_TO_C = NetUtil.PACKET<FRIENDINFO_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_FRIENDINFO_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvFriendInfo(ref _FRIENDINFO_RES_S_TO_C);
					if (_FRIENDINFO_RES_S_TO_C.byEnd == 1)
					{
						GIFTINFO_REQ_C_TO_S data = new GIFTINFO_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 36, data);
					}
					break;
			}
			return true;
		}
		
		/// <summary>
		/// On RES_SUCCESS the store request USER 38 follows once byEnd is 1. RES_REFRESH_GIFT
		/// stores the gifts without sending that request, so a later gift refresh does not restart
		/// the chain.
		/// </summary>
		public static bool Net_GiftInfo(byte[] ar)
		{
			GIFTINFO_RES_S_TO_C _GIFTINFO_RES_S_TO_C = NetUtil.PACKET<GIFTINFO_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GIFTINFO_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvGiftInfo(ref _GIFTINFO_RES_S_TO_C);
					
					if (_GIFTINFO_RES_S_TO_C.byEnd == 1)
					{
						REFRESH_STORE_INFO_REQ_C_TO_S data = new REFRESH_STORE_INFO_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 38, data);
					}
					break;
				case NET_RESULT.RES_REFRESH_GIFT:
					User.RecvGiftInfo(ref _GIFTINFO_RES_S_TO_C);
					break;
			}

			return true;
		}
		
		/// <summary>
		/// Stores the store info without reading nResult and always sends the note request, USER
		/// 40.
		/// </summary>
		public static bool Net_RefreshStoreInfo(byte[] ar)
		{
			REFRESH_STORE_INFO_RES_S_TO_C _REFRESH_STORE_INFO_RES_S_TO_C =
					NetUtil.PACKET<REFRESH_STORE_INFO_RES_S_TO_C>(ar);

			User.RecvRefreshStoreInfo(ref _REFRESH_STORE_INFO_RES_S_TO_C);
			
			{
				NOTEINFO_REQ_C_TO_S data = new NOTEINFO_REQ_C_TO_S(true);
				Net.Send(LINE.GAME, MSGT.USER, 40, data);
			}
			
			return true;
		}
		
		/// <summary>
		/// Last link of the chain. A non-success result returns at once. Notes are stored for every
		/// page, but only the page with byEnd 1 finishes login. That page sets
		/// UserInfoRecvComplete, requests battle room data with USER 44 and guild info when a guild
		/// name is set, and prepares lobby flags. It then either starts the story tutorial or
		/// switches to the lobby scene.
		/// </summary>
		public static bool Net_NoteInfo(byte[] ar)
		{
			NOTEINFO_RES_S_TO_C _NOTEINFO_RES_S_TO_C =
					NetUtil.PACKET<NOTEINFO_RES_S_TO_C>(ar);

			if (_NOTEINFO_RES_S_TO_C.nResult != (int)NET_RESULT.RES_SUCCESS)
			{
				return true;
			}

			CpDebug.Log("Net_NoteInfo");

			User.RecvNoteInfo(ref _NOTEINFO_RES_S_TO_C);

			if (_NOTEINFO_RES_S_TO_C.byEnd == 1)
			{
				User.m_NetState = eNetState.UserInfoRecvComplete;

				BATTLE_ROOM_REQ_C_TO_S data = new BATTLE_ROOM_REQ_C_TO_S(true);
				Net.Send(LINE.GAME, MSGT.USER, 44, data);

				// An empty m_szGuildName is taken as no guild. The request carries the guild
				// channel number and the guild name.
				if (User.data.m_szGuildName != string.Empty)
				{
					GUILD_INFO_REQ_C_TO_S _GUILD_INFO_REQ_C_TO_S = new GUILD_INFO_REQ_C_TO_S(true);
					_GUILD_INFO_REQ_C_TO_S.nSeq = User.data.m_nGuildChannel;
					_GUILD_INFO_REQ_C_TO_S.szGuildName = User.data.m_szGuildName;
					
					Net.Send(LINE.GAME, MSGT.GUILD, 71, _GUILD_INFO_REQ_C_TO_S);
				}

				
				Publisher.m_bConvertAccount = true;

				CpUI_TrayUserInfo.m_bShowEventIcon = true;
				// The event icon is hidden once both QuestInfo[6][0] and QuestInfo[7][0] have
				// byStep 6 or more; if either is below 6 it stays shown.
				if (User.QuestInfo[6][0].m_Data.byStep >= 6 &&
				    User.QuestInfo[7][0].m_Data.byStep >= 6)
				{
					CpUI_TrayUserInfo.m_bShowEventIcon = false;
				}
				
				CpUI_LobbyEx.m_bAttendance = false;
				if (User.data.byAttendanceState == 1)
				{
					CpUI_LobbyEx.m_bAttendance = true;
				}
				
				// This handler only ever sets m_bStoryTutorial to true, so a value that is already
				// true stays true and the tutorial runs instead of the lobby.
				if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0) == false)
				{
					Tutorial.m_bStoryTutorial = true;
				}
								
				if (Tutorial.m_bStoryTutorial)
				{
					Tutorial.TutorialStoryStart();
				}				
				else
				{
					SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
				}
				
				CpUI_TrayUserInfo.UpdateUI_UserInfo();
				Connecting.Show(false, 10f, true);

				DB.Load_BattleOption();
				
				LogIn.Show(false, LogIn.eUISubState.CNT, false);

				NoticeMgr.m_bNoticePermit = true;

				// The attendance popup and daily package setup are skipped while the story
				// tutorial runs, even when byAttendanceState is 1.
				if (User.data.byAttendanceState == 1 && !Tutorial.m_bStoryTutorial)
				{
					CpUI_Attendance.ShowNextAttendance();
					Package.Init_DailyPackage();
				}
				// Pairs with start_time from Net_UserInfo; the logged difference is how long the
				// whole download chain took.
				end_time = Time.realtimeSinceStartup;
				CpDebug.Log("Net_NoteInfo - end : " + end_time);
				CpDebug.Log("Net_NoteInfo - Time :" + (end_time - start_time));
			}
			return true;
		}
		
		/// <summary>
		/// On success it stores the ticket info and requests the battle room list with USER 44, the
		/// same request Net_NoteInfo sends. Net_BattleRoomInfo takes the reply.
		/// </summary>
		public static bool Net_BattleRoomTicket(byte[] ar)
		{
			BATTLE_ROOM_TICKET_INFO_RES_S_TO_C _BATTLE_ROOM_TICKET_INFO_RES_S_TO_C =
				NetUtil.PACKET<BATTLE_ROOM_TICKET_INFO_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_BATTLE_ROOM_TICKET_INFO_RES_S_TO_C.nResult;
			switch ((NET_RESULT)_BATTLE_ROOM_TICKET_INFO_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvBattleRoomTicketInfo(ref _BATTLE_ROOM_TICKET_INFO_RES_S_TO_C);
					
					{
						BATTLE_ROOM_REQ_C_TO_S data = new BATTLE_ROOM_REQ_C_TO_S(true);
						Net.Send(LINE.GAME, MSGT.USER, 44, data);
					}
					
					break;
				default:
				break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Stores battle room data only on RES_SUCCESS; other results are dropped.
		/// </summary>
		public static bool Net_BattleRoomInfo(byte[] ar)
		{
			BATTLE_ROOM_RES_S_TO_C _BATTLE_ROOM_RES_S_TO_C = NetUtil.PACKET<BATTLE_ROOM_RES_S_TO_C>(ar);
			NET_RESULT eRES = (NET_RESULT)_BATTLE_ROOM_RES_S_TO_C.nResult;
			switch ((NET_RESULT)_BATTLE_ROOM_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					User.RecvBattleRoomInfo(ref _BATTLE_ROOM_RES_S_TO_C);
					break;
				default:
				break;
			}
			
			return true;
		}
		
		/// <summary>
		/// AP, SP and GP updates carry no result check in this class and are stored as received.
		/// </summary>
		public static bool Net_ApUpdate(byte[] ar)
		{
			AP_UPDATE_RES_S_TO_C _AP_UPDATE_RES_S_TO_C = NetUtil.PACKET<AP_UPDATE_RES_S_TO_C>(ar);
			
			User.RecvAp(ref _AP_UPDATE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_SpUpdate(byte[] ar)
		{
			SP_UPDATE_RES_S_TO_C _SP_UPDATE_RES_S_TO_C = NetUtil.PACKET<SP_UPDATE_RES_S_TO_C>(ar);
			
			User.RecvSp(ref _SP_UPDATE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_GpUpdate(byte[] ar)
		{
			GP_UPDATE_RES_S_TO_C _GP_UPDATE_RES_S_TO_C = NetUtil.PACKET<GP_UPDATE_RES_S_TO_C>(ar);
			
			User.RecvGp(ref _GP_UPDATE_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// The unit table entry for wIdx decides whether the new unit goes to the pet list or the
		/// unit list. A byType of 1 also queues the table entry in Store.m_aEventUnitTbl.
		/// ProcShowEventUnit is called only while m_bEventUnit is false, and setting the flag
		/// afterwards keeps later event units from calling it again while it stays true.
		/// </summary>
		public static bool Net_AddUnit(byte[] ar)
		{
			ADD_UNIT_RES_S_TO_C _ADD_UNIT_RES_S_TO_C = NetUtil.PACKET<ADD_UNIT_RES_S_TO_C>(ar);

			CUnitData data = UnitTbl.GetData(_ADD_UNIT_RES_S_TO_C.Unit.wIdx);
			if (data.unitDataType == eUnitDataType.Pet)
			{
				User.AddPet(new UNIT_DATA(_ADD_UNIT_RES_S_TO_C.Unit), true);
			}
			else
			{
				User.AddUnit(new UNIT_DATA(_ADD_UNIT_RES_S_TO_C.Unit), true);
			}
			
			if (_ADD_UNIT_RES_S_TO_C.byType == 1)
			{
				Store.m_aEventUnitTbl.Add(UnitTbl.GetData(_ADD_UNIT_RES_S_TO_C.Unit.wIdx));

				if (!Store.m_bEventUnit)
				{
					Store.ProcShowEventUnit();
					Store.m_bEventUnit = true;
				}
			}

			return true;
		}
		
		/// <summary>
		/// From here on, many handlers decode one packet type and pass it by ref to a single
		/// system. This class does not look at nResult for them.
		/// </summary>
		public static bool Net_SellUnit(byte[] ar)
		{
			SELL_UNIT_RES_S_TO_C _SELL_UNIT_RES_S_TO_C = NetUtil.PACKET<SELL_UNIT_RES_S_TO_C>(ar);
			
			Party.RecvSellUnit(ref _SELL_UNIT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ExtractUnit(byte[] ar)
		{
			EXTRACT_UNIT_RES_S_TO_C _EXTRACT_UNIT_RES_S_TO_C = NetUtil.PACKET<EXTRACT_UNIT_RES_S_TO_C>(ar);
			
			Party.RecvExtractUnitRes(ref _EXTRACT_UNIT_RES_S_TO_C);
			
			return true;
		}
		
		public static bool Net_UpgradeUnit(byte[] ar)
		{
			UPGRADE_UNIT_RES_S_TO_C _UPGRADE_UNIT_RES_S_TO_C = NetUtil.PACKET<UPGRADE_UNIT_RES_S_TO_C>(ar);
			
			// The reply has the same format in both cases; UnitUpgrade.m_eUpGradeUnit alone
			// decides whether it is applied as a pet upgrade or a unit upgrade.
			if(UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
				UnitUpgrade.RecvUpgradePet(ref _UPGRADE_UNIT_RES_S_TO_C);
			
			else
				UnitUpgrade.RecvUpgradeUnit(ref _UPGRADE_UNIT_RES_S_TO_C);

			return true;
		}
		
		public static bool Net_EvolutionUnit(byte[] ar)
		{
			EVOLUTION_UNIT_RES_S_TO_C _EVOLUTION_UNIT_RES_S_TO_C = NetUtil.PACKET<EVOLUTION_UNIT_RES_S_TO_C>(ar);
			
			UnitEvolution.RecvUnitEvolutionRes(ref _EVOLUTION_UNIT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_SuccessionUnit(byte[] ar)
		{
			SUCCESSION_UNIT_RES_S_TO_C _SUCCESSION_UNIT_RES_S_TO_C = NetUtil.PACKET<SUCCESSION_UNIT_RES_S_TO_C>(ar);
			
			UnitSuccession.RecvUnitSuccesionRes(ref _SUCCESSION_UNIT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_TranscendenceUnit(byte[] ar)
		{
			TRANSCENDENCE_UNIT_RES_S_TO_C _TRANSCENDENCE_UNIT_RES_S_TO_C = NetUtil.PACKET<TRANSCENDENCE_UNIT_RES_S_TO_C>(ar);
			
			UnitTranscendence.RecvUnitTranscendenceRes(ref _TRANSCENDENCE_UNIT_RES_S_TO_C);
			
			return true;
		}
		
		public static bool Net_UnitEnchant(byte[] ar)
		{
			UNIT_ENCHANT_RES_S_TO_C _UNIT_ENCHANT_RES_S_TO_C = NetUtil.PACKET<UNIT_ENCHANT_RES_S_TO_C>(ar);
			
			UnitEnchant.RecvUnitEnchantRes(ref _UNIT_ENCHANT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UnitSkillLvUp(byte[] ar)
		{
			UNIT_SKILL_LV_UP_RES_S_TO_C _UNIT_SKILL_LV_UP_RES_S_TO_C = NetUtil.PACKET<UNIT_SKILL_LV_UP_RES_S_TO_C>(ar);
			
			UnitProfile.RecvUnitSkillLvUp(ref _UNIT_SKILL_LV_UP_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Each add handler builds a fresh data object from the packet's record and passes true
		/// along with it. Medals also pass a second, false flag.
		/// </summary>
		public static bool Net_AddItem(byte[] ar)
		{
			ADD_ITEM_RES_S_TO_C _ADD_ITEM_RES_S_TO_C = NetUtil.PACKET<ADD_ITEM_RES_S_TO_C>(ar);
			
			User.AddItem(new ITEM_DATA(_ADD_ITEM_RES_S_TO_C.Item), true);
			return true;
		}
		
		public static bool Net_SellItem(byte[] ar)
		{
			SELL_ITEM_RES_S_TO_C _SELL_ITEM_RES_S_TO_C = NetUtil.PACKET<SELL_ITEM_RES_S_TO_C>(ar);

			InvenItem.RecvSellItemRes(ref _SELL_ITEM_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_DismantleItem(byte[] ar)
		{
			DISMANTLE_ITEM_RES_S_TO_C _DISMANTLE_ITEM_RES_S_TO_C = NetUtil.PACKET<DISMANTLE_ITEM_RES_S_TO_C>(ar);

			InvenItem.RecvDismantleItemRes(ref _DISMANTLE_ITEM_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_EquipItem(byte[] ar)
		{
			return true;
		}
		
		public static bool Net_UnequipItem(byte[] ar)
		{
			return true;
		}
		
		public static bool Net_EquipSoulStone(byte[] ar)
		{
			return true;
		}
		
		public static bool Net_UnequipSoulStone(byte[] ar)
		{
			return true;
		}
		
		public static bool Net_ItemMake(byte[] ar)
		{
			CpDebug.Log("Net_ItemMake");
			ITEM_MAKE_RES_S_TO_C _ITEM_MAKE_RES_S_TO_C = NetUtil.PACKET<ITEM_MAKE_RES_S_TO_C>(ar);
			
			CpUI_ItemMake_Popup.RecvItemMake(ref _ITEM_MAKE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ItemUpgrade(byte[] ar)
		{
			ITEM_UPGRADE_RES_S_TO_C _ITEM_UPGRADE_RES_S_TO_C = NetUtil.PACKET<ITEM_UPGRADE_RES_S_TO_C>(ar);
			
			ItemUpgrade.RecvItemUpgrade(ref _ITEM_UPGRADE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ItemDismantle(byte[] ar)
		{
			CpDebug.Log("Net_ItemDismantle");
			ITEM_DISMANTLE_RES_S_TO_C _ITEM_DISMANTLE_RES_S_TO_C = NetUtil.PACKET<ITEM_DISMANTLE_RES_S_TO_C>(ar);
			
			ItemDismantle.RecvItemDismantle(ref _ITEM_DISMANTLE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ItemUseRandomBox(byte[] ar)
		{
			ITEM_USE_RANDOMBOX_RES_S_TO_C _ITEM_USE_RANDOMBOX_RES_S_TO_C =
					NetUtil.PACKET<ITEM_USE_RANDOMBOX_RES_S_TO_C>(ar);

			TooltipItem.RecvUseRandomBoxRes(ref _ITEM_USE_RANDOMBOX_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ItemUseVipExp(byte[] ar)
		{
			ITEM_USE_VIPEXP_RES_S_TO_C _ITEM_USE_VIPEXP_RES_S_TO_C =
					NetUtil.PACKET<ITEM_USE_VIPEXP_RES_S_TO_C>(ar);
			
			TooltipItem.RecvUseVipExpRes(ref _ITEM_USE_VIPEXP_RES_S_TO_C);
			return true;
		}

		public static bool Net_AddCard(byte[] ar)
		{
			CpDebug.Log("Net_AddCard");
			ADD_CARD_RES_S_TO_C _ADD_CARD_RES_S_TO_C = NetUtil.PACKET<ADD_CARD_RES_S_TO_C>(ar);

			User.AddCard(new CARD_DATA(_ADD_CARD_RES_S_TO_C.Card), true);
			
			return true;
		}

		/// <summary>
		/// The slot count and the gem total are replaced with the server's values. Then the item
		/// inventory is redrawn if it is shown, and the tray is redrawn.
		/// </summary>
		public static bool Net_AddItemSlot(byte[] ar)
		{
			ADD_ITEMSLOT_RES_S_TO_C _ADD_ITEMSLOT_RES_S_TO_C = NetUtil.PACKET<ADD_ITEMSLOT_RES_S_TO_C>(ar);

			User.data.byItemSlotCnt = (byte)_ADD_ITEMSLOT_RES_S_TO_C.wCount;
			User.data.nGem = _ADD_ITEMSLOT_RES_S_TO_C.nGem;
			
			if (InvenItem.IsShow())
			{
				InvenItem.m_CpUI_InvenItem.UpdateUI();
			}
			
			CpUI_TrayUserInfo.UpdateUI_UserInfo();

			return true;
		}
		
		/// <summary>
		/// Only the first shown panel in the order item inventory, unit inventory, party is
		/// redrawn; the tray is redrawn in every case.
		/// </summary>
		public static bool Net_AddUnitSlot(byte[] ar)
		{
			ADD_UNITSLOT_RES_S_TO_C _ADD_UNITSLOT_RES_S_TO_C = NetUtil.PACKET<ADD_UNITSLOT_RES_S_TO_C>(ar);

			User.data.byUnitSlotCnt = (byte)_ADD_UNITSLOT_RES_S_TO_C.wCount;
			User.data.nGem = _ADD_UNITSLOT_RES_S_TO_C.nGem;
			
			if (InvenItem.IsShow())
			{
				InvenItem.m_CpUI_InvenItem.UpdateUI();
			} else if (InvenUnit.IsShow())
			{
				InvenUnit.m_CpUI_InvenUnit.UpdateUI();
			} else if (Party.IsShow())
			{
				Party.m_CpUI_Party.UpdateUI();
			}
			
			CpUI_TrayUserInfo.UpdateUI_UserInfo();

			return true;
		}
		
		public static bool Net_AddCardSlot(byte[] ar)
		{
			ADD_CARDSLOT_RES_S_TO_C _ADD_CARDSLOT_RES_S_TO_C = NetUtil.PACKET<ADD_CARDSLOT_RES_S_TO_C>(ar);

			User.data.byCardSlotCnt = (byte)_ADD_CARDSLOT_RES_S_TO_C.wCount;
			User.data.nGem = _ADD_CARDSLOT_RES_S_TO_C.nGem;
			
			if (InvenItem.IsShow())
			{
				InvenItem.m_CpUI_InvenItem.UpdateUI();
			}
			
			CpUI_TrayUserInfo.UpdateUI_UserInfo();

			return true;
		}
		
		public static bool Net_AddSoulStoneSlot(byte[] ar)
		{
			ADD_SOUL_STONE_SLOT_RES_S_TO_C _ADD_SOUL_STONE_SLOT_RES_S_TO_C = NetUtil.PACKET<ADD_SOUL_STONE_SLOT_RES_S_TO_C>(ar);

			User.data.bySoulStoneSlotCnt = (byte)_ADD_SOUL_STONE_SLOT_RES_S_TO_C.wCount;
			User.data.nGem = _ADD_SOUL_STONE_SLOT_RES_S_TO_C.nGem;
			
			if (InvenItem.IsShow())
			{
				InvenItem.m_CpUI_InvenItem.UpdateUI();
			}
			
			CpUI_TrayUserInfo.UpdateUI_UserInfo();

			return true;
		}

		public static bool Net_AddItemCardSlot(byte[] ar)
		{
			ADD_ITEM_CARDSLOT_RES_S_TO_C _ADD_ITEM_CARDSLOT_RES_S_TO_C = NetUtil.PACKET<ADD_ITEM_CARDSLOT_RES_S_TO_C>(ar);

			TooltipItem.RecvAddItemCardSlot(ref _ADD_ITEM_CARDSLOT_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// Only a zero nResult is applied. The used item is looked up in the inventory, and if it
		/// is missing or invalid nothing changes. Otherwise the right tooltip closes, a message is
		/// shown, the stack shrinks by one, and AP is set to the server's total.
		/// </summary>
		public static bool Net_UseApPotion(byte[] ar)
		{
			USE_AP_POTION_RES_S_TO_C _USE_AP_POTION_RES_S_TO_C = NetUtil.PACKET<USE_AP_POTION_RES_S_TO_C>(ar);

			if (_USE_AP_POTION_RES_S_TO_C.nResult != 0)
			{
				return true;
			}

			CItem item = User.GetItem(_USE_AP_POTION_RES_S_TO_C.UseItem, eFromType.Inven);
			if (item == null || !item.IsValid())
			{
				return true;
			}
			
			TooltipItem.Close(eTTSide.Right);

			// A table nValueMin of 6 selects APMSG03. Any other value shows APMSG01 filled in with
			// the table's nFuncValue.
			if (item.m_Tbl.nValueMin == 6)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_APMSG03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			else
			{
				MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_APMSG01"), item.m_Tbl.nFuncValue), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}

			// Example: a count of 3 becomes 2; a count of 1 or less resets the item slot instead
			// of leaving an empty stack.
			if (item.m_Data.nCount > 1)
			{
				item.m_Data.nCount--;
			}
			else
			{
				item.Init();
			}

			// AP is taken from the reply rather than added from the table value, so the client
			// ends up with the server's number.
			User.data.nAp = _USE_AP_POTION_RES_S_TO_C.nAp;

			if (CpUI_InvenItem.m_This != null)
			{
				CpUI_InvenItem.m_This.UpdateUI();
			}
			CpUI_TrayUserInfo.UpdateUI_UserInfo();

			return true;
		}

		/// <summary>
		/// Same steps as Net_UseApPotion, applied to SP with the SPMSG messages and the nSp field.
		/// </summary>
		public static bool Net_UseSpPotion(byte[] ar)
		{
			USE_SP_POTION_RES_S_TO_C _USE_SP_POTION_RES_S_TO_C = NetUtil.PACKET<USE_SP_POTION_RES_S_TO_C>(ar);

			if (_USE_SP_POTION_RES_S_TO_C.nResult != 0)
			{
				return true;
			}

			CItem item = User.GetItem(_USE_SP_POTION_RES_S_TO_C.UseItem, eFromType.Inven);
			if (item == null || !item.IsValid())
			{
				return true;
			}
			
			TooltipItem.Close(eTTSide.Right);

			if (item.m_Tbl.nValueMin == 6)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_SPMSG03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			else
			{
				MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_SPMSG01"), item.m_Tbl.nFuncValue), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}

			if (item.m_Data.nCount > 1)
			{
				item.m_Data.nCount--;
			}
			else
			{
				item.Init();
			}

			User.data.nSp = _USE_SP_POTION_RES_S_TO_C.nSp;

			if (CpUI_InvenItem.m_This != null)
			{
				CpUI_InvenItem.m_This.UpdateUI();
			}
			CpUI_TrayUserInfo.UpdateUI_UserInfo();
			return true;
		}

		public static bool Net_BuyGp(byte[] ar)
		{
			BUY_GP_RES_S_TO_C _BUY_GP_RES_S_TO_C = NetUtil.PACKET<BUY_GP_RES_S_TO_C>(ar);

			Party.RecvBuyGP(ref _BUY_GP_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_SellCard(byte[] ar)
		{
			CpDebug.Log("Net_SellCard");
			SELL_CARD_RES_S_TO_C _SELL_CARD_RES_S_TO_C = NetUtil.PACKET<SELL_CARD_RES_S_TO_C>(ar);

			InvenItem.RecvSellCardRes(ref _SELL_CARD_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_CardMix(byte[] ar)
		{
			CARD_MIX_RES_S_TO_C _CARD_MIX_RES_S_TO_C = NetUtil.PACKET<CARD_MIX_RES_S_TO_C>(ar);

			CardMix.RecvCardMix(ref _CARD_MIX_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_SoulStoneMix(byte[] ar)
		{
			SOUL_STONE_MIX_RES_S_TO_C _SOUL_STONE_MIX_RES_S_TO_C = NetUtil.PACKET<SOUL_STONE_MIX_RES_S_TO_C>(ar);

			SoulStoneMix.RecvSoulStoneMix(ref _SOUL_STONE_MIX_RES_S_TO_C);

			return true;
		}
		
		public static bool Net_AddEssence(byte[] ar)
		{
			ADD_ESSENCE_RES_S_TO_C _ADD_ESSENCE_RES_S_TO_C = NetUtil.PACKET<ADD_ESSENCE_RES_S_TO_C>(ar);
			
			User.AddEssence(new ITEM_DATA(_ADD_ESSENCE_RES_S_TO_C.Essence), true);
			return true;
		}

		public static bool Net_AddPiece(byte[] ar)
		{
			ADD_PIECE_RES_S_TO_C _ADD_PIECE_RES_S_TO_C = NetUtil.PACKET<ADD_PIECE_RES_S_TO_C>(ar);
			
			User.AddPiece(new ITEM_DATA(_ADD_PIECE_RES_S_TO_C.Piece), true);
			return true;
		}

		public static bool Net_AddMedal(byte[] ar)
		{
			ADD_MEDAL_RES_S_TO_C _ADD_MEDAL_RES_S_TO_C = NetUtil.PACKET<ADD_MEDAL_RES_S_TO_C>(ar);
			
			User.AddMedal(new ITEM_DATA(_ADD_MEDAL_RES_S_TO_C.Medal), true, false);
			return true;
		}

		public static bool Net_AddSoulStone(byte[] ar)
		{
			ADD_SOUL_STONE_RES_S_TO_C _ADD_SOUL_STONE_RES_S_TO_C = NetUtil.PACKET<ADD_SOUL_STONE_RES_S_TO_C>(ar);
			
			User.AddSoulStone(new ITEM_DATA(_ADD_SOUL_STONE_RES_S_TO_C.SoulStone), true);
			return true;
		}
		
		public static bool Net_EquipCard(byte[] ar)
		{
			EQUIP_CARD_RES_S_TO_C _EQUIP_CARD_RES_S_TO_C = NetUtil.PACKET<EQUIP_CARD_RES_S_TO_C>(ar);
			
			TooltipItem.RecvEquipItemCard(ref _EQUIP_CARD_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UnequipCard(byte[] ar)
		{
			UNEQUIP_CARD_RES_S_TO_C _UNEQUIP_CARD_RES_S_TO_C = NetUtil.PACKET<UNEQUIP_CARD_RES_S_TO_C>(ar);
			
			TooltipItem.RecvUnequipItemCard(ref _UNEQUIP_CARD_RES_S_TO_C);
			return true;
		}

		public static bool Net_AddStage(byte[] ar)
		{
			CpDebug.Log("Net_AddStage");
			ADD_STAGE_RES_S_TO_C _ADD_STAGE_RES_S_TO_C = NetUtil.PACKET<ADD_STAGE_RES_S_TO_C>(ar);
			
			User.RecvAddStage(ref _ADD_STAGE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UserDataUpdate(byte[] ar)
		{
			USER_DATA_UPDATE_RES_S_TO_C _USER_DATA_UPDATE_RES_S_TO_C = NetUtil.PACKET<USER_DATA_UPDATE_RES_S_TO_C>(ar);
			
			User.RecvUserData(ref _USER_DATA_UPDATE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UserHeroSummonUpdate(byte[] ar)
		{
			USER_HERO_SUMMON_UPDATE_RES_S_TO_C _USER_HERO_SUMMON_UPDATE_RES_S_TO_C = NetUtil.PACKET<USER_HERO_SUMMON_UPDATE_RES_S_TO_C>(ar);
			
			User.RecvUserHeroSummonData(ref _USER_HERO_SUMMON_UPDATE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UserUpdateComment(byte[] ar)
		{
			CpDebug.Log("Net_UserUpdateComment");
			UPDATE_COMMENT_RES_S_TO_C _UPDATE_COMMENT_RES_S_TO_C = NetUtil.PACKET<UPDATE_COMMENT_RES_S_TO_C>(ar);

			UserProfile.RecvUpdateComment(ref _UPDATE_COMMENT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UserUpdateTutorial(byte[] ar)
		{
			CpDebug.Log("Net_UserUpdateTutorial");
			TUTORIAL_RES_S_TO_C _TUTORIAL_RES_S_TO_C = NetUtil.PACKET<TUTORIAL_RES_S_TO_C>(ar);

			Tutorial.RecvTutorial(ref _TUTORIAL_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UserUpdateTutorial_IgnoreQuater(byte[] ar)
		{
			CpDebug.Log("Net_UserUpdateTutorial");
			TUTORIAL_IGNORE_QUATER_RES_S_TO_C _TUTORIAL_IGNORE_QUATER_RES_S_TO_C = NetUtil.PACKET<TUTORIAL_IGNORE_QUATER_RES_S_TO_C>(ar);

			Tutorial.RecvTutorial_IgnoreQuater(ref _TUTORIAL_IGNORE_QUATER_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// EXPLORE replies on the game line all go to Stage, with no result check here.
		/// </summary>
		public static bool Net_EnterStageRes(byte[] ar)
		{
			ENTER_STAGE_RES_S_TO_C _ENTER_STAGE_RES_S_TO_C = NetUtil.PACKET<ENTER_STAGE_RES_S_TO_C>(ar);
			
			Stage.RecvEnterStageRes(ref _ENTER_STAGE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ExploreEventRes(byte[] ar)
		{
			EXPLORE_EVENT_RES_S_TO_C _EXPLORE_EVENT_RES_S_TO_C = NetUtil.PACKET<EXPLORE_EVENT_RES_S_TO_C>(ar);

			Stage.RecvExploreEventRes(ref _EXPLORE_EVENT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_LeaveStageRes(byte[] ar)
		{
			LEAVE_STAGE_RES_S_TO_C _LEAVE_STAGE_RES_S_TO_C = NetUtil.PACKET<LEAVE_STAGE_RES_S_TO_C>(ar);

			Stage.RecvLeaveStageRes(ref _LEAVE_STAGE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_StageLvMaxRewardRes(byte[] ar)
		{
			STAGE_LV_MAX_REWARD_RES_S_TO_C _STAGE_LV_MAX_REWARD_RES_S_TO_C = NetUtil.PACKET<STAGE_LV_MAX_REWARD_RES_S_TO_C>(ar);
			
			Stage.RecvStageLvMaxRewardRes(ref _STAGE_LV_MAX_REWARD_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_RetryEndlessDungeonRes(byte[] ar)
		{
			RETRY_ENDLESS_DUNGEON_RES_S_TO_C _RETRY_ENDLESS_DUNGEON_RES_S_TO_C = NetUtil.PACKET<RETRY_ENDLESS_DUNGEON_RES_S_TO_C>(ar);
			
			Stage.RecvRetryEndlessDungeonRes(ref _RETRY_ENDLESS_DUNGEON_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_RetryRaidRes(byte[] ar)
		{
			RETRY_RAID_RES_S_TO_C _RETRY_RAID_RES_S_TO_C = NetUtil.PACKET<RETRY_RAID_RES_S_TO_C>(ar);
			
			Stage.RecvRetryRaidRes(ref _RETRY_RAID_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_EnterNextFloorRes(byte[] ar)
		{
			ENTER_NEXT_FLOOR_RES_S_TO_C _ENTER_NEXT_FLOOR_RES_S_TO_C = NetUtil.PACKET<ENTER_NEXT_FLOOR_RES_S_TO_C>(ar);
			
			Stage.RecvEnterNextFloorRes(ref _ENTER_NEXT_FLOOR_RES_S_TO_C);
			return true;
		}
		
		
		public static bool Net_ContinueStageRes(byte[] ar)
		{
			CONTINUE_STAGE_RES_S_TO_C _CONTINUE_STAGE_RES_S_TO_C = NetUtil.PACKET<CONTINUE_STAGE_RES_S_TO_C>(ar);
			
			Stage.RecvContinueStageRes(ref _CONTINUE_STAGE_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// Battle-line combat replies are forwarded to RealTimeRaid unchanged.
		/// </summary>
		public static bool Net_ActMoveToPosRes(byte[] ar)
		{
			ACT_MOVE_RES_S_TO_C _ACT_MOVE_RES_S_TO_C = NetUtil.PACKET<ACT_MOVE_RES_S_TO_C>(ar);
			
			RealTimeRaid.RecvActMoveToPosRes(ref _ACT_MOVE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ActActionRes(byte[] ar)
		{
			ACT_ACTION_RES_S_TO_C _ACT_ACTION_RES_S_TO_C = NetUtil.PACKET<ACT_ACTION_RES_S_TO_C>(ar);
			
			RealTimeRaid.RecvActActionRes(ref _ACT_ACTION_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ActFireBulletRes(byte[] ar)
		{
			ACT_FIRE_BULLET_RES_S_TO_C _ACT_FIRE_BULLET_RES_S_TO_C = NetUtil.PACKET<ACT_FIRE_BULLET_RES_S_TO_C>(ar);
			
			RealTimeRaid.RecvActFireBulletRes(ref _ACT_FIRE_BULLET_RES_S_TO_C);
			
			return true;
		}
		
		public static bool Net_ActAttackRes(byte[] ar)
		{
			ACT_ATTACK_HIT_RES_S_TO_C _ACT_ATTACK_HIT_RES_S_TO_C = NetUtil.PACKET<ACT_ATTACK_HIT_RES_S_TO_C>(ar);
			
			RealTimeRaid.RecvActAttackRes(ref _ACT_ATTACK_HIT_RES_S_TO_C);
			
			return true;
		}
		
		public static bool Net_ActSkillRes(byte[] ar)
		{
			ACT_SKILL_HIT_RES_S_TO_C _ACT_SKILL_HIT_RES_S_TO_C = NetUtil.PACKET<ACT_SKILL_HIT_RES_S_TO_C>(ar);
			
			RealTimeRaid.RecvActSkillRes(ref _ACT_SKILL_HIT_RES_S_TO_C);
			
			return true;
		}
		
		public static bool Net_ActSkillListRes(byte[] ar)
		{
			ACT_SKILL_HIT_LIST_RES_S_TO_C _ACT_SKILL_HIT_LIST_RES_S_TO_C = NetUtil.PACKET<ACT_SKILL_HIT_LIST_RES_S_TO_C>(ar);
		
			RealTimeRaid.RecvActSkillListRes(ref _ACT_SKILL_HIT_LIST_RES_S_TO_C);
			
			return true;
		}
		
		public static bool Net_ActBuffAddRes(byte[] ar)
		{
			ACT_BUFF_ADD_RES_S_TO_C _ACT_BUFF_ADD_RES_S_TO_C = NetUtil.PACKET<ACT_BUFF_ADD_RES_S_TO_C>(ar);
			
			// fTime is multiplied by 0.001 before Stage sees it, so 2500 in the packet becomes
			// 2.5. The actor and target units are resolved by index through
			// RealTimeRaid.GetUnitByIdx and passed with it.
			_ACT_BUFF_ADD_RES_S_TO_C.fTime = _ACT_BUFF_ADD_RES_S_TO_C.fTime * 0.001f;
			
			Stage.RecvActBuffAddRes(ref _ACT_BUFF_ADD_RES_S_TO_C,
									RealTimeRaid.GetUnitByIdx(_ACT_BUFF_ADD_RES_S_TO_C.byActorIdx),
									RealTimeRaid.GetUnitByIdx(_ACT_BUFF_ADD_RES_S_TO_C.byTargetIdx));
			return true;
		}
		
		public static bool Net_ActBuffRemoveRes(byte[] ar)
		{
			ACT_BUFF_REMOVE_RES_S_TO_C _ACT_BUFF_REMOVE_RES_S_TO_C = NetUtil.PACKET<ACT_BUFF_REMOVE_RES_S_TO_C>(ar);
			
			// The removal reply has no time field to scale; the units are resolved the same way as
			// in the add handler.
			Stage.RecvActBuffRemoveRes(ref _ACT_BUFF_REMOVE_RES_S_TO_C,
										RealTimeRaid.GetUnitByIdx(_ACT_BUFF_REMOVE_RES_S_TO_C.byActorIdx),
										RealTimeRaid.GetUnitByIdx(_ACT_BUFF_REMOVE_RES_S_TO_C.byTargetIdx));

			return true;
		}
		
		public static bool Net_ActBossTakeoffRes(byte[] ar)
		{
			ACT_BOSS_TAKEOFF_RES_S_TO_C _ACT_BOSS_TAKEOFF_RES_S_TO_C = NetUtil.PACKET<ACT_BOSS_TAKEOFF_RES_S_TO_C>(ar);
			
			Stage.RecvActBossTakeoffRes(ref _ACT_BOSS_TAKEOFF_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_BattleRewardRes(byte[] ar)
		{
			BATTLE_REWARD_RES_S_TO_C _BATTLE_REWARD_RES_S_TO_C = NetUtil.PACKET<BATTLE_REWARD_RES_S_TO_C>(ar);
			
			Stage.RecvBattleRewardRes(ref _BATTLE_REWARD_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// Battle room, battle record and summon replies on the game line go to BattleRecord.
		/// </summary>
		public static bool Net_CreateBattleRoomRes(byte[] ar)
		{
			CREATE_BATTLE_ROOM_RES_S_TO_C _CREATE_BATTLE_ROOM_RES_S_TO_C = NetUtil.PACKET<CREATE_BATTLE_ROOM_RES_S_TO_C>(ar);
			
			BattleRecord.RecvCreateBattleRoomRes(ref _CREATE_BATTLE_ROOM_RES_S_TO_C);
			return true;
		}

		public static bool Net_EnterBattleRoomRes(byte[] ar)
		{
			ENTER_BATTLE_ROOM_RES_S_TO_C _ENTER_BATTLE_ROOM_RES_S_TO_C = NetUtil.PACKET<ENTER_BATTLE_ROOM_RES_S_TO_C>(ar);
			
			BattleRecord.RecvEnterBattleRoomRes(ref _ENTER_BATTLE_ROOM_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_BattleRoomMsgRes(byte[] ar)
		{
			BATTLE_ROOM_MSG_RES_S_TO_C _BATTLE_ROOM_MSG_RES_S_TO_C = NetUtil.PACKET<BATTLE_ROOM_MSG_RES_S_TO_C>(ar);
			
			BattleRecord.RecvBattleRoomMsgRes(ref _BATTLE_ROOM_MSG_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_BRUserDataRes(byte[] ar)
		{
			BATTLE_ROOM_UPDATE_RES_S_TO_C _BATTLE_ROOM_UPDATE_RES_S_TO_C = NetUtil.PACKET<BATTLE_ROOM_UPDATE_RES_S_TO_C>(ar);
			
			BattleRecord.RecvBRUserDataRes(ref _BATTLE_ROOM_UPDATE_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Returns without decoding the packet.
		/// </summary>
		public static bool Net_BRInfoHeaderRes(byte[] ar)
		{
			return true;
		}
		
		public static bool Net_BRInfoRes(byte[] ar)
		{
			BATTLE_ROOM_INFO_RES_S_TO_C _BATTLE_ROOM_INFO_RES_S_TO_C = NetUtil.PACKET<BATTLE_ROOM_INFO_RES_S_TO_C>(ar);
			
			BattleRecord.RecvBRInfoRes(ref _BATTLE_ROOM_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_BattleRecordRewardRes(byte[] ar)
		{
			BATTLE_RECORD_REWARD_RES_S_TO_C _BATTLE_RECORD_REWARD_RES_S_TO_C = NetUtil.PACKET<BATTLE_RECORD_REWARD_RES_S_TO_C>(ar);
			
			BattleRecord.RecvBattleRecordRewardRes(ref _BATTLE_RECORD_REWARD_RES_S_TO_C);
			
			return true;
		}
		
		public static bool Net_BattleRecordAllRewardRes(byte[] ar)
		{
			BATTLE_RECORD_ALL_REWARD_RES_S_TO_C _BATTLE_RECORD_ALL_REWARD_RES_S_TO_C = NetUtil.PACKET<BATTLE_RECORD_ALL_REWARD_RES_S_TO_C>(ar);
			
			BattleRecord.RecvBattleRecordAllRewardRes(ref _BATTLE_RECORD_ALL_REWARD_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_SummonHeroRes(byte[] ar)
		{
			SUMMON_HERO_RES_S_TO_C _SUMMON_HERO_RES_S_TO_C = NetUtil.PACKET<SUMMON_HERO_RES_S_TO_C>(ar);
			
			BattleRecord.RecvSummonHeroRes(ref _SUMMON_HERO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ResetSummonCountRes(byte[] ar)
		{
			RESET_SUMMON_COUNT_RES_S_TO_C _RESET_SUMMON_COUNT_RES_S_TO_C = NetUtil.PACKET<RESET_SUMMON_COUNT_RES_S_TO_C>(ar);
			
			BattleRecord.RecvResetSummonCountRes(ref _RESET_SUMMON_COUNT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ResetSummonCooldownRes(byte[] ar)
		{
			RESET_SUMMON_COOL_DOWN_RES_S_TO_C _RESET_SUMMON_COOL_DOWN_RES_S_TO_C = NetUtil.PACKET<RESET_SUMMON_COOL_DOWN_RES_S_TO_C>(ar);
			
			BattleRecord.RecvResetSummonCooldownRes(ref _RESET_SUMMON_COOL_DOWN_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ResetSummonLevelRes(byte[] ar)
		{
			RESET_SUMMON_LEVEL_RES_S_TO_C _RESET_SUMMON_LEVEL_RES_S_TO_C = NetUtil.PACKET<RESET_SUMMON_LEVEL_RES_S_TO_C>(ar);
			
			BattleRecord.RecvResetSummonLevelRes(ref _RESET_SUMMON_LEVEL_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ShowSummonRewardRes(byte[] ar)
		{
			SHOW_SUMMON_REWARD_RES_S_TO_C _SHOW_SUMMON_REWARD_RES_S_TO_C = NetUtil.PACKET<SHOW_SUMMON_REWARD_RES_S_TO_C>(ar);
			
			BattleRecord.RecvShowSummonRewardRes(ref _SHOW_SUMMON_REWARD_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ReceiveSummonRewardRes(byte[] ar)
		{
			RECEIVE_SUMMON_REWARD_RES_S_TO_C _RECEIVE_SUMMON_REWARD_RES_S_TO_C = NetUtil.PACKET<RECEIVE_SUMMON_REWARD_RES_S_TO_C>(ar);
			
			BattleRecord.RecvReceiveSummonRewardRes(ref _RECEIVE_SUMMON_REWARD_RES_S_TO_C);
			
			return true;
		}

		/// <summary>
		/// The reply is not decoded; any arrival opens the battle UI with argument 3.
		/// </summary>
		public static bool Net_EnterBattleArenaQueueRes(byte[] ar)
		{
			UIMgr.Show(eUI.Battle, 3, true);
			return true;
		}
		
		public static bool Net_QuestUpdateRes(byte[] ar)
		{
			QUEST_UPDATE_RES_S_TO_C _QUEST_UPDATE_RES_S_TO_C = NetUtil.PACKET<QUEST_UPDATE_RES_S_TO_C>(ar);
			
			Quest.RecvQuestUpdateRes(ref _QUEST_UPDATE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_QuestRewardRes(byte[] ar)
		{
			QUEST_REWARD_RES_S_TO_C _QUEST_REWARD_RES_S_TO_C = NetUtil.PACKET<QUEST_REWARD_RES_S_TO_C>(ar);
			
			Quest.RecvQuestRewardRes(ref _QUEST_REWARD_RES_S_TO_C);
			return true;
		}

		public static bool Net_QuestUpdateChapterRes(byte[] ar)
		{
			QUEST_UPDATE_CHAPTER_S_TO_C _QUEST_UPDATE_CHAPTER_S_TO_C = NetUtil.PACKET<QUEST_UPDATE_CHAPTER_S_TO_C>(ar);
			
			Quest.RecvQuestUpdateChapterRes(ref _QUEST_UPDATE_CHAPTER_S_TO_C);
			return true;
		}

		/// <summary>
		/// Friend replies log the handler name and then go to Friend. The lookup replies, find
		/// explorer and visit user, hide the connecting indicator first.
		/// </summary>
		public static bool Net_FindFriendRes(byte[] ar)
		{
			CpDebug.Log("Net_FindFriendRes");
			FIND_FRIEND_RES_S_TO_C _FIND_FRIEND_RES_S_TO_C = NetUtil.PACKET<FIND_FRIEND_RES_S_TO_C>(ar);
			
			Friend.RecvFindFriendRes(ref _FIND_FRIEND_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_FindExplorerRes(byte[] ar)
		{
			Connecting.Show(false, 10f, false);
			CpDebug.Log("Net_FindExplorerRes");
			FIND_EXPLORER_RES_S_TO_C _FIND_EXPLORER_RES_S_TO_C = NetUtil.PACKET<FIND_EXPLORER_RES_S_TO_C>(ar);
			
			Friend.RecvFindExplorerRes(ref _FIND_EXPLORER_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_InviteFriendRes(byte[] ar)
		{
			CpDebug.Log("Net_InviteFriendRes");
			INVITE_FRIEND_RES_S_TO_C _INVITE_FRIEND_RES_S_TO_C = NetUtil.PACKET<INVITE_FRIEND_RES_S_TO_C>(ar);
			
			Friend.RecvInviteFriendRes(ref _INVITE_FRIEND_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_AcceptFriendRes(byte[] ar)
		{
			CpDebug.Log("Net_AcceptFriendRes");
			ACCEPT_FRIEND_RES_S_TO_C _ACCEPT_FRIEND_RES_S_TO_C = NetUtil.PACKET<ACCEPT_FRIEND_RES_S_TO_C>(ar);
			
			Friend.RecvAcceptFriendRes(ref _ACCEPT_FRIEND_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_RejectFriendRes(byte[] ar)
		{
			CpDebug.Log("Net_RejectFriendRes");
			REJECT_FRIEND_RES_S_TO_C _REJECT_FRIEND_RES_S_TO_C = NetUtil.PACKET<REJECT_FRIEND_RES_S_TO_C>(ar);
			
			Friend.RecvRejectFriendRes(ref _REJECT_FRIEND_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_DeleteFriendRes(byte[] ar)
		{
			CpDebug.Log("Net_DeleteFriendRes");
			DELETE_FRIEND_RES_S_TO_C _DELETE_FRIEND_RES_S_TO_C = NetUtil.PACKET<DELETE_FRIEND_RES_S_TO_C>(ar);
			
			Friend.RecvDeleteFriendRes(ref _DELETE_FRIEND_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_HCoinToFriendRes(byte[] ar)
		{
			CpDebug.Log("Net_HCoinToFriendRes");
			HCOIN_TO_FRIEND_RES_S_TO_C _HCOIN_TO_FRIEND_RES_S_TO_C = NetUtil.PACKET<HCOIN_TO_FRIEND_RES_S_TO_C>(ar);
			
			Friend.RecvHCoinToFriendRes(ref _HCOIN_TO_FRIEND_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_VisitUserRes(byte[] ar)
		{
			Connecting.Show(false, 10f, false);
			CpDebug.Log("Net_VisitUserRes");
			VISIT_USER_RES_S_TO_C _VISIT_USER_RES_S_TO_C = NetUtil.PACKET<VISIT_USER_RES_S_TO_C>(ar);
		
			Friend.RecvVisitUserRes(ref _VISIT_USER_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_QuadRupleUpdate(byte[] ar)
		{
			CpDebug.Log("Net_QuadRupleUpdate");
			USER_QUADRUPLE_RES_S_TO_C _USER_QUADRUPLE_RES_S_TO_C = NetUtil.PACKET<USER_QUADRUPLE_RES_S_TO_C>(ar);
			
			User.RecvUpdateQuadRuple(ref _USER_QUADRUPLE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UserArenaClassUpdate(byte[] ar)
		{
			CpDebug.Log("Net_UserArenaClassUpdate");
			USER_UPDATE_CLASS_UP_S_TO_C _USER_UPDATE_CLASS_UP_S_TO_C = NetUtil.PACKET<USER_UPDATE_CLASS_UP_S_TO_C>(ar);
			
			User.RecvUpdateArenaClass(ref _USER_UPDATE_CLASS_UP_S_TO_C);
			return true;
		}
		
		public static bool Net_RegistrationIdRes(byte[] ar)
		{
			return true;
		}
		
		/// <summary>
		/// The packet is not decoded; any arrival shows the logout box, whose confirm command is
		/// Exp_AttrChange.
		/// </summary>
		public static bool Net_AccountChangeRes(byte[] ar)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("MSG_ACCOUNT_LOGOUT00"), "default", eCmd.Exp_AttrChange, eCmd.CloseMsgBox); 
			
			return true;
		}

		public static bool Net_OptionAlramUpdate(byte[] ar)
		{
			CpDebug.Log("Net_OptionAlram");
			USER_EVENTALRAM_RES_S_TO_C _USER_EVENTALRAM_RES_S_TO_C = NetUtil.PACKET<USER_EVENTALRAM_RES_S_TO_C>(ar);
			
			User.RecvUpdateAlram(ref _USER_EVENTALRAM_RES_S_TO_C);
			
			return true;
		}

		public static bool Net_ExploreWithFriendRes(byte[] ar)
		{
			CpDebug.Log("Net_ExploreWithFriendRes");
			EXPLORE_WITH_FRIEND_RES_S_TO_C _EXPLORE_WITH_FRIEND_RES_S_TO_C = NetUtil.PACKET<EXPLORE_WITH_FRIEND_RES_S_TO_C>(ar);
			
			Friend.RecvExploreWithFriendRes(ref _EXPLORE_WITH_FRIEND_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Explorer info goes to Party rather than Friend.
		/// </summary>
		public static bool Net_ExplorerInfoRes(byte[] ar)
		{
			CpDebug.Log("Net_ExploreWithFriendRes");
			EXPLORER_INFO_RES_S_TO_C _EXPLORER_INFO_RES_S_TO_C = NetUtil.PACKET<EXPLORER_INFO_RES_S_TO_C>(ar);
			
			Party.RecvExplorerInfoRes(ref _EXPLORER_INFO_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Store purchase and gacha replies are passed straight to Store.
		/// </summary>
		public static bool Net_UseStoreRes(byte[] ar)
		{
			USE_STORE_RES_S_TO_C _USE_STORE_RES_S_TO_C = NetUtil.PACKET<USE_STORE_RES_S_TO_C>(ar);
			
			Store.RecvUseStoreRes(ref _USE_STORE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UseStoreGachaRes(byte[] ar)
		{
			USE_STORE_GACHA_RES_S_TO_C _USE_STORE_GACHA_RES_S_TO_C = NetUtil.PACKET<USE_STORE_GACHA_RES_S_TO_C>(ar);
			
			Store.RecvUseStoreGachaRes(ref _USE_STORE_GACHA_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_UseStoreGacha11Res(byte[] ar)
		{
			USE_STORE_GACHA_11_RES_S_TO_C _USE_STORE_GACHA_11_RES_S_TO_C = NetUtil.PACKET<USE_STORE_GACHA_11_RES_S_TO_C>(ar);
			
			Store.RecvUseStoreGacha11Res(ref _USE_STORE_GACHA_11_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_GoldTreeTakeRes(byte[] ar)
		{
			GOLDTREE_TAKE_RES_S_TO_C _GOLDTREE_TAKE_RES_S_TO_C = NetUtil.PACKET<GOLDTREE_TAKE_RES_S_TO_C>(ar);
			
			GoldTree.RecvGoldTreeTakeRes(ref _GOLDTREE_TAKE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ServerTimeRes(byte[] ar)
		{
			SERVER_TIME_RES_S_TO_C _SERVER_TIME_RES_S_TO_C = NetUtil.PACKET<SERVER_TIME_RES_S_TO_C>(ar);
			
			User.ServerTimeRes(ref _SERVER_TIME_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Only nDungeonClearData is kept, copied as is into User.data.labyrinth_clear_data.
		/// </summary>
		public static bool Net_RabyrinthDungeonData(byte[] ar)
		{
			LABYRINTH_DUNGEON_DATA_S_TO_C _LABYRINTH_DUNGEON_DATA_S_TO_C = NetUtil.PACKET<LABYRINTH_DUNGEON_DATA_S_TO_C>(ar);
			
			User.data.labyrinth_clear_data = _LABYRINTH_DUNGEON_DATA_S_TO_C.nDungeonClearData;
			return true;
		}
		
		/// <summary>
		/// Applies a re-rolled item. The current state is first copied into Store.m_BaseItem. Both
		/// option arrays are then refilled with new CONT_EFFECT values, so every slot starts empty
		/// before UpdateItem applies the new item data. Money is replaced with the server value,
		/// and the item is kept as Store.m_ResetItem for the reward screen.
		/// </summary>
		public static bool Net_ItemResetOption(byte[] ar)
		{
			ITEM_RESET_OPTION_RES_S_TO_C _ITEM_RESET_OPTION_RES_S_TO_C = NetUtil.PACKET<ITEM_RESET_OPTION_RES_S_TO_C>(ar);
			
			CItem item = User.GetItem(_ITEM_RESET_OPTION_RES_S_TO_C.ItemData.Serial);
			Store.m_BaseItem.Copy(item);
			
			
			for (int i = 0; i < item.m_aOption.Length; ++i)
			{
				item.m_aOption[i] = new CONT_EFFECT();
			}

			for (int i = 0; i < item.m_aUpExOption.Length; ++i)
			{
				item.m_aUpExOption[i] = new CONT_EFFECT();
			}
			
			item.UpdateItem(new ITEM_DATA(_ITEM_RESET_OPTION_RES_S_TO_C.ItemData), item.m_Tbl);
			
			User.data.nMoney = _ITEM_RESET_OPTION_RES_S_TO_C.nMoney;

			Store.m_ResetItem = item;

			// A ticket cost takes one from the stack at CpResetItemOption.m_nTicketIndex and
			// resets that slot when the count reaches 0. Other cost kinds rely only on the nMoney
			// update above.
			if (CpResetItemOption.m_eResetCostkind == eResetCostKind.Ticket)
			{
				User.Item[CpResetItemOption.m_nTicketIndex].m_Data.nCount--;
				if (User.Item[CpResetItemOption.m_nTicketIndex].m_Data.nCount == 0)
				{
					User.Item[CpResetItemOption.m_nTicketIndex].Init();
				}
			}

			CpUI_Store_Reward.Show(true, eRewardType.ItemReOption);
			
			CpUI_TrayUserInfo.UpdateUI_UserInfo();

			// The item reopens in the right tooltip only if that tooltip is already showing an
			// item with the same serial; otherwise it opens on the left.
			if (TooltipItem.IsShow(eTTSide.Right) && TooltipItem.aTTType[1] == eTTType.Item && TooltipItem.aItem[1].m_Data.Serial == item.m_Data.Serial)
			{
				TooltipItem.Show(item, TooltipItem.eUIState.Default, eTTSide.Right);
			}
			else
			{
				TooltipItem.Show(item, TooltipItem.eUIState.Default, eTTSide.Left);
			}
			return true;
		}
		
		public static bool Net_CanBuyUnit(byte[] ar)
		{
			BUY_UNIT_CAN_RES_S_TO_C _BUY_UNIT_CAN_RES_S_TO_C = NetUtil.PACKET<BUY_UNIT_CAN_RES_S_TO_C>(ar);
			
			Book.RecvCanBuyUnit(ref _BUY_UNIT_CAN_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_BuyUnit(byte[] ar)
		{
			BUY_UNIT_RES_S_TO_C _BUY_UNIT_RES_S_TO_C = NetUtil.PACKET<BUY_UNIT_RES_S_TO_C>(ar);
			
			Book.RecvBuyUnit(ref _BUY_UNIT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_GooglePlayDataRes(byte[] ar)
		{
			GOOGLEPLAY_DATA_RES_S_TO_C _GOOGLEPLAY_DATA_RES_S_TO_C = NetUtil.PACKET<GOOGLEPLAY_DATA_RES_S_TO_C>(ar);
			
			return true;
		}
		
		public static bool Net_GooglePlayQuestDataRes(byte[] ar)
		{
			GOOGLEPLAY_QUEST_DATA_RES_S_TO_C _GOOGLEPLAY_QUEST_DATA_RES_S_TO_C = NetUtil.PACKET<GOOGLEPLAY_QUEST_DATA_RES_S_TO_C>(ar);
			
			return true;
		}
		
		/// <summary>
		/// Leader, connect reward, piece making, medal upgrade and VIP replies each go to one
		/// system by ref.
		/// </summary>
		public static bool Net_LeaderUnitUpdateRes(byte[] ar)
		{
			LEADER_UNIT_UPDATE_RES_S_TO_C _LEADER_UNIT_UPDATE_RES_S_TO_C = NetUtil.PACKET<LEADER_UNIT_UPDATE_RES_S_TO_C>(ar);
			
			UserProfile.RecvUpdateLeaderUnitRes(ref _LEADER_UNIT_UPDATE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ConnectRewardTakeRes(byte[] ar)
		{
			CONNECTREWARD_TAKE_RES_S_TO_C _CONNECTREWARD_TAKE_RES_S_TO_C = NetUtil.PACKET<CONNECTREWARD_TAKE_RES_S_TO_C>(ar);
			
			ConnectReward.RecvConnectRewardTakeRes(ref _CONNECTREWARD_TAKE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_MakePieceRes(byte[] ar)
		{
			MAKE_PIECE_RES_S_TO_C _MAKE_PIECE_RES_S_TO_C = NetUtil.PACKET<MAKE_PIECE_RES_S_TO_C>(ar);
			
			TooltipItem.RecvMakePiece(ref _MAKE_PIECE_RES_S_TO_C);		
			return true;
		}
		
		public static bool Net_MedalUpgradeRes(byte[] ar)
		{
			MEDAL_UPGRADE_RES_S_TO_C _MEDAL_UPGRADE_RES_S_TO_C = NetUtil.PACKET<MEDAL_UPGRADE_RES_S_TO_C>(ar);
			
			MedalUpgrade.RecvItemUpgrade(ref _MEDAL_UPGRADE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_VipUpdateRes(byte[] ar)
		{
			VIP_UPDATE_RES_S_TO_C _VIP_UPDATE_RES_S_TO_C = NetUtil.PACKET<VIP_UPDATE_RES_S_TO_C>(ar);
			
			User.RecvVipUpdateRes(ref _VIP_UPDATE_RES_S_TO_C);

			return true;
		}
		
		public static bool Net_VipRewardRes(byte[] ar)
		{
			VIP_REWARD_RES_S_TO_C _VIP_REWARD_RES_S_TO_C = NetUtil.PACKET<VIP_REWARD_RES_S_TO_C>(ar);
			
			User.RecvVipRewardRes(ref _VIP_REWARD_RES_S_TO_C);
			return true;
		}

		public static bool Net_InsertNoteRes(byte[] ar)
		{
			INSERT_NOTE_RES_S_TO_C _INSERT_NOTE_RES_S_TO_C = NetUtil.PACKET<INSERT_NOTE_RES_S_TO_C>(ar);
			
			Note.RecvInsertNoteRes(ref _INSERT_NOTE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_DeleteNoteRes(byte[] ar)
		{
			DELETE_NOTE_RES_S_TO_C _DELETE_NOTE_RES_S_TO_C = NetUtil.PACKET<DELETE_NOTE_RES_S_TO_C>(ar);
			
			Note.RecvDeleteNoteRes(ref _DELETE_NOTE_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Gift replies go to Gift. Only the receive-all reply hides the connecting indicator
		/// first.
		/// </summary>
		public static bool Net_SendGiftRes(byte[] ar)
		{
			SEND_GIFT_RES_S_TO_C _SEND_GIFT_RES_S_TO_C = NetUtil.PACKET<SEND_GIFT_RES_S_TO_C>(ar);
			
			Gift.RecvSendGiftRes(ref _SEND_GIFT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ReceiveGiftRes(byte[] ar)
		{
			RECEIVE_GIFT_RES_S_TO_C _RECEIVE_GIFT_RES_S_TO_C = NetUtil.PACKET<RECEIVE_GIFT_RES_S_TO_C>(ar);
			
			Gift.RecvReceiveGiftRes(ref _RECEIVE_GIFT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ReceiveAllGiftsRes(byte[] ar)
		{
			Connecting.Show(false, 10f, false);
			RECEIVE_ALL_GIFTS_RES_S_TO_C _RECEIVE_ALL_GIFTS_RES_S_TO_C = NetUtil.PACKET<RECEIVE_ALL_GIFTS_RES_S_TO_C>(ar);
			
			Gift.RecvReceiveAllGiftsRes(ref _RECEIVE_ALL_GIFTS_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_AddGiftRes(byte[] ar)
		{
			ADD_GIFT_RES_S_TO_C _ADD_GIFT_RES_S_TO_C = NetUtil.PACKET<ADD_GIFT_RES_S_TO_C>(ar);
			
			Gift.AddGiftRes(ref _ADD_GIFT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_WantedInfoRes(byte[] ar)
		{
			WANTEDINFO_RES_S_TO_C _WANTEDINFO_RES_S_TO_C = NetUtil.PACKET<WANTEDINFO_RES_S_TO_C>(ar);
			
			WantedSys.RecvWantedInfoRes(ref _WANTEDINFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_WantedCntResetRes(byte[] ar)
		{
			WANTED_COUNT_RESET_RES_S_TO_C _WANTED_COUNT_RESET_RES_S_TO_C = NetUtil.PACKET<WANTED_COUNT_RESET_RES_S_TO_C>(ar);
			
			WantedSys.RecvWantedCntResetRes(ref _WANTED_COUNT_RESET_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_WanteArrestedRes(byte[] ar)
		{
			WANTED_ARRESTED_RES_S_TO_C _WANTED_ARRESTED_RES_S_TO_C = NetUtil.PACKET<WANTED_ARRESTED_RES_S_TO_C>(ar);
			
			WantedSys.RecvWantedArrestedRes(ref _WANTED_ARRESTED_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Arena info is stored on User; the other arena replies go to BattleArena.
		/// </summary>
		public static bool Net_BattleArenaInfoRes(byte[] ar)
		{
			BATTLE_ARENA_INFO_RES_S_TO_C _BATTLE_ARENA_INFO_RES_S_TO_C = NetUtil.PACKET<BATTLE_ARENA_INFO_RES_S_TO_C>(ar);
			
			User.RecvBattleArenaData(ref _BATTLE_ARENA_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaRankInfoRes(byte[] ar)
		{
			ARENA_RANK_INFO_RES_S_TO_C _ARENA_RANK_INFO_RES_S_TO_C = NetUtil.PACKET<ARENA_RANK_INFO_RES_S_TO_C>(ar);
			
			BattleArena.RecvArenaRankInfoRes(ref _ARENA_RANK_INFO_RES_S_TO_C);
			return true;
		}

		public static bool Net_ArenaUpdateCountRes(byte[] ar)
		{
			ARENA_UPDATE_COUNT_RES_S_TO_C _ARENA_UPDATE_COUNT_RES_S_TO_C = NetUtil.PACKET<ARENA_UPDATE_COUNT_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaCountUpdateRes(ref _ARENA_UPDATE_COUNT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaRankListRes(byte[] ar)
		{
			ARENA_RANK_LIST_RES_S_TO_C _ARENA_RANK_LIST_RES_S_TO_C = NetUtil.PACKET<ARENA_RANK_LIST_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaRankListRes(ref _ARENA_RANK_LIST_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaRecordRes(byte[] ar)
		{
			ARENA_BATTLE_RECORD_RES_S_TO_C _ARENA_BATTLE_RECORD_RES_S_TO_C = NetUtil.PACKET<ARENA_BATTLE_RECORD_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaRecordListRes(ref _ARENA_BATTLE_RECORD_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaRecordAlramRes(byte[] ar)
		{
			ARENA_BATTLE_RECORD_ALRAM_RES_S_TO_C _ARENA_BATTLE_RECORD_ALRAM_RES_S_TO_C = NetUtil.PACKET<ARENA_BATTLE_RECORD_ALRAM_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaAlramRes(ref _ARENA_BATTLE_RECORD_ALRAM_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaUserInfoRes(byte[] ar)
		{
			ARENA_USER_INFO_RES_S_TO_C _ARENA_USER_INFO_RES_S_TO_C = NetUtil.PACKET<ARENA_USER_INFO_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaUserInfoRes(ref _ARENA_USER_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaUserItemInfoRes(byte[] ar)
		{
			ARENA_USER_ITEM_INFO_RES_S_TO_C _ARENA_USER_ITEM_INFO_RES_S_TO_C = NetUtil.PACKET<ARENA_USER_ITEM_INFO_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaUserItemInfoRes(ref _ARENA_USER_ITEM_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_IncreaseBattleArenaScoreRes(byte[] ar)
		{
			INCREASE_BATTLE_ARENA_SCORE_RES_S_TO_C _INCREASE_BATTLE_ARENA_SCORE_RES_S_TO_C = NetUtil.PACKET<INCREASE_BATTLE_ARENA_SCORE_RES_S_TO_C>(ar);
			
			BattleArena.RecvIncreaseArenaScoreRes(ref _INCREASE_BATTLE_ARENA_SCORE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ReceiveBattleArenaRewardRes(byte[] ar)
		{
			RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C _RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C = NetUtil.PACKET<RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C>(ar);
			
			BattleArena.RecvReceiveBattleArenaRewardRes(ref _RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_BattleArenaClassUpRes(byte[] ar)
		{
			ARENA_CLASS_UP_RES_S_TO_C _ARENA_CLASS_UP_RES_S_TO_C = NetUtil.PACKET<ARENA_CLASS_UP_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaClassUpRes(ref _ARENA_CLASS_UP_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaUserRankRes(byte[] ar)
		{
			ARENA_USER_RANK_RES_S_TO_C _ARENA_USER_RANK_RES_S_TO_C = NetUtil.PACKET<ARENA_USER_RANK_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaUserRankRes(ref _ARENA_USER_RANK_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaFindMatchUnitRes(byte[] ar)
		{
			ARENA_FIND_MATCH_UNIT_RES_S_TO_C _ARENA_FIND_MATCH_UNIT_RES_S_TO_C = NetUtil.PACKET<ARENA_FIND_MATCH_UNIT_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaFindMatchUnitRes(ref _ARENA_FIND_MATCH_UNIT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ArenaFindMatchItemRes(byte[] ar)
		{
			ARENA_FIND_MATCH_ITEM_RES_S_TO_C _ARENA_FIND_MATCH_ITEM_RES_S_TO_C = NetUtil.PACKET<ARENA_FIND_MATCH_ITEM_RES_S_TO_C>(ar);
			
			BattleArena.RecvBattleArenaFindMatchItemRes(ref _ARENA_FIND_MATCH_ITEM_RES_S_TO_C);
			return true;
		}
						
		/// <summary>
		/// The same packet feeds two consumers: User keeps the raid data, and Raid reads the
		/// schedule from it.
		/// </summary>
		public static bool Net_RaidInfoRes(byte[] ar)
		{
			RAID_INFO_RES_S_TO_C _RAID_INFO_RES_S_TO_C = NetUtil.PACKET<RAID_INFO_RES_S_TO_C>(ar);
			
			User.RecvRaidData(ref _RAID_INFO_RES_S_TO_C);
			Raid.RecvRaidSchedule(ref _RAID_INFO_RES_S_TO_C);

			return true;
		}
		
		public static bool Net_TotalRaidRankInfoRes(byte[] ar)
		{
			TOTAL_RAID_RANK_INFO_RES_S_TO_C _TOTAL_RAID_RANK_INFO_RES_S_TO_C = NetUtil.PACKET<TOTAL_RAID_RANK_INFO_RES_S_TO_C>(ar);
			
			BattleInfo.RecvTotalRaidRankInfoRes(ref _TOTAL_RAID_RANK_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_FriendRaidRankInfoRes(byte[] ar)
		{
			FRIEND_RAID_RANK_INFO_RES_S_TO_C _FRIEND_RAID_RANK_INFO_RES_S_TO_C = NetUtil.PACKET<FRIEND_RAID_RANK_INFO_RES_S_TO_C>(ar);
			
			BattleInfo.RecvFriendRaidRankInfoRes(ref _FRIEND_RAID_RANK_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ReceiveRaidRewardRes(byte[] ar)
		{
			RECEIVE_RAID_REWARD_RES_S_TO_C _RECEIVE_RAID_REWARD_RES_S_TO_C = NetUtil.PACKET<RECEIVE_RAID_REWARD_RES_S_TO_C>(ar);
			
			AreaMap.RecvReceiveRaidRewardRes(ref _RECEIVE_RAID_REWARD_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// The battle-line dungeon replies go to RealTimeRaid; the enter-wait reply answers the
		/// request sent from ConnectCallback.
		/// </summary>
		public static bool Net_InDunEnterWaitRes(byte[] ar)
		{
			INDUN_ENTER_WAIT_RES_S_TO_C _INDUN_ENTER_WAIT_RES_S_TO_C = NetUtil.PACKET<INDUN_ENTER_WAIT_RES_S_TO_C>(ar);
			
			RealTimeRaid.RecvEnterWait(ref _INDUN_ENTER_WAIT_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_InDunLeaveDungeonRes(byte[] ar)
		{
			INDUN_LEAVE_DUNGEON_RES_S_TO_C _INDUN_LEAVE_DUNGEON_RES_S_TO_C = NetUtil.PACKET<INDUN_LEAVE_DUNGEON_RES_S_TO_C>(ar);
			
			RealTimeRaid.LeaveDungeonRes(ref _INDUN_LEAVE_DUNGEON_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_InDunMasterInfoRes(byte[] ar)
		{
			INDUN_MASTER_INFO_RES_S_TO_C _INDUN_MASTER_INFO_RES_S_TO_C = NetUtil.PACKET<INDUN_MASTER_INFO_RES_S_TO_C>(ar);
			
			RealTimeRaid.RecvMasterInfo(ref _INDUN_MASTER_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_InDunEnterRes(byte[] ar)
		{
			INDUN_ENTER_RES_S_TO_C _INDUN_ENTER_RES_S_TO_C = NetUtil.PACKET<INDUN_ENTER_RES_S_TO_C>(ar);
			
			RealTimeRaid.EnterRealTimeRaid(ref _INDUN_ENTER_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_InDunReadyCompleteRes(byte[] ar)
		{
			INDUN_READY_COMPLETE_RES_S_TO_C _INDUN_READY_COMPLETE_RES_S_TO_C = NetUtil.PACKET<INDUN_READY_COMPLETE_RES_S_TO_C>(ar);
			
			return true;
		}
		
		public static bool Net_InDunStartBattleRes(byte[] ar)
		{
			INDUN_START_BATTLE_RES_S_TO_C _INDUN_START_BATTLE_RES_S_TO_C = NetUtil.PACKET<INDUN_START_BATTLE_RES_S_TO_C>(ar);
			
			RealTimeRaid.StartBattle(ref _INDUN_START_BATTLE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_InDunEndRes(byte[] ar)
		{
			return true;
		}

		/// <summary>
		/// Only an nResult of 0 is applied. The real-time raid count and gems are replaced, any
		/// open box closes, the real-time raid UI opens and the tray is redrawn.
		/// </summary>
		public static bool Net_InDunUpdateCountRes(byte[] ar)
		{
			INDUN_UPDATE_COUNT_RES_S_TO_C _INDUN_UPDATE_COUNT_RES_S_TO_C = NetUtil.PACKET<INDUN_UPDATE_COUNT_RES_S_TO_C>(ar);
			
			if (_INDUN_UPDATE_COUNT_RES_S_TO_C.nResult == 0)
			{
				User.data.byRealRaidCnt = _INDUN_UPDATE_COUNT_RES_S_TO_C.byRealRaidCnt;
				User.data.nGem = _INDUN_UPDATE_COUNT_RES_S_TO_C.nGem;
				
				MsgBox.Close(false); 
				CpUI_RealTimeRaid.Show(true, false);
				
				CpUI_TrayUserInfo.UpdateUI_UserInfo();
			}
			return true;
		}

		public static bool Net_KingdomWarInfoRes(byte[] ar)
		{
			KINGDOM_WAR_INFO_RES_S_TO_C _KINGDOM_WAR_INFO_RES_S_TO_C = NetUtil.PACKET<KINGDOM_WAR_INFO_RES_S_TO_C>(ar);
			
			User.RecvKingdomWarData(ref _KINGDOM_WAR_INFO_RES_S_TO_C);

			return true;
		}
		
		public static bool Net_KingdomWarRankInfoRes(byte[] ar)
		{
			KINGDOM_WAR_RANK_INFO_RES_S_TO_C _KINGDOM_WAR_RANK_INFO_RES_S_TO_C = NetUtil.PACKET<KINGDOM_WAR_RANK_INFO_RES_S_TO_C>(ar);
			
			BattleInfo.RecvKingdomWarRankInfoRes(ref _KINGDOM_WAR_RANK_INFO_RES_S_TO_C);
			return true;
		}

		public static bool Net_KingdomWarAreaInfoRes(byte[] ar)
		{
			KINGDOM_WAR_AREA_INFO_RES_S_TO_C _KINGDOM_WAR_AREA_INFO_RES_S_TO_C = NetUtil.PACKET<KINGDOM_WAR_AREA_INFO_RES_S_TO_C>(ar);
			
			AreaMap.RecvKingdomWarAreaInfoRes(ref _KINGDOM_WAR_AREA_INFO_RES_S_TO_C);
			return true;
		}

		public static bool Net_ReceiveKingdomWarRewardRes(byte[] ar)
		{
			RECEIVE_KINGDOM_WAR_REWARD_RES_S_TO_C _RECEIVE_KINGDOM_WAR_REWARD_RES_S_TO_C = NetUtil.PACKET<RECEIVE_KINGDOM_WAR_REWARD_RES_S_TO_C>(ar);
			
			AreaMap.RecvReceiveKingdomWarRewardRes(ref _RECEIVE_KINGDOM_WAR_REWARD_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// After storing the data it redraws the endless dungeon area UI unconditionally.
		/// </summary>
		public static bool Net_EndlessDungeonInfoRes(byte[] ar)
		{
			ENDLESS_DUNGEON_INFO_RES_S_TO_C _ENDLESS_DUNGEON_INFO_RES_S_TO_C = NetUtil.PACKET<ENDLESS_DUNGEON_INFO_RES_S_TO_C>(ar);
			
			User.RecvEndlessDungeonData(ref _ENDLESS_DUNGEON_INFO_RES_S_TO_C);
			
			CpUI_Area_EndlessDungeon.UpdateUI();
			return true;
		}
		
		public static bool Net_TotalEndlessDungeonRankInfoRes(byte[] ar)
		{
			TOTAL_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C _TOTAL_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C =
					NetUtil.PACKET<TOTAL_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C>(ar);
			
			EndlessDungeon.RecvTotalEndlessDungeonRankInfoRes(ref _TOTAL_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_FriendEndlessDungeonRankInfoRes(byte[] ar)
		{
			FRIEND_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C _FRIEND_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C =
					NetUtil.PACKET<FRIEND_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C>(ar);
			
			EndlessDungeon.RecvFriendEndlessDungeonRankInfoRes(ref _FRIEND_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_ReceiveEndlessDungeonRewardRes(byte[] ar)
		{
			RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C _RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C =
					NetUtil.PACKET<RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C>(ar);
			
			EndlessDungeon.RecvReceiveEndlessDungeonRewardRes(ref _RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C);
			return true;
		}

		public static bool Net_ReceiveDefeatGuideRes(byte[] ar)
		{
			DEFEATGUIDE_RES_S_TO_C _DEFEATGUIDE_RES_S_TO_C = NetUtil.PACKET<DEFEATGUIDE_RES_S_TO_C>(ar);
			Stage.RecvDefeatGuideRewardRes(ref _DEFEATGUIDE_RES_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// A byResult of 1 sets Chatting.m_nGuildChannel to 0. Any other value copies the user's
		/// guild channel into it and refreshes the guild button if the chat window is shown.
		/// Net_UserInfo reads this field to decide whether to connect.
		/// </summary>
		public static bool Net_Guild_Chat_ConnetRes(byte[] ar)
		{
			CHAT_GUILD_CONNECT_RES_S_TO_C _CHAT_GUILD_CONNECT_RES_S_TO_C = NetUtil.PACKET<CHAT_GUILD_CONNECT_RES_S_TO_C>(ar);

			if (_CHAT_GUILD_CONNECT_RES_S_TO_C.byResult == 1)
			{
				Chatting.m_nGuildChannel = 0;
			}
			else
			{
				Chatting.m_nGuildChannel = User.data.m_nGuildChannel;

				if (CpUI_Chatting.IsShow())
				{
					CpUI_Chatting.m_This.SetAutoGuildBtn();
				}
			}
			
			return true;
		}

		/// <summary>
		/// byResult is compared as a NET_RESULT. Success hands the channel info to Chatting; any
		/// other value logs and returns false.
		/// </summary>
		public static bool Net_Chat_ConnectRes(byte[] ar)
		{
			CONNECT_RES_S_TO_C _CONNECT_RES_S_TO_C = NetUtil.PACKET<CONNECT_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_CONNECT_RES_S_TO_C.byResult;
			switch (eRES)
			{
			case NET_RESULT.RES_SUCCESS:
				Chatting.RecvChatInfo(ref _CONNECT_RES_S_TO_C);
				
				break;
			default:
				CpDebug.Log("Can't Connect Chatting Server");
				return false;
			}
			
			return true;
		}
		
		public static bool Net_Chat_NoticeRes(byte[] ar)
		{
			CpDebug.Log("Net_Chat_NoticeRes");
			NOTICE_MSG_S_TO_C _NOTICE_MSG_S_TO_C = NetUtil.PACKET<NOTICE_MSG_S_TO_C>(ar);
			
			Chatting.RecvNoticeMsg(ref _NOTICE_MSG_S_TO_C);
			return true;
		}
		
		public static bool Net_Chat_BroadCastingRes(byte[] ar)
		{
			BROADCASTING_MSG_S_TO_C _BROADCASTING_MSG_S_TO_C = NetUtil.PACKET<BROADCASTING_MSG_S_TO_C>(ar);
			
			Chatting.RecvBroadCastingMsg(ref _BROADCASTING_MSG_S_TO_C);
			return true;
		}
		
		/// <summary>
		/// Same result handling as the chat connect reply, applied to a channel change.
		/// </summary>
		public static bool Net_Chat_ChangeChanel(byte[] ar)
		{
			CHANGE_CHANNEL_RES_S_TO_C _CHANGE_CHANNEL_RES_S_TO_C = NetUtil.PACKET<CHANGE_CHANNEL_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_CHANGE_CHANNEL_RES_S_TO_C.byResult;
			switch (eRES)
			{
			case NET_RESULT.RES_SUCCESS:
				Chatting.Recv_ChatChanel_Change(ref _CHANGE_CHANNEL_RES_S_TO_C);
				
				break;
			default:
				CpDebug.Log("Can't Change Chat Chanel");
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Maintenance notice, shown in Auto mode with nMin and no message text.
		/// </summary>
		public static bool Net_Notice(byte[] ar)
		{
			MAINTENANCE_NOTICE_S_TO_C _MAINTENANCE_NOTICE_S_TO_C = NetUtil.PACKET<MAINTENANCE_NOTICE_S_TO_C>(ar);
			
			NoticeMgr.Show(true, string.Empty, _MAINTENANCE_NOTICE_S_TO_C.nMin, CpUI_Notice.eNoticeType.Auto);
			return true;
		}

		/// <summary>
		/// Free-text notice, shown in Manual mode with the server message and 0 minutes.
		/// </summary>
		public static bool Net_NoticeMessage(byte[] ar)
		{
			MESSAGE_NOTICE_S_TO_C _MESSAGE_NOTICE_S_TO_C = NetUtil.PACKET<MESSAGE_NOTICE_S_TO_C>(ar);
			
			NoticeMgr.Show(true, _MESSAGE_NOTICE_S_TO_C.szMessage, 0, CpUI_Notice.eNoticeType.Manual);
			return true;
		}
		/// <summary>
		/// The raw result goes to sdAndroidStoreManager before any check, so the store manager sees
		/// failures too. The handler then returns false for anything but success.
		/// </summary>
		public static bool Net_PayRes(byte[] ar)
		{
			PAY_RES_S_TO_C _PAY_RES_S_TO_C = NetUtil.PACKET<PAY_RES_S_TO_C>(ar);
			
			Debug.Log("Recv _PAY_RES_S_TO_C : " + _PAY_RES_S_TO_C.nResult);
			sdAndroidStoreManager.Recv_PAY_RES_S_TO_C(_PAY_RES_S_TO_C.nResult);
			
			NET_RESULT eRES = (NET_RESULT)_PAY_RES_S_TO_C.nResult;
			switch (eRES)
			{
			case NET_RESULT.RES_SUCCESS:
			
				break;
			default:
				return false;
			}
		
			return true;
		}
		
		/// <summary>
		/// Sends the purchase receipt in pieces of 1000 characters, one per reply. A reply with
		/// nResult 0 and byRecvIdx below 20 triggers the piece at byRecvIdx plus one. byEndIdx is
		/// the receipt length divided by 1000, plus one, truncated to a byte. The piece at index
		/// byEndIdx carries sdAndroidStoreManager.m_signature in place of receipt text.
		/// </summary>
		public static bool Net_ReceiptRes(byte[] ar)
		{
			RECEIPT_RES_S_TO_C _RECEIPT_RES_S_TO_C = NetUtil.PACKET<RECEIPT_RES_S_TO_C>(ar);
			Debug.Log("Recv _RECEIPT_RES_S_TO_C : " + _RECEIPT_RES_S_TO_C.nResult);
			if (_RECEIPT_RES_S_TO_C.nResult != 0)
			{
				return false;
			}

			// The cap of 20 ends the exchange no matter what byEndIdx is.
			if (_RECEIPT_RES_S_TO_C.byRecvIdx >= 20)
			{
				return true;
			}
			RECEIPT_REQ_C_TO_S _RECEIPT_REQ_C_TO_S = new RECEIPT_REQ_C_TO_S(true);
			_RECEIPT_REQ_C_TO_S.bySendIdx = (byte)(_RECEIPT_RES_S_TO_C.byRecvIdx + 1);
			// Example: a 2500-character receipt gives 2500/1000 + 1 = 3.5, stored as 3. Reply 0
			// leads to piece 1, characters 1000 to 1999. Reply 1 leads to piece 2, the last text
			// piece, so copyLength becomes 2500 - 2*1000 = 500. Reply 2 leads to piece 3, the
			// signature.
			_RECEIPT_REQ_C_TO_S.byEndIdx = (byte)(User.PayData.strReceipt.Length / 1000f + 1);
			
			int copyLength = 1000;
			// Only the last text piece, one index below the signature, is cut short; every earlier
			// piece copies exactly 1000 characters.
			if (_RECEIPT_REQ_C_TO_S.bySendIdx == _RECEIPT_REQ_C_TO_S.byEndIdx - 1)
			{
				copyLength = User.PayData.strReceipt.Length - (_RECEIPT_REQ_C_TO_S.byEndIdx - 1) * 1000;
			}

			if (_RECEIPT_REQ_C_TO_S.bySendIdx == _RECEIPT_REQ_C_TO_S.byEndIdx)
			{
				_RECEIPT_REQ_C_TO_S.szReceipt = sdAndroidStoreManager.m_signature;
			}
			else
			{
				_RECEIPT_REQ_C_TO_S.szReceipt = User.PayData.strReceipt.Substring(_RECEIPT_REQ_C_TO_S.bySendIdx * 1000, copyLength);
			}

			Net.Send(LINE.GAME, MSGT.STORE, 7, _RECEIPT_REQ_C_TO_S);
			return true;
		}
		
		/// <summary>
		/// Returns true only on success, after Store takes the data. The three refresh-store
		/// handlers below share this failure log text.
		/// </summary>
		public static bool Net_CheckSubscribeRes(byte[] ar)
		{
			CHECK_SUBSCRIBE_RES_S_TO_C _CHECK_SUBSCRIBE_RES_S_TO_C = NetUtil.PACKET<CHECK_SUBSCRIBE_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_CHECK_SUBSCRIBE_RES_S_TO_C.nResult;
			switch (eRES)
			{
			case NET_RESULT.RES_SUCCESS:
				Store.RecvCheckSubscribeRes(ref _CHECK_SUBSCRIBE_RES_S_TO_C);
				return true;
			default:
				CpDebug.Log("Can't Recive Subscribe Data");
				return false;
			}
		}
		
		public static bool Net_RefreshStoreGachaRes(byte[] ar)
		{
			REFRESH_STORE_GACHA_RES_S_TO_C _REFRESH_STORE_GACHA_RES_S_TO_C = NetUtil.PACKET<REFRESH_STORE_GACHA_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_REFRESH_STORE_GACHA_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					RefreshStore.RecvStoreGacha(ref _REFRESH_STORE_GACHA_RES_S_TO_C);
					return true;
				default:
					CpDebug.Log("Can't Recive Subscribe Data");
					return false;
			}
		}
		
		public static bool Net_RefreshStoreBuyRes(byte[] ar)
		{
			REFRESH_STORE_BUY_RES_S_TO_C _REFRESH_STORE_BUY_RES_S_TO_C = NetUtil.PACKET<REFRESH_STORE_BUY_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_REFRESH_STORE_BUY_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					RefreshStore.RecvBuyItem(ref _REFRESH_STORE_BUY_RES_S_TO_C);
					return true;
				default:
					CpDebug.Log("Can't Recive Subscribe Data");
					return false;
			}
		}
		
		public static bool Net_RefreshStoreRenewalRes(byte[] ar)
		{
			REFRESH_STORE_RENEWAL_RES_S_TO_C _REFRESH_STORE_RENEWAL_RES_S_TO_C = NetUtil.PACKET<REFRESH_STORE_RENEWAL_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_REFRESH_STORE_RENEWAL_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					RefreshStore.RecvRenewalItem(ref _REFRESH_STORE_RENEWAL_RES_S_TO_C);
					return true;
				default:
					CpDebug.Log("Can't Recive Subscribe Data");
					return false;
			}
		}

		/// <summary>
		/// Notifies sdAndroidStoreManager that the pay release arrived.
		/// </summary>
		public static bool Net_StorePayRelease(byte[] ar)
		{
			Debug.Log("Recv STORE_PAY_RELEASE_RES_S_TO_C");
			STORE_PAY_RELEASE_RES_S_TO_C _STORE_PAY_RELEASE_RES_S_TO_C = NetUtil.PACKET<STORE_PAY_RELEASE_RES_S_TO_C>(ar);
			
			sdAndroidStoreManager.Recv_STORE_PAY_RELEASE_RES_S_TO_C();
			return true;
		}
		
		/// <summary>
		/// One reply type serves many guild requests, and nResult says which request it answers.
		/// Info, create and join-info successes load the guild. Find, find-info, ask-list, war and
		/// first-connect successes each go to their own Guild method. Create failure, name overlap,
		/// low funds and unusable name show messages. RES_GUILD_WAR_DATA_FAILED and unlisted codes
		/// change nothing.
		/// </summary>
		public static bool Net_GuildInfo(byte[] ar)
		{
			Connecting.Show(false, 10f, false);
			GUILD_INFO_RES_S_TO_C _GUILD_INFO_RES_S_TO_C = NetUtil.PACKET<GUILD_INFO_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_INFO_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_INFO_SUCCESS:
				case NET_RESULT.RES_GUILD_CREATE_SUCCESS:
				case NET_RESULT.RES_GUILD_JOIN_INFO_SUCESS:
					Guild.RecvGuildInfo(ref _GUILD_INFO_RES_S_TO_C);
				break;

				case NET_RESULT.RES_GUILD_CREATE_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD29"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;

				case NET_RESULT.RES_GUILD_NAME_ORVERLAP:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD27"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;

				case NET_RESULT.RES_NEED_MORE_FOUND:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD05"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;

				case NET_RESULT.RES_GUILD_FIND_SUCCESS:
					Guild.RecvFindGuild(ref _GUILD_INFO_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_FIND_INFO_SUCESS:
					Guild.RecvFindGuildInfo(ref _GUILD_INFO_RES_S_TO_C);
					break;

				case NET_RESULT.RES_GUILD_ASK_LIST_SUCCESS:
					Guild.RecvGuildAskList(ref _GUILD_INFO_RES_S_TO_C);
					break;

				case NET_RESULT.RES_GUILD_NAME_UNSERVICEABILITY:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD38"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
					
				case NET_RESULT.RES_GUILD_WAR_DATA_FAILED:
					break;
					
				case NET_RESULT.RES_GUILD_WAR_MYGUILD_SUCCESS:
					Guild.RecvGuildWarMyGuild(ref _GUILD_INFO_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_WAR_WARGUILD_SUCCESS:
					Guild.RecvGuildWarGuild(ref _GUILD_INFO_RES_S_TO_C);
					break;

				case NET_RESULT.RES_GUILD_FRIST_CONNECT_SUCCESS:
					Guild.RecvGuildFristConnectInfo(ref _GUILD_INFO_RES_S_TO_C);
					break;
			}
			return true;
		}

		/// <summary>
		/// A non-zero nResult returns false before Guild sees the data.
		/// </summary>
		public static bool Net_GuildRecommend(byte[] ar)
		{
			GUILD_RECOMMEND_RES_S_TO_C _GUILD_RECOMMEND_RES_S_TO_C = NetUtil.PACKET<GUILD_RECOMMEND_RES_S_TO_C>(ar);
			
			if (_GUILD_RECOMMEND_RES_S_TO_C.nResult != 0)
			{
				return false;
			}

			Guild.RecvGuildRecommend(ref _GUILD_RECOMMEND_RES_S_TO_C);
			
			return true;
		}
		
		/// <summary>
		/// Passes the reply to Guild.RecvGuildJoin whatever its nResult is.
		/// </summary>
		public static bool Net_GuildJoin(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_JOIN_RES_S_TO_C _GUILD_JOIN_RES_S_TO_C = NetUtil.PACKET<GUILD_JOIN_RES_S_TO_C>(ar);
			
			Guild.RecvGuildJoin(ref _GUILD_JOIN_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// Only the matching success code reaches Guild. Other codes just hide the connecting
		/// indicator; the state, refusal, introduce, notice, kick and grade handlers below follow
		/// the same pattern.
		/// </summary>
		public static bool Net_GuildJoinCancle(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_JOIN_CANCLE_RES_S_TO_C _GUILD_JOIN_CANCLE_RES_S_TO_C = NetUtil.PACKET<GUILD_JOIN_CANCLE_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_JOIN_CANCLE_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_JOIN_CANCLE_SUCCESS:
					Guild.RecvGuildJoinCancle();
					break;
			}

			return true;
		}

		public static bool Net_GuildStateChange(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_STATE_CHANGE_RES_S_TO_C _GUILD_STATE_CHANGE_RES_S_TO_C = NetUtil.PACKET<GUILD_STATE_CHANGE_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_STATE_CHANGE_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_STATE_CHANGE_SUCCESS:
					Guild.RecvGuildStateChange(ref _GUILD_STATE_CHANGE_RES_S_TO_C);
					break;
			}

			return true;
		}

		public static bool Net_GuildAccept(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_ACCEPT_RES_S_TO_C _GUILD_ACCEPT_RES_S_TO_C = NetUtil.PACKET<GUILD_ACCEPT_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_ACCEPT_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_ACCEPT_SUCCESS:
					Guild.RecvGuildAccept(ref _GUILD_ACCEPT_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_ACCEPT_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD39"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}
			
			return true;
		}

		public static bool Net_GuildRefusal(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_REFUSAL_RES_S_TO_C _GUILD_REFUSAL_RES_S_TO_C = NetUtil.PACKET<GUILD_REFUSAL_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_REFUSAL_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_REFUSAL_SUCCESS:
					Guild.RecvGuildRefusal(ref _GUILD_REFUSAL_RES_S_TO_C);
					break;
			}
			
			return true;
		}

		public static bool Net_GuildSecede(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_SECEDE_RES_S_TO_C _GUILD_SECEDE_RES_S_TO_C = NetUtil.PACKET<GUILD_SECEDE_RES_S_TO_C>(ar);
			
			Guild.RecvGuildSecede(ref _GUILD_SECEDE_RES_S_TO_C);
			return true;
		}

		public static bool Net_GuildIntroduceChange(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_INTRODUCE_CHANGE_RES_S_TO_C _GUILD_INTRODUCE_CHANGE_RES_S_TO_C = NetUtil.PACKET<GUILD_INTRODUCE_CHANGE_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_INTRODUCE_CHANGE_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_INTRODUCE_CHANGE_SUCCESS:
					Guild.RecvGuildIntroduce(ref _GUILD_INTRODUCE_CHANGE_RES_S_TO_C);
					break;
			}

			return true;
		}

		public static bool Net_GuildNoticeChange(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_NOTICE_CHANGE_RES_S_TO_C _GUILD_NOTICE_CHANGE_RES_S_TO_C = NetUtil.PACKET<GUILD_NOTICE_CHANGE_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_NOTICE_CHANGE_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_NOTICE_CHANGE_SUCCESS:
					Guild.RecvGuildNotice(ref _GUILD_NOTICE_CHANGE_RES_S_TO_C);
					break;
			}

			return true;
		}

		public static bool Net_GuildMemberKick(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_MEMBER_KICK_RES_S_TO_C _GUILD_MEMBER_KICK_RES_S_TO_C = NetUtil.PACKET<GUILD_MEMBER_KICK_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_MEMBER_KICK_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_MEMBER_KICK_SUCCESS:
					Guild.RecvGuildMemberKick(ref _GUILD_MEMBER_KICK_RES_S_TO_C);
					break;
			}

			return true;
		}

		public static bool Net_GuildGradeChange(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_GRADE_CHANGE_RES_S_TO_C _GUILD_GRADE_CHANGE_RES_S_TO_C = NetUtil.PACKET<GUILD_GRADE_CHANGE_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_GRADE_CHANGE_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_GRADE_CHANGE_SUCCESS:
					Guild.RecvGuildGradeChange(ref _GUILD_GRADE_CHANGE_RES_S_TO_C);
					break;
			}
		
			return true;
		}
		
		public static bool Net_GuildServerNotice(byte[] ar)
		{
			GUILD_SERVER_NOTICE_RES_S_TO_C _GUILD_SERVER_NOTICE_RES_S_TO_C = NetUtil.PACKET<GUILD_SERVER_NOTICE_RES_S_TO_C>(ar);
			
			Guild.RecvGuildServerNotice(ref _GUILD_SERVER_NOTICE_RES_S_TO_C);
			return true;
		}
	
		/// <summary>
		/// A byResult of 1 returns false and leaves the channel as it is. Any other value clears
		/// Chatting.m_nGuildChannel and, if the chat window is shown, refreshes its guild button
		/// and calls PressNormal.
		/// </summary>
		public static bool Net_Chat_DisconnectGuildChannel(byte[] ar)
		{
			CHAT_GUILD_DISCONNECT_RES_S_TO_C _CHAT_GUILD_DISCONNECT_RES_S_TO_C = NetUtil.PACKET<CHAT_GUILD_DISCONNECT_RES_S_TO_C>(ar);
			
			if (_CHAT_GUILD_DISCONNECT_RES_S_TO_C.byResult == 1)
			{
				// 실패.
				return false;
			}
			
			Chatting.m_nGuildChannel = 0;

			if (CpUI_Chatting.IsShow())
			{
				CpUI_Chatting.m_This.SetAutoGuildBtn();
				CpUI_Chatting.m_This.PressNormal();
			}
			
			return true;
		}
		
		/// <summary>
		/// Attendance, attendance reward and contribution each forward their success code and show
		/// a message box for their failure codes.
		/// </summary>
		public static bool Net_GuildAttend(byte[] ar)
		{
			Connecting.Show(false, 10f);

			GUILD_ATTEND_RES_S_TO_C _GUILD_ATTEND_RES_S_TO_C = NetUtil.PACKET<GUILD_ATTEND_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_ATTEND_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_ATTEND_SUCCESS:
					Guild.RecvGuildAttend();
					break;
					
				case NET_RESULT.RES_GUILD_ATTEND_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD48"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}

		public static bool Net_GuildAttendReward(byte[] ar)
		{
			Connecting.Show(false, 10f);

			GUILD_ATTEND_REWARD_RES_S_TO_C _GUILD_ATTEND_REWARD_RES_S_TO_C = NetUtil.PACKET<GUILD_ATTEND_REWARD_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_ATTEND_REWARD_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_ATTEND_REWARD_SUCCESS:
					Guild.RecvGuildAttendReward(ref _GUILD_ATTEND_REWARD_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_ATTEND_REWARD_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD49"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}

		public static bool Net_GuildContribute(byte[] ar)
		{
			Connecting.Show(false, 10f);

			GUILD_CONTRIBUTE_RES_S_TO_C _GUILD_CONTRIBUTE_RES_S_TO_C = NetUtil.PACKET<GUILD_CONTRIBUTE_RES_S_TO_C>(ar);

			switch ((NET_RESULT)_GUILD_CONTRIBUTE_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_CONTRIBUTE_SUCCESS:
					Guild.RecvGuildContribute(ref _GUILD_CONTRIBUTE_RES_S_TO_C);
					break;

				case NET_RESULT.RES_GUILD_CONTRIBUTE_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD50"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
					
				case NET_RESULT.RES_GUILD_CONTRIBUTE_MORE_COST:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD56"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}

		public static bool Net_GuildUpdateExpPoint(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_UPDATE_EXP_POINT_RES_S_TO_C _GUILD_UPDATE_EXP_POINT_RES_S_TO_C = NetUtil.PACKET<GUILD_UPDATE_EXP_POINT_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_UPDATE_EXP_POINT_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_UPDATE_EXP_POINT_SUCCESS:
					Guild.RecvGuildUpdateExpPoint(ref _GUILD_UPDATE_EXP_POINT_RES_S_TO_C);
					break;
			}

			return true;
		}

		public static bool Net_GuildUpdateRepute(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_UPDATE_REPUTE_RES_S_TO_C _GUILD_UPDATE_REPUTE_RES_S_TO_C = NetUtil.PACKET<GUILD_UPDATE_REPUTE_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_UPDATE_REPUTE_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_UPDATE_REPUTE_SUCCESS:
					Guild.RecvGuildUpdateRepute(ref _GUILD_UPDATE_REPUTE_RES_S_TO_C);
					break;
			}

			return true;
		}

		public static bool Net_GuildSkillReset(byte[] ar)
		{
			Connecting.Show(false, 10f);

			GUILD_SKILL_RESET_RES_S_TO_C _GUILD_SKILL_RESET_RES_S_TO_C = NetUtil.PACKET<GUILD_SKILL_RESET_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_SKILL_RESET_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_SKILL_RESET_SUCCESS:
					Guild.RecvGuildSkillReset(ref _GUILD_SKILL_RESET_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_SKILL_RESET_MORE_COST:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD59"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}

		/// <summary>
		/// Both the SP and the GP shortfall codes are handled. The GP case shows STR_MSG_GUILD59,
		/// the same text as the skill reset cost failure.
		/// </summary>
		public static bool Net_GuildSkillUp(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_SKILL_UP_RES_S_TO_C _GUILD_SKILL_UP_RES_S_TO_C = NetUtil.PACKET<GUILD_SKILL_UP_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_SKILL_UP_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_SKILL_UP_SUCCESS:
					Guild.RecvGuildSkillUp(ref _GUILD_SKILL_UP_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_SKILL_UP_MORE_SP:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD58"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
					
				case NET_RESULT.RES_GUILD_SKILL_UP_MORE_GP:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD59"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}
		
		public static bool Net_GuildLvUp(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_LV_UP_RES_S_TO_C _GUILD_LV_UP_RES_S_TO_C = NetUtil.PACKET<GUILD_LV_UP_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_LV_UP_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_LV_UP_SUCCESS:
					Guild.RecvGuildLvUp(ref _GUILD_LV_UP_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_LV_UP_MORE_EXP:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD60"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}

		public static bool Net_GuildRaidEnterRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_RAID_ENTER_RES_S_TO_C _GUILD_RAID_ENTER_RES_S_TO_C = NetUtil.PACKET<GUILD_RAID_ENTER_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_RAID_ENTER_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					Guild.RecvGuild_RaidEnterRes(ref _GUILD_RAID_ENTER_RES_S_TO_C);
					break;
			}

			return true;
		}

		public static bool Net_GuildInitRemainRaidCntRes(byte[] ar)
		{
			Connecting.Show(false, 10f);

			GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C _GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C = NetUtil.PACKET<GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_SUCCESS:
					Guild.RecvGuild_InitRemainRaidCntRes(ref _GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C);
					break;
			}

			return true;
		}

		/// <summary>
		/// Does not hide the connecting indicator. The matching-failed box opens with string.Empty
		/// as its text argument.
		/// </summary>
		public static bool Net_GuildMatching(byte[] ar)
		{
			GUILD_WAR_MATCHING_RES_S_TO_C _GUILD_WAR_MATCHING_RES_S_TO_C = NetUtil.PACKET<GUILD_WAR_MATCHING_RES_S_TO_C>(ar);

			switch ((NET_RESULT)_GUILD_WAR_MATCHING_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_WAR_MATCHING_SUCCESS:
					Guild.RecvGuildWarMatching(ref _GUILD_WAR_MATCHING_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_WAR_MATCHING_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, string.Empty, "fail", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
					
				case NET_RESULT.RES_GUILD_MATCHING_SUNDAY:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG14"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
					
				case NET_RESULT.RES_GUILD_WAR_MATCHING_MORE_NUM:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD79"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}
			
			return true;
		}

		public static bool Net_GuildRankDataRes(byte[] ar)
		{
			Connecting.Show(false, 10f);

			GUILD_RANK_RES_S_TO_C _GUILD_RANK_RES_S_TO_C = NetUtil.PACKET<GUILD_RANK_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_RANK_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_RANK_DATA_SUCCESS:
					Guild.RecvGuildRankData(ref _GUILD_RANK_RES_S_TO_C);
				break;
				
				case NET_RESULT.RES_GUILD_RANK_DATA_FAILED:
				break;
			}

			return true;
		}

		public static bool Net_GuildRaidPointUpdate(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_RAID_POINT_UPDATE_RES_S_TO_C _GUILD_RAID_POINT_UPDATE_RES_S_TO_C = NetUtil.PACKET<GUILD_RAID_POINT_UPDATE_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_RAID_POINT_UPDATE_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_RAID_POINT_UPDATE_SUCCESS:
					Guild.RecvGuildRaidPointUpdate(ref _GUILD_RAID_POINT_UPDATE_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_RAID_POINT_UPDATE_FAILED:
					break;
			}

			return true;
		}

		public static bool Net_GuildBattleRoom(byte[] ar)
		{
			Connecting.Show(false, 10f);
			
			GUILD_WAR_BATTLEROOM_RES_S_TO_C _GUILD_WAR_BATTLEROOM_RES_S_TO_C = NetUtil.PACKET<GUILD_WAR_BATTLEROOM_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_WAR_BATTLEROOM_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_BATTLE_ROOM_DATA_SUCCESS:
					Guild.RecvGuildWarBattleRoom(ref _GUILD_WAR_BATTLEROOM_RES_S_TO_C);
					break;
			}			
			return true;
		}
		
		/// <summary>
		/// Whole-guild and per-member war logs share this reply type; nResult picks RecvGuildWarLog
		/// or RecvGuildWarMemberLog.
		/// </summary>
		public static bool Net_GuildWarLog(byte[] ar)
		{
			Connecting.Show(false, 10f);
			
			GUILD_LOG_WAR_RESULT_RES_S_TO_C _GUILD_LOG_WAR_RESULT_RES_S_TO_C = NetUtil.PACKET<GUILD_LOG_WAR_RESULT_RES_S_TO_C>(ar);
			
			NET_RESULT eRES = (NET_RESULT)_GUILD_LOG_WAR_RESULT_RES_S_TO_C.nResult;
			switch (eRES)
			{
				case NET_RESULT.RES_GUILD_LOG_WAR_RESULT_SUCCESS:
					Guild.RecvGuildWarLog(ref _GUILD_LOG_WAR_RESULT_RES_S_TO_C);
				break;
				
				case NET_RESULT.RES_GUILD_LOG_WAR_MEMBER_RESULT_SUCCESS:
					Guild.RecvGuildWarMemberLog(ref _GUILD_LOG_WAR_RESULT_RES_S_TO_C);
				break;
			}
			return true;
		}
		
		/// <summary>
		/// Enemy party and item replies use plain RES_SUCCESS rather than guild-specific codes, and
		/// other codes are ignored.
		/// </summary>
		public static bool Net_GuildWarEnemyPartyRes(byte[] ar)
		{
			GUILD_WAR_MATCH_PARTY_RES_S_TO_C _GUILD_WAR_MATCH_PARTY_RES_S_TO_C = NetUtil.PACKET<GUILD_WAR_MATCH_PARTY_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_WAR_MATCH_PARTY_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					Guild.RecvGuildWarMatchParty(ref _GUILD_WAR_MATCH_PARTY_RES_S_TO_C);
					break;
				case NET_RESULT.RES_FAILED:
					break;
			}
			
			return true;
		}
		
		public static bool Net_GuildWarEnemyPartyItemRes(byte[] ar)
		{
			GUILD_WAR_MATCH_ITEM_RES_S_TO_C _GUILD_WAR_MATCH_ITEM_RES_S_TO_C = NetUtil.PACKET<GUILD_WAR_MATCH_ITEM_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_WAR_MATCH_ITEM_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_SUCCESS:
					Guild.RecvGuildWarMatchPartyItem(ref _GUILD_WAR_MATCH_ITEM_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_FAILED:
					break;
			}
			
			return true;
		}

		public static bool Net_GuildRaidRankDataRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_RAID_RANK_RES_S_TO_C _GUILD_RAID_RANK_RES_S_TO_C = NetUtil.PACKET<GUILD_RAID_RANK_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_RAID_RANK_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_RAID_RANK_DATA_SUCCESS:
					Guild.RecvGuildRaidRankData(ref _GUILD_RAID_RANK_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_RAID_RANK_DATA_FAILED:
					break;
			}

			return true;
		}
		
		public static bool Net_GuildWarEnemyCheckRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_WAR_ENEMY_CHECK_RES_S_TO_C _GUILD_WAR_ENEMY_CHECK_RES_S_TO_C = NetUtil.PACKET<GUILD_WAR_ENEMY_CHECK_RES_S_TO_C>(ar);
			
			Guild.RecvGuildWarEnemyCheckData(ref _GUILD_WAR_ENEMY_CHECK_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// Guild war and guild raid reward failures both show STR_GUILDWAR_MSG016.
		/// </summary>
		public static bool Net_GuildWarRewardRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_WAR_REWARD_RES_S_TO_C _GUILD_WAR_REWARD_RES_S_TO_C = NetUtil.PACKET<GUILD_WAR_REWARD_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_WAR_REWARD_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_WAR_REWARD_SUCCESS:
					Guild.RecvGuildWarReward(ref _GUILD_WAR_REWARD_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_WAR_REWARD_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG016"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}

		public static bool Net_GuildRaidRewardRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			GUILD_RAID_REWARD_RES_S_TO_C _GUILD_RAID_REWARD_RES_S_TO_C = NetUtil.PACKET<GUILD_RAID_REWARD_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_GUILD_RAID_REWARD_RES_S_TO_C.nResult)
			{
				case NET_RESULT.RES_GUILD_RAID_REWARD_SUCCESS:
					Guild.RecvGuildRaidReward(ref _GUILD_RAID_REWARD_RES_S_TO_C);
					break;
					
				case NET_RESULT.RES_GUILD_RAID_REWARD_FAILED:
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG016"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					break;
			}

			return true;
		}

		/// <summary>
		/// Board info, write and recommend replies go to CharBoard whatever their result; only the
		/// delete reply checks for RES_SUCCESS first.
		/// </summary>
		public static bool Net_CharBoardInfoRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			CHARBOARD_INFO_RES_S_TO_C _CHARBOARD_INFO_RES_S_TO_C = NetUtil.PACKET<CHARBOARD_INFO_RES_S_TO_C>(ar);
			
			CharBoard.RecvCharBoardInfoRes(ref _CHARBOARD_INFO_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_CharBoardWriteRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			CHARBOARD_WRITE_RES_S_TO_C _CHARBOARD_WRITE_RES_S_TO_C = NetUtil.PACKET<CHARBOARD_WRITE_RES_S_TO_C>(ar);
			
			CharBoard.RecvCharBoardWriteRes(ref _CHARBOARD_WRITE_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_CharBoardRecommendRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			CHARBOARD_RECOMMEND_RES_S_TO_C _CHARBOARD_RECOMMEND_RES_S_TO_C = NetUtil.PACKET<CHARBOARD_RECOMMEND_RES_S_TO_C>(ar);
			
			CharBoard.RecvCharBoardRecommendRes(ref _CHARBOARD_RECOMMEND_RES_S_TO_C);
			return true;
		}
		
		public static bool Net_CharBoardDeleteRes(byte[] ar)
		{
			Connecting.Show(false, 10f);
			CHARBOARD_DELETE_RES_S_TO_C _CHARBOARD_DELETE_RES_S_TO_C = NetUtil.PACKET<CHARBOARD_DELETE_RES_S_TO_C>(ar);
			
			switch ((NET_RESULT)_CHARBOARD_DELETE_RES_S_TO_C.nResult)
			{
			case NET_RESULT.RES_SUCCESS:
				CharBoard.RecvCharBoardDeleteRes(ref _CHARBOARD_DELETE_RES_S_TO_C);
				break;
				
			case NET_RESULT.RES_FAILED:
				break;
			}
			
			return true;
		}

		/// <summary>
		/// Area gift replies go straight to WorldMap.RecvAreaGift.
		/// </summary>
		public static bool Net_AreaGift(byte[] ar)
		{
			AREA_GIFT_RES_S_TO_C _AREA_GIFT_RES_S_TO_C = NetUtil.PACKET<AREA_GIFT_RES_S_TO_C>(ar);
			
			WorldMap.RecvAreaGift(ref _AREA_GIFT_RES_S_TO_C);
			return true;
		}

		/// <summary>
		/// On success the password dialog closes and the new password is saved with DB.Save_PW. On
		/// any other result, DB.Load_PW reloads the stored one, so a failed change goes back to the
		/// previously saved password.
		/// </summary>
		public static bool Net_ChangePWRes(byte[] ar)
		{
			CHANGEPW_RES_S_TO_C _CHANGEPW_RES_S_TO_C = NetUtil.PACKET<CHANGEPW_RES_S_TO_C>(ar);
			NET_RESULT eRES = (NET_RESULT)_CHANGEPW_RES_S_TO_C.nResult;
			switch (eRES)
			{
			case NET_RESULT.RES_SUCCESS:
				ChangePW.Show(false);
				DB.Save_PW();
				MsgBox.Open(eMsgBoxType.OneButton, "修改密碼完成", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
			default:
				DB.Load_PW();
				MsgBox.Open(eMsgBoxType.OneButton, "修改密碼失敗", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
			}

			return true;
		}
	}
}
