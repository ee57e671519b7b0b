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
