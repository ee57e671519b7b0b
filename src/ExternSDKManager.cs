/*
 * Looks up the local host's first IPv4 address on a background thread when the behaviour starts
 * and keeps it in a shared static field. Static wrappers call MobimonWeb to build web, binding and
 * member URLs and to start billing, each with a fixed game id and signature.
 */
using UnityEngine;
using Mobimon.Unity;


public class ExternSDKManager : UnityEngine.MonoBehaviour {
	private static string _sGame= "YOUR_GAME_ID";
	
	public static string clientIP = string.Empty;
	
	void Start() 
	{
		// The DNS lookup runs off the main thread, so clientIP stays empty until it finishes.
		System.Threading.Thread thread = new System.Threading.Thread(GetClientIP);
		thread.Start ();
	}
	
	void GetClientIP()
	{
		var hostName = System.Net.Dns.GetHostName();
		var hostInfo = System.Net.Dns.GetHostEntry(hostName);
		foreach (var addr in hostInfo.AddressList)
		{
			// Only IPv4 addresses count, and the first match wins. If none exists, clientIP stays
			// empty.
			if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
			{
				clientIP = addr.ToString();
				break;
			}
		}
	}	
	
	public static string  GetHTMLUrl(string sid, string uid, string charName, string charLv, string serverid)
	{
		// serverid fills the slot that the other wrappers fix to "1".
		string htmlurl = Mobimon.Unity.MobimonWeb.getHtmlUrl(_sGame, uid, "0", uid, "YOUR_HTML_SIGNATURE", sid, serverid, string.Empty, charName, charLv ) ;
		                                                     
		return htmlurl;
	}
	
	public static string  GetBindingUrl(string sid, string uid, string charName, string charLv)
	{
		string htmlurl = Mobimon.Unity.MobimonWeb.getBindingUrl(_sGame, uid, "0", uid, "YOUR_MEMBER_SIGNATURE", sid, "1", string.Empty, charName, charLv);
		return htmlurl;
	}
	
	public static string GetMemberUrl(string sid, string uid, string charName, string charLv) {
		return Mobimon.Unity.MobimonWeb.getMemberUrl(_sGame, uid, "0", uid, "YOUR_MEMBER_SIGNATURE", sid, "1", string.Empty, charName, charLv);
	}
	
	public static void ThirdPartyBilling (string sid, string uid, string charName, string charLv)
	{
		// Uses the same argument layout as GetMemberUrl but with the billing signature, and
		// returns nothing.
		Mobimon.Unity.MobimonWeb.billing(_sGame, uid, "0", uid, "YOUR_BILLING_SIGNATURE", sid, "1", string.Empty, charName, charLv);
		
		
	}
	
}
