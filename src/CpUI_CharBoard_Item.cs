using UnityEngine;

//===============================================================================
// 功能 : 캐릭터 게시판 구조체
//===============================================================================
public class CpUI_CharBoard_Item : MonoBehaviour
{
	public static CpUI_CharBoard_Item	m_This;
	
	public UILabel	m_ulWriter = null;		// 글쓴이
	public UILabel	m_ulLevel = null;		// 레벨
	public UILabel	m_ulContents = null;	// 글내용
	public UILabel	m_ulRecommend = null;	// 추천
	public UILabel	m_ulBtnMore = null;		// 더보기
	
	public UISprite m_usBest = null;        //BEST 표시
	
	public GameObject	m_goDeleteBtn = null;	//삭제버튼
	
	public GameObject	m_goContents = null;	// 글내용
	public GameObject	m_goBtnMore = null;		// 더보기
	
	/// <summary>
	/// These are copied in by UpdateUI_Slot each time the row is filled.
	/// </summary>
	public int		nRecommend;
	public long		tLogTime;
}
