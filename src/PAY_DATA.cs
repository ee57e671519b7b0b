using UnityEngine;
using NETWORK;

using System.Security.Cryptography;


// struct -----------------------


//-------------------------------------------------------------
// 결제 유저 정보의 크기 -----------
public struct PAY_DATA
{
	/// <summary>
	/// Fields are filled before a purchase record is sent, and the strings default to empty rather
	/// than null.
	/// </summary>
	public string szFriendName;				// 유저의 별명
	public string szUserName;					// 유저 id
	public int nCheckManualProcess;		// 수동처리 확인코드
	public int nMarketId;							// 결제에 사용된 마켓 id
	public int nPlatformId;						// paytest 통과시 고유 platform id
	public int nGameId;								// 게임 고유 id (수동처리 등을 위해)
	public int nPayMarketId;					// 결제 마켓 id (차후 코드 확인)
	public int nProductType;					// 상품 종류 ( 0:테스트 , 1:일반 상품, 2:이벤트 상품 ,3:자동 결제 상품 , 4:소모성 상품, 5:비소모 성품 )
	public byte byIsTestPay;					// 테스트/상용 구분 (0:테스트, 1:상용)
	public string szProductId;				// 상품 고유 id
	public string szAppCode;					// 검증시 필요한 app 코드
	public string szTrackingCode;
	public string szOptionResult;
	public string szOrderId;					// 검증시 필요한 orderid
	public string strReceipt;					// google play store 에서 구매할 경우 결제 영수증 정보

	/// <summary>
	/// The bool argument is ignored; it exists only because a struct cannot declare a parameterless
	/// constructor, and it sets every string to empty instead of null.
	/// </summary>
	public PAY_DATA(bool b)
	{
		szFriendName = "";		// 유저의 별명
		szUserName = "";			// 유저 id
		nCheckManualProcess = 0;			// 수동처리 확인코드
		nMarketId = 0;						// 결제에 사용된 마켓 id
		nPlatformId = 0;					// paytest 통과시 고유 platform id
		nGameId = 0;						// 게임 고유 id (수동처리 등을 위해)
		nPayMarketId = 0;					// 결제 마켓 id (차후 코드 확인)
		nProductType = 0;					// 상품 종류 ( 0:테스트 , 1:일반 상품, 2:이벤트 상품 ,3:자동 결제 상품 , 4:소모성 상품, 5:비소모 성품 )
		byIsTestPay = 0;					// 테스트/상용 구분 (0:테스트, 1:상용)
		szProductId = "";		// 상품 고유 id
		szAppCode = "";			// 검증시 필요한 app 코드
		szTrackingCode = "";
		szOptionResult = "";
		szOrderId = "";			// 검증시 필요한 orderid
		strReceipt = "";			// google play store 에서 구매할 경우 결제 영수증 정보
	}
}
