using UnityEngine;
using NETWORK;

using System;		// Version 정보를 얻기 위해

using System.Security.Cryptography;


/// <summary>
/// Holds the lobby label and sprite references in one static struct, shared by every use of the
/// class.
/// </summary>
public class UserInfo
{
	/// <summary>
	/// Static, so every caller sees the same set of lobby widgets until they are replaced.
	/// </summary>
	private static sLobbyUI m_Lobby;

	/// <summary>
	/// Groups the lobby widgets in a struct; copying it copies the references, so the copies still
	/// point at the same widgets.
	/// </summary>
	public struct sLobbyUI
	{		
		public UILabel		name;		// 이름.
		public UILabel		lv;			// 현재 casual 레벨		
		public UILabel		exp;		// 현재 casual 경험치
		public UISprite		expGage;	// 현재 casual 경험치 Gage Sprite
		public UILabel		money;		// 소유하고 있는 casual 개수.		
		public UILabel		hcoin;		// 소유하고 있는 hcoin 개수.	
		public UILabel		gem;		// 소유하고 있는 casual 개수.		
		public UILabel		gp;			// 소유하고 있는 gp 개수.		
		public UILabel		sp;			// 현재 casual 누적 보유 stage 포인트		
		public UISprite		spGage;		
		public UILabel		ap;			// 현재 casual 행동력
		public UISprite		apGage;
		public UISprite		kingdom;			// 스킨 타입
		public UnityEngine.GameObject apCostRoot;
		public UILabel		apCost;
		public UnityEngine.GameObject raidEffectRoot;
		public UnityEngine.GameObject raidEffect;	// 레이드 발행 하드코어 이펙트 노드
		public UILabel		friendCnt;
	}

	
}
