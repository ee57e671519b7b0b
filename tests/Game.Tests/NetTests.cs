using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NETWORK;
using NETWORK.Protocol;
using NETWORK.Util;
using Xunit;

// The network line: NETWORK.Net / Network against a listener on 127.0.0.1 that plays the server.
// Net keeps its lines in statics, shared with the game, so the tests use the battle line, which the
// start path leaves idle, and give it back closed.
[Collection("Game")]
public class NetTests
{
	const int TIMEOUT_MS = 10000;

	// One connected line: the listener's side of it and the test's connect result.
	sealed class Line : IDisposable
	{
		public TcpListener Listener;
		public TcpClient Server;
		public NetworkStream Stream;
		public Network Net;

		public Line(PACKET_VERSION ePacketVer, uint dwSessionKey)
		{
			if (NETWORK.Net.m_Net == null)
				NETWORK.Net.Init();
			Net = NETWORK.Net.m_Net[(int)LINE.BATTLE];
			Net.m_ePacketVersion = ePacketVer;
			Net.m_dwSessionKey = dwSessionKey;

			Listener = new TcpListener(IPAddress.Loopback, 0);
			Listener.Start();
			int nPort = ((IPEndPoint)Listener.LocalEndpoint).Port;

			bool? bConnect = null;
			int nLineSeen = -1;
			Assert.True(NETWORK.Net.Connect(LINE.BATTLE, "", "127.0.0.1", nPort, (b, nLine, bAuto) => { bConnect = b; nLineSeen = nLine; }));
			var accept = Listener.AcceptTcpClientAsync();
			Assert.True(accept.Wait(TIMEOUT_MS));
			Server = accept.Result;
			Stream = Server.GetStream();
			Stream.ReadTimeout = TIMEOUT_MS;

			UpdateUntil(() => bConnect != null);
			Assert.True(bConnect);
			Assert.Equal((int)LINE.BATTLE, nLineSeen);
			Assert.Equal(CONNECT_STATE.CONNECT, Net.m_eConnectState);
		}

		public void Dispose()
		{
			NETWORK.Net.Disconnect(LINE.BATTLE);
			Net.m_ePacketVersion = PACKET_VERSION.PV_LOCAL_KEY;
			Net.m_dwSessionKey = 0;
			Server.Close();
			Listener.Stop();
		}
	}

	static void UpdateUntil(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddMilliseconds(TIMEOUT_MS);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out");
			NETWORK.Net.Update();
			Thread.Sleep(5);
		}
	}

	static byte[] ReadExactly(Stream stream, int nSize)
	{
		byte[] arr = new byte[nSize];
		int nRead = 0;
		while (nRead < nSize)
		{
			int n = stream.Read(arr, nRead, nSize - nRead);
			Assert.True(n > 0, "closed");
			nRead += n;
		}
		return arr;
	}

	static int HeadSize()
	{
		return new _MSG_HEADER_EX().GetSize();
	}

	// The request as the listener reads it: header fields from the raw bytes, the body decoded with NetSecurity.
	static byte[] ReadRequest(Line line, PACKET_VERSION ePacketVer, uint dwSessionKey, out int nType, out int nMsg, out byte[] coded)
	{
		byte[] head = ReadExactly(line.Stream, HeadSize());
		int nSize = head[0] | (head[1] << 8);
		nType = head[2];
		nMsg = head[3];
		coded = ReadExactly(line.Stream, nSize - head.Length);
		byte[] body = new byte[coded.Length];
		NetSecurity.Decrypt(ePacketVer, dwSessionKey, body, coded, coded.Length);
		return body;
	}

	[Fact]
	public void Request_arrives_framed_and_reply_is_dispatched_on_Update()
	{
		using (Line line = new Line(PACKET_VERSION.PV_LOCAL_KEY, 0))
		{
			GAME_VERSION_CHECK_REQ_C_TO_S req = new GAME_VERSION_CHECK_REQ_C_TO_S(true);
			req.nVersionCode = 1234;
			Assert.True(NETWORK.Net.Send(LINE.BATTLE, MSGT.LOGIN, (int)MSGT_LOGIN.GAME_VERSION_CHECK_REQ, req));

			int nType, nMsg;
			byte[] coded;
			byte[] body = ReadRequest(line, PACKET_VERSION.PV_LOCAL_KEY, 0, out nType, out nMsg, out coded);
			Assert.Equal((int)MSGT.LOGIN, nType);
			Assert.Equal((int)MSGT_LOGIN.GAME_VERSION_CHECK_REQ, nMsg);
			byte[] plain = null;
			NetUtil.ObjectToByte(ref plain, req);
			Assert.Equal(plain, body);
			Assert.Equal(1234, NetUtil.PACKET<GAME_VERSION_CHECK_REQ_C_TO_S>(body).nVersionCode);

			// the reply goes to the handler registered for its type and id, on the thread that runs Update
			List<LOGIN_RES_S_TO_C> got = new List<LOGIN_RES_S_TO_C>();
			int nThread = -1;
			NETWORK.Net.AddHandler(LINE.BATTLE, MSGT.LOGIN, 2, ar => { got.Add(NetUtil.PACKET<LOGIN_RES_S_TO_C>(ar)); nThread = Thread.CurrentThread.ManagedThreadId; return true; });
			try
			{
				LOGIN_RES_S_TO_C res = new LOGIN_RES_S_TO_C(true);
				res.nResult = 0;
				res.szName = "alice";
				res.nSessionkey = 0x1122334455667788;
				byte[] arr = Network.MakePacket(MSGT.LOGIN, 2, res, PACKET_VERSION.PV_LOCAL_KEY, 0, 1);
				line.Stream.Write(arr, 0, arr.Length);

				Thread.Sleep(100);
				Assert.Empty(got);		// nothing runs on the socket's thread
				UpdateUntil(() => got.Count > 0);
				Assert.Single(got);
				Assert.Equal(Thread.CurrentThread.ManagedThreadId, nThread);
				Assert.Equal("alice", got[0].szName);
				Assert.Equal(0x1122334455667788UL, got[0].nSessionkey);
			}
			finally
			{
				NETWORK.Net.AddHandler(LINE.BATTLE, MSGT.LOGIN, 2, null);
			}
		}
	}

	// Each packet version codes the body both ways: the request is not sent plain and decodes with the
	// same version; a reply written a few bytes at a time still reaches its handler whole, once.
	[Fact]
	public void Each_packet_version_round_trips_and_a_reply_split_across_reads_arrives_whole()
	{
		foreach (PACKET_VERSION ePacketVer in new[] { PACKET_VERSION.PV_XOR, PACKET_VERSION.PV_LOCAL_KEY, PACKET_VERSION.PV_SESSION_KEY })
		{
			uint dwSessionKey = 0xA5A5_1234;
			using (Line line = new Line(ePacketVer, dwSessionKey))
			{
				CHANGE_CHANNEL_REQ_C_TO_S req = new CHANGE_CHANNEL_REQ_C_TO_S(true);
				req.wNewChannel = 401;
				Assert.True(NETWORK.Net.Send(LINE.BATTLE, MSGT.CHATTING, (int)MSGT_CHATTING._CHANGE_CHANNEL_REQ_C_TO_S, req));

				int nType, nMsg;
				byte[] coded;
				byte[] body = ReadRequest(line, ePacketVer, dwSessionKey, out nType, out nMsg, out coded);
				byte[] plain = null;
				NetUtil.ObjectToByte(ref plain, req);
				Assert.NotEqual(plain, coded);
				Assert.Equal(plain, body);

				List<CHANGE_CHANNEL_RES_S_TO_C> got = new List<CHANGE_CHANNEL_RES_S_TO_C>();
				NETWORK.Net.AddHandler(LINE.BATTLE, MSGT.CHATTING, 4, ar => { got.Add(NetUtil.PACKET<CHANGE_CHANNEL_RES_S_TO_C>(ar)); return true; });
				try
				{
					CHANGE_CHANNEL_RES_S_TO_C res = new CHANGE_CHANNEL_RES_S_TO_C();
					res.byResult = 1;
					res.wNewChannel = 402;
					byte[] arr = Network.MakePacket(MSGT.CHATTING, 4, res, ePacketVer, dwSessionKey, 1);
					for (int i = 0; i < arr.Length; i += 3)
					{
						line.Stream.Write(arr, i, Math.Min(3, arr.Length - i));
						line.Stream.Flush();
						Thread.Sleep(2);
						NETWORK.Net.Update();
						if (i + 3 < arr.Length)
							Assert.Empty(got);
					}
					UpdateUntil(() => got.Count > 0);
					Assert.Single(got);
					Assert.Equal(1, got[0].byResult);
					Assert.Equal(402, got[0].wNewChannel);
				}
				finally
				{
					NETWORK.Net.AddHandler(LINE.BATTLE, MSGT.CHATTING, 4, null);
				}
			}
		}
	}
}

// The server stand-in (stubs/Server) runs for the whole "Game" collection, as the start command runs it beside the
// Player, so the game's own login connect at its start finds it.
public sealed class ServerFixture : IDisposable
{
	public static StandInServer Server;

	public ServerFixture()
	{
		if (Server == null)
		{
			// another run on this machine may hold the login port; then only the login tests fail
			StandInServer server = new StandInServer();
			server.Log = s => { };
			try
			{
				server.Start();
				Server = server;
			}
			catch (SocketException)
			{
				server.Dispose();
			}
		}
	}

	public void Dispose()
	{
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<ServerFixture>
{
}

// Logging in to the lobby, as the Player does it: inputs typed, buttons pressed as CpCmd commands, frames run.
[Collection("Game")]
public class LoginTests
{
	static StandInServer Server
	{
		get
		{
			Assert.True(ServerFixture.Server != null, "the server stand-in could not listen on 127.0.0.1:" + StandInServer.LOGIN_PORT);
			return ServerFixture.Server;
		}
	}

	// as the Player's "CMD v0 [@Component]"
	static void Press(eCmd cmd, int nValue, UnityEngine.MonoBehaviour component)
	{
		CpCmd.ProcessCmd(cmd, new int[] { nValue, 0, 0, 0, 0 }, "Default", component);
	}

	internal static string MsgBoxText()
	{
		if (!MsgBox.bShow)
			return null;
		// the box open now is the newest; one being closed may still fade out
		MsgBox[] a = UnityEngine.Object.FindObjectsOfType<MsgBox>();
		return a[a.Length - 1].m_Msg.text;
	}

	[Fact]
	public void Login_with_typed_id_and_password_reaches_the_lobby_with_the_servers_user()
	{
		Assert.NotNull(Server);
		GameStart.ToLobby();
		try
		{
			Assert.Equal("alice", User.data.chName);
			Assert.Equal(Server.User.nMoney, User.data.nMoney);
			Assert.Equal(Server.User.byLevel, User.data.byLevel);
			CUnitInfo unit = User.GetUnit(StandInServer.UnitSerial(0));
			Assert.NotNull(unit);
			Assert.Equal(Server.User.aUnit[0].wIdx, unit.data.wIdx);
			// what the lobby's user tray shows of them
			Assert.EndsWith("alice", CpUI_TrayUserInfo.m_This.m_ulName.text);
			Assert.Equal(Server.User.nMoney.ToString("n0"), CpUI_TrayUserInfo.m_This.m_ulMoney.text);
		}
		finally
		{
			// back to the login screen, as the game's log-out does, for the tests after this one
			LogIn.ProcLogOut();
			GameStart.RunUntil(() => LogIn.m_This != null);
		}
	}

	// Registration stops at the client with no request for an empty ID or a confirmation that differs; a login the
	// server answers with a blocked-user result shows its message and stays off the lobby.
	[Fact]
	public void Register_checks_stay_on_the_client_and_a_blocked_user_stays_out()
	{
		GameStart.ToLoginLine();
		int nRegist = Server.Received(MSGT.LOGIN, (int)MSGT_LOGIN.REGIST_REQ);

		GameStart.Type("m_AccountID", "");
		GameStart.Type("m_AccountPW", "secret1");
		GameStart.Type("m_AccountPW_DoubleCheck", "secret1");
		Press(eCmd.LI_RegistAccount, 0, null);
		Assert.Equal(KW.Get("STR_MSG_NICKNAME_04"), MsgBoxText());
		Press(eCmd.CloseMsgBox, 0, null);
		GameStart.Frames(30);

		GameStart.Type("m_AccountID", "bobby");
		GameStart.Type("m_AccountPW", "secret1");
		GameStart.Type("m_AccountPW_DoubleCheck", "secret2");
		Press(eCmd.LI_RegistAccount, 0, null);
		Assert.Equal(KW.Get("HT_LOGIN_0_3"), MsgBoxText());
		Press(eCmd.CloseMsgBox, 0, null);
		GameStart.Frames(30);
		Assert.Equal(nRegist, Server.Received(MSGT.LOGIN, (int)MSGT_LOGIN.REGIST_REQ));

		int nLogin = Server.Received(MSGT.LOGIN, (int)MSGT_LOGIN.ME_REQ_OLD);
		Server.nLoginResult = (int)NET_RESULT.RES_BLOCK_USER;
		try
		{
			GameStart.Type("m_LogInID", "mallory");
			GameStart.Type("m_LogInPW", "secret");
			Press(eCmd.LI_LogIn, 0, null);
			GameStart.RunUntil(() => MsgBoxText() == KW.Get("STR_MSG_LOGIN00"));
			Assert.Equal(nLogin + 1, Server.Received(MSGT.LOGIN, (int)MSGT_LOGIN.ME_REQ_OLD));
			GameStart.Frames(30);
			Assert.NotEqual("mallory", User.data.chName);
			Assert.Equal(eUI.LogIn, UIMgr.CurUIState);
			Press(eCmd.CloseMsgBox, 0, null);
		GameStart.Frames(30);
		}
		finally
		{
			Server.nLoginResult = (int)NET_RESULT.RES_SUCCESS;
		}
	}
}
