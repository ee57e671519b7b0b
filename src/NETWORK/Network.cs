using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using NETWORK.Protocol;
using NETWORK.Util;

namespace NETWORK
{
	//=====================================================================================
	// 소켓 라인 하나 (로그인, 게임, 채팅, 배틀)
	// 패킷 = _MSG_HEADER_EX + 본문. 본문은 m_ePacketVersion 으로 암호화된다.
	// 수신은 소켓 쓰레드에서 큐에 넣고, Update (게임 프레임) 에서 netHandler[type, msg] 로 보낸다.
	//=====================================================================================
	public class Network
	{
		public delegate bool Callback(byte[] ar);
		public delegate void ConnectCallback(bool bConnect, int nLine, bool bAuto);

		public Callback[,]			netHandler		= new Callback[(int)MSGT.TYPE_NUM + 1, 256];
		public int					nLine;
		public CONNECT_STATE		m_eConnectState	= CONNECT_STATE.DISCONNECT;
		public int					m_nRetryConnect;

		public PACKET_VERSION		m_ePacketVersion = PACKET_VERSION.PV_LOCAL_KEY;
		public uint					m_dwSessionKey;

		private NetUtil				m_Util			= new NetUtil();
		private TcpClient			m_Client;
		private NetworkStream		m_Stream;
		private System.Object		m_Lock			= new System.Object();
		private uint				m_dwSequenceNum;

		// 마지막 접속 정보 (RetryConnect 용)
		private string				m_strDomain;
		private string				m_strAddr;
		private int					m_nPort;
		private ConnectCallback		m_fnConnect;
		private bool				m_bAuto;

		// 소켓 쓰레드가 남긴 접속 결과. Update 에서 콜백으로 전달된다.
		private bool				m_bConnectDone;
		private bool				m_bConnectResult;

		/// <summary>
		/// Starts a connect on the socket thread; its result reaches fn on a later Update. A line
		/// that is connected or still trying is left as it is and false comes back.
		/// </summary>
		public bool Connect(string strDomain, string strAddr, int nPort, ConnectCallback fn, bool bAuto)
		{
			if (m_eConnectState != CONNECT_STATE.DISCONNECT)
			{
				return false;
			}

			m_strDomain = strDomain;
			m_strAddr = strAddr;
			m_nPort = nPort;
			m_fnConnect = fn;
			m_bAuto = bAuto;
			m_nRetryConnect = 0;

			return BeginConnect();
		}

		/// <summary>
		/// Tries the last address again and counts the attempt.
		/// </summary>
		public bool RetryConnect()
		{
			++m_nRetryConnect;
			Disconnect();
			return BeginConnect();
		}

		private bool BeginConnect()
		{
			string strHost = string.IsNullOrEmpty(m_strDomain) ? m_strAddr : m_strDomain;
			if (string.IsNullOrEmpty(strHost))
			{
				return false;
			}

			TcpClient client = new TcpClient();
			client.NoDelay = true;

			lock (m_Lock)
			{
				m_Client = client;
				m_Stream = null;
				m_bConnectDone = false;
			}
			m_eConnectState = CONNECT_STATE.TRYCONNECT;

			int nPort = m_nPort;
			Thread thread = new Thread(() => Run(client, strHost, nPort));
			thread.IsBackground = true;
			thread.Start();
			return true;
		}

		// 소켓 쓰레드 : 접속 후 패킷을 읽어 큐에 넣는다.
		private void Run(TcpClient client, string strHost, int nPort)
		{
			NetworkStream stream = null;
			try
			{
				client.Connect(strHost, nPort);
				stream = client.GetStream();
			}
			catch (Exception e)
			{
				CpDebug.Log("Network::Connect() " + strHost + ":" + nPort + " " + e.Message);
				stream = null;
			}

			lock (m_Lock)
			{
				if (m_Client != client)
				{
					client.Close();
					return;
				}
				m_Stream = stream;
				m_bConnectDone = true;
				m_bConnectResult = stream != null;
			}

			if (stream == null)
			{
				return;
			}

			try
			{
				while (true)
				{
					PACKET p = ReadPacket(stream, m_ePacketVersion, m_dwSessionKey);
					lock (m_Lock)
					{
						if (m_Client != client)
						{
							return;
						}
					}
					m_Util.AddRecvPacket(p);
				}
			}
			catch (Exception)
			{
				// 접속 끊김
				lock (m_Lock)
				{
					if (m_Client == client)
					{
						m_Stream = null;
					}
				}
			}
		}

		/// <summary>
		/// Sends one packet: the header, then the body coded with this line's packet version.
		/// False when the line is not connected.
		/// </summary>
		public bool Send(MSGT mtype, byte msg, object data)
		{
			NetworkStream stream;
			lock (m_Lock)
			{
				stream = m_Stream;
			}
			if (m_eConnectState != CONNECT_STATE.CONNECT || stream == null)
			{
				return false;
			}

			byte[] arr = MakePacket(mtype, msg, data, m_ePacketVersion, m_dwSessionKey, ++m_dwSequenceNum);
			if (arr == null)
			{
				return false;
			}

			try
			{
				stream.Write(arr, 0, arr.Length);
			}
			catch (Exception e)
			{
				CpDebug.Log("Network::Send() " + e.Message);
				Disconnect();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs on the game's frame: hands a finished connect to its callback, then every received
		/// packet to netHandler[type, msg].
		/// </summary>
		public void Update()
		{
			bool bDone = false;
			bool bResult = false;
			bool bLost = false;
			lock (m_Lock)
			{
				if (m_bConnectDone)
				{
					bDone = true;
					bResult = m_bConnectResult;
					m_bConnectDone = false;
				}
				else if (m_eConnectState == CONNECT_STATE.CONNECT && m_Stream == null)
				{
					bLost = true;
				}
			}

			if (bDone)
			{
				if (bResult)
				{
					m_eConnectState = CONNECT_STATE.CONNECT;
					m_nRetryConnect = 0;
				}
				else
				{
					Disconnect();
				}

				if (m_fnConnect != null)
				{
					m_fnConnect(bResult, nLine, m_bAuto);
				}
			}

			bool b;
			PACKET p = m_Util.GetRecvPacket(out b);
			while (b)
			{
				Dispatch(p);
				p = m_Util.GetRecvPacket(out b);
			}

			if (bLost)
			{
				CpDebug.Log("Network::Update() line " + nLine + " closed");
				Disconnect();
			}
		}

		private void Dispatch(PACKET p)
		{
			if (p.head.H.m_byType >= netHandler.GetLength(0))
			{
				return;
			}

			Callback callback = netHandler[p.head.H.m_byType, p.head.H.m_byMsg];
			if (null != callback)
			{
				if (false == callback(p.byData))
				{
					// 에러 패킷
				}
			}
			else
			{
				// 등록되지 않은 메시지
				CpDebug.Log("UnRegist Msg [" + p.head.H.m_byType + "," + p.head.H.m_byMsg + "] line " + nLine);
			}
		}

		public void Disconnect()
		{
			TcpClient client;
			lock (m_Lock)
			{
				client = m_Client;
				m_Client = null;
				m_Stream = null;
				m_bConnectDone = false;
			}
			if (client != null)
			{
				client.Close();
			}
			m_eConnectState = CONNECT_STATE.DISCONNECT;
		}

		/// <summary>
		/// Drops what the line still holds: unread packets and the connect callback.
		/// </summary>
		public void Release()
		{
			Disconnect();
			bool b;
			m_Util.GetRecvPacket(out b);
			while (b)
			{
				m_Util.GetRecvPacket(out b);
			}
			m_fnConnect = null;
		}

		//---------------------------------------------------------------------------------
		// 패킷 코딩 (서버 대역도 같은 코딩을 쓴다)
		//---------------------------------------------------------------------------------

		/// <summary>
		/// Header plus body coded with ePacketVer; m_wSize counts both.
		/// </summary>
		public static byte[] MakePacket(MSGT mtype, byte msg, object data, PACKET_VERSION ePacketVer, uint dwSessionKey, uint dwSequenceNum)
		{
			PACKET p = new PACKET();
			p.head.H.m_byType = (byte)mtype;
			p.head.H.m_byMsg = msg;
			p.head.EncryptInfo.dwSequenceNum = dwSequenceNum;

			byte[] body = null;
			int nLen = NetUtil.ObjectToByte(ref body, data);
			if (body == null)
			{
				return null;
			}
			int nHead = p.head.GetSize();
			if (nLen + nHead > UInt16.MaxValue)
			{
				CpDebug.Log("Network::MakePacket() too big " + mtype + " " + msg);
				return null;
			}
			p.head.H.m_wSize = (UInt16)(nLen + nHead);

			byte[] head = null;
			NetUtil.ObjectToByte(ref head, p.head);

			byte[] arr = new byte[nHead + nLen];
			Buffer.BlockCopy(head, 0, arr, 0, nHead);
			byte[] coded = new byte[nLen];
			NetSecurity.Encrypt(ePacketVer, dwSessionKey, coded, body, nLen);
			Buffer.BlockCopy(coded, 0, arr, nHead, nLen);
			return arr;
		}

		/// <summary>
		/// Reads one whole packet from the stream, however the bytes are split across reads, and
		/// decodes its body.
		/// </summary>
		public static PACKET ReadPacket(Stream stream, PACKET_VERSION ePacketVer, uint dwSessionKey)
		{
			PACKET p = new PACKET();
			int nHead = p.head.GetSize();
			byte[] head = new byte[nHead];
			ReadFull(stream, head, nHead);
			p.head = (_MSG_HEADER_EX)NetUtil.ByteToObject(head, typeof(_MSG_HEADER_EX));

			int nLen = p.head.H.m_wSize - nHead;
			if (nLen < 0)
			{
				throw new IOException("bad packet size " + p.head.H.m_wSize);
			}
			byte[] coded = new byte[nLen];
			ReadFull(stream, coded, nLen);
			p.byData = new byte[nLen];
			NetSecurity.Decrypt(ePacketVer, dwSessionKey, p.byData, coded, nLen);
			return p;
		}

		private static void ReadFull(Stream stream, byte[] arr, int nSize)
		{
			int nRead = 0;
			while (nRead < nSize)
			{
				int n = stream.Read(arr, nRead, nSize - nRead);
				if (n <= 0)
				{
					throw new EndOfStreamException();
				}
				nRead += n;
			}
		}
	}
}
