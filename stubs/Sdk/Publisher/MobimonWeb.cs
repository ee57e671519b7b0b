// Stands in for the publisher's Mobimon.Unity.MobimonWeb: builds the addresses of its web pages (the web service itself is not rebuilt).
using System;
using System.Text;

namespace Mobimon.Unity
{
	public static class MobimonWeb
	{
		/// <summary>
		/// The publisher's web host, from the setting MOBIMON_WEB_URL; 127.0.0.1 here when unset.
		/// </summary>
		static string BaseUrl
		{
			get
			{
				string strUrl = Environment.GetEnvironmentVariable("MOBIMON_WEB_URL");
				if (string.IsNullOrEmpty(strUrl)) strUrl = "http://127.0.0.1/mobimon";
				return strUrl.TrimEnd('/');
			}
		}

		static string MakeUrl(string page, string gameId, string memberId, string userType, string userId, string signature, string sessionId, string serverId, string extra, string charName, string charLevel)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(BaseUrl).Append('/').Append(page);
			Add(sb, "game", gameId, true);
			Add(sb, "member", memberId, false);
			Add(sb, "usertype", userType, false);
			Add(sb, "user", userId, false);
			Add(sb, "sig", signature, false);
			Add(sb, "sid", sessionId, false);
			Add(sb, "server", serverId, false);
			Add(sb, "extra", extra, false);
			Add(sb, "charname", charName, false);
			Add(sb, "charlv", charLevel, false);
			return sb.ToString();
		}

		static void Add(StringBuilder sb, string key, string value, bool first)
		{
			sb.Append(first ? '?' : '&').Append(key).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
		}

		public static string getHtmlUrl(string gameId, string memberId, string userType, string userId, string signature, string sessionId, string serverId, string extra, string charName, string charLevel)
		{
			return MakeUrl("html", gameId, memberId, userType, userId, signature, sessionId, serverId, extra, charName, charLevel);
		}

		public static string getBindingUrl(string gameId, string memberId, string userType, string userId, string signature, string sessionId, string serverId, string extra, string charName, string charLevel)
		{
			return MakeUrl("binding", gameId, memberId, userType, userId, signature, sessionId, serverId, extra, charName, charLevel);
		}

		public static string getMemberUrl(string gameId, string memberId, string userType, string userId, string signature, string sessionId, string serverId, string extra, string charName, string charLevel)
		{
			return MakeUrl("member", gameId, memberId, userType, userId, signature, sessionId, serverId, extra, charName, charLevel);
		}

		/// <summary>
		/// Opens the publisher's billing page. Nothing is paid through it here.
		/// </summary>
		public static void billing(string gameId, string memberId, string userType, string userId, string signature, string sessionId, string serverId, string extra, string charName, string charLevel)
		{
			Webview.Show(true, MakeUrl("billing", gameId, memberId, userType, userId, signature, sessionId, serverId, extra, charName, charLevel));
		}
	}
}
