/*
 * Shows one dialogue overlay for quest and tutorial story scenes. The overlay lives in the static
 * m_This and is built on demand from the QuestMent asset bundle prefab. Show or Show_Chapter
 * create it and fade it in. UpdateUI then sets the speaking side, portrait, name and line, and
 * Update writes the pending line through Skip_Typing, which also picks between an arrow and a
 * pulsing touch effect. Show_Touch moves the touch area onto a target, and Close or Show(false)
 * fade the overlay out, destroy it and clear the standby flag.
 */
using UnityEngine;

public class CpUI_QuestMent : MonoBehaviour {
	
	public enum eDir {LEFT = 0, RIGHT = 1, CNT = 2}
	
	/// <summary>
	/// The current overlay instance. Null means nothing is shown, and most static entry points
	/// return early on null before touching child objects.
	/// </summary>
	public static CpUI_QuestMent m_This = null;
	public static GameObject     m_Res;

	public UITexture	m_utPortrait;
	public GameObject	m_goBG;
	public GameObject	m_goBGBox;
	public GameObject 	m_goPortrait;
	public GameObject 	m_goTouch;
	public GameObject 	m_goRot;
	public GameObject	m_goHelpMsg;	
	public GameObject	m_goHelpBg;
	public GameObject	m_goChapter;
	public UILabel 		m_ulChapterTitle;
	public UILabel		m_ulChapterDesc;
	public UILabel 		m_ulHelpMsg;
	public BoxCollider	m_bcCollider;
	public BoxCollider 	m_bcBGCollider;
	public BoxCollider 	m_bcTouchCollider;
	
	public 	UILabel[] 	m_ulLine = new UILabel[2];
	public 	UILabel[] 	m_ulName = new UILabel[2];
	public UISprite[] 	m_usNamebox = new UISprite[2];
	
	public GameObject[] m_goMsgBox = new GameObject[2];
	public GameObject[] m_goArrow = new GameObject[2];
	public GameObject[] m_goButton = new GameObject[2];
	public GameObject[] m_goTouchEfx = new GameObject[2];
	
	/// <summary>
	/// The speaking side. It starts at CNT, so the first Set_ActiveDir always counts as a side
	/// change and fades the portrait in. While it is outside LEFT..RIGHT, the name and line setters
	/// do nothing.
	/// </summary>
	static public eDir 	m_Dir = eDir.CNT;
	static public bool	m_bFade = false;
	/// <summary>
	/// The full resolved text of the current line. Set_Lines fills it, and Update hands it to
	/// Skip_Typing while m_bTyping is true.
	/// </summary>
	static public char[] m_aTyping;
	static public bool 	m_bTyping = false;
	static public bool	m_bQuest = false;
	static public bool	m_bTutorial = false;
	/// <summary>
	/// Turns on Update's self-advancing timer. Only Show_Chapter sets it; Show and Show_Touch clear
	/// it.
	/// </summary>
	static bool		m_bAutoSkip = false;
	/// <summary>
	/// Timer counted up by Update in self-advance mode; the flow moves on once it passes 3.5.
	/// </summary>
	static public float	m_fAutoTypingDelayTime = 0.0f;
	
	public BoxCollider		m_bcBG;
	public BoxCollider		m_bcProc;
	public GameObject 		m_goBGCollider;
	public GameObject 		m_goProcCollider;
	
	static public float 	m_fTime = 0.0f;
	static public float 	m_fDelay = 0.02f;
	static Vector3			m_vDestPos = new Vector3( 0, 0, -1.0f);
	static public int 		m_nCurrStep = 0;
	/// <summary>
	/// Marks the current line as the last one, so Set_TouchEfx shows a pulsing effect instead of
	/// the arrow. Close and Show_Chapter reset it.
	/// </summary>
	static public bool		m_bLast = false;
	
	
	static public bool IsShow() {
		
		if( m_This == null) {

			return false;
		}
		return true;
	}
	
	static public void LoadRes() {
		
		m_Res = ResourceMgr.Load("UI", "QuestMent", eLoadType.AssetBundle) as GameObject;
	}
	
	static public void ReleaseRes() {
		m_Res = null;
	}
	
	/// <summary>
	/// Full teardown: fades the overlay out over 0.1 s, destroys it, and runs story-tutorial
	/// follow-up steps.
	/// </summary>
	static public void Close() {
		
		Package.m_bStandby = false;
		if( m_This == null) {
			return;
		}
		CpTweenCmd.Alpha(m_This.gameObject, 0.1f, 0, 0);
		
		// Each direct child that has its own UIPanel is faded too, in step with the root.
		for( int i = 0; i < m_This.transform.childCount; ++i) {
			
			if( m_This.transform.GetChild( i).GetComponent< UIPanel>() != null) {
				CpTweenCmd.Alpha(m_This.transform.GetChild( i).gameObject, 0.1f, 0, 0);
			}
		}
		
		for( int i = 0; i < 2; ++i) {
			m_This.m_goArrow[ i].SetActive(false);	
		}
		m_bLast = false;
		
		CpTweenCmd.Alpha(m_This.m_goBG, 0.1f, 0, 0);
		// Destroy fires at 0.11 s, just after the 0.1 s fades end.
		CpTweenCmd.Destroy(m_This.gameObject, 0.11f);
		// Cleared at once, so IsShow turns false and a Show call during the fade builds a fresh
		// instance.
		m_This = null;
		m_bTutorial = false;
		
		Tutorial.m_bStop = false;
		if( Stage.m_Stage != null && Tutorial.m_bStoryTutorial ) {
			Stage.ApplyGameSpeed();
			// When story step 5 is done but step 6 is not, the first ally gets 1500 special gauge
			// so the next step can use it.
			if( Tutorial.CheckTutorial( eTutorial_2.TutorialStory_5) &&
				Tutorial.CheckTutorial( eTutorial_2.TutorialStory_6) == false ) {
				CUnit pUnit	= UnitMgr.GetAllyAt( 0);
				pUnit.Info.data.nSpecial = 1500;
				
				Stage.UpdateSpecialGage( pUnit);
			}
			// Step 15 ends the story tutorial: progress is reset and the game goes back to the
			// lobby, then shows attendance if its state is 1.
			if( Tutorial.CheckTutorial( eTutorial_2.TutorialStory_15)) {
				
				User.data.nTutorialQuater = 0;
				User.data.nTutorialInfo = 0;
				Tutorial.m_bStoryTutorial = false;
				
				SceneMgr.ChangeScene( eScene.Lobby, eUI.Lobby, false, 0);
				
				if( User.data.byAttendanceState == 1) {
					
					CpUI_Attendance.ShowNextAttendance();
				}
			}
		}
	}
	
	/// <summary>
	/// Creates the overlay if needed and shows one line from info. bShow false runs a lighter
	/// teardown than Close: no child panel fades, no arrow reset and no tutorial step handling.
	/// </summary>
	static public void Show( bool bShow, sQuestInfo info, bool bQuest = false, bool bEvent = false) {
		
		if( bShow == false) {
			
			Package.m_bStandby = false;
			
			if( m_This == null)	return;
			
			CpTweenCmd.Alpha(m_This.gameObject, 0.1f, 0, 0);
			CpTweenCmd.Destroy(m_This.gameObject, 0.11f);
			m_This = null;
			m_bTutorial = false;
			
			Tutorial.m_bStop = false;
			if( Tutorial.m_bStoryTutorial) {
				
				Stage.ApplyGameSpeed();
			}
			
			return;
		}
		
		// The instance is placed under the normal UI root at z -15 and faded in over 0.3 s.
		if( m_This == null) {
			GameObject resInstance = ResourceMgr.Instantiate("UI", "QuestMent", eLoadType.AssetBundle);
			UIMgr.ApplyShader( resInstance);
			m_This = resInstance.GetComponent< CpUI_QuestMent>();
			
			if( m_This == null) { CpDebug.Log("CpUI_QuestMent 없음 Prefabs/UI/QuestMent"); return;}
			
			resInstance.transform.parent = UIMgr.UINormal.transform;
	        resInstance.transform.localPosition = new Vector3(0, 0, -15.0f);
	        resInstance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1, 0);
			
			// Every child UIPanel is forced to alpha 0 and tweened to 1 on its own, so nested
			// panels fade in along with the root.
			UIPanel[] goPanel = m_This.gameObject.GetComponentsInChildren< UIPanel>();
			foreach( var g in goPanel) {
				g.alpha = 0.0f;
				CpTweenCmd.Alpha(g.gameObject, 0.3f, 1, 0);
			}
		}
		
		m_bQuest = bQuest;
		// Quest mode routes taps to the quest-ment command over a full 1280x720 collider. Tutorial
		// mode routes them to ProcTutorial and sets m_bTutorial.
		if( m_bQuest) {
			
			m_This.m_goRot.SetActive(false);
			m_This.m_goTouch.SetActive(true);
			m_This.m_bcTouchCollider.size = new Vector3(1280, 720);
			m_This.m_goTouch.GetComponent< CpCmd>().Cmd = eCmd.QU_OpenQuestMent;
		} else if( m_bQuest == false) {
			m_bTutorial = true;
			m_This.m_goTouch.GetComponent< CpCmd>().Cmd = eCmd.ProcTutorial;
		} 
		
		// Clears any self-advance timer left running by an earlier Show_Chapter.
		m_fAutoTypingDelayTime = 0.0f;
		m_bAutoSkip = false;
		
		UpdateUI( info);
		
		Package.m_bStandby = true;
	}	
	
	/// <summary>
	/// Set_ActiveDir must run first, because the portrait, name and line setters all read m_Dir.
	/// </summary>
	static public void UpdateUI( sQuestInfo info) {
	
		if( m_This == null) {
			return;
		}
		
		Set_BG();
		// info.nPos is cast without a check. 0 is left, 1 is right, and any other value leaves the
		// boxes unchanged and skips the name and line.
		Set_ActiveDir( (eDir)info.nPos);
		Set_Portrait( info.image);
		Set_Name( info.name);
		Set_Lines( info.line);
		
		m_This.m_goProcCollider.SetActive(true);
	}
	
	/// <summary>
	/// Shows a help message and sizes its background to the text. Example: relativeSize.y 2 with
	/// label scale y 30 gives height 60, so the background becomes 1300 by 80.
	/// </summary>
	static public void Show_HelpMsg( string strMsg) {
		
		if( m_This == null) {
			return;
		}
		
		if( m_This.m_ulHelpMsg == null) {
			return;
		}
		m_This.m_goHelpMsg.SetActive( true);
			
		Utility.SetTextWithFont(m_This.m_ulHelpMsg, strMsg, true, true);
		
		Vector2 v2Box = m_This.m_ulHelpMsg.relativeSize;
		float fHeight = v2Box.y * m_This.m_ulHelpMsg.transform.localScale.y;
		
		m_This.m_goHelpBg.transform.localScale = new Vector3(1300, fHeight + 20, 1.0f);
		
		CpTweenCmd.Alpha(m_This.m_goHelpBg, 0.2f, 1, 0.01f, UITweener.Method.EaseIn, UITweener.Style.Once);
		CpTweenCmd.Alpha(m_This.m_ulHelpMsg.gameObject, 0.2f, 1, 0.01f, UITweener.Method.EaseIn, UITweener.Style.Once);
	}

	/// <summary>
	/// Shows a timed chapter title card on the overlay, creating the overlay if needed. bShow false
	/// only fades it out and destroys it.
	/// </summary>
	static public void Show_Chapter( bool bShow, string strTitle, string strDesc) {
		
		if( bShow == false) {
			
			if( m_This == null)	return;
			
			CpTweenCmd.Alpha(m_This.gameObject, 0.1f, 0, 0);
			CpTweenCmd.Destroy(m_This.gameObject, 0.11f);
			m_This = null;
			
			return;
		}		
		
		if( m_This == null) {
			GameObject resInstance = ResourceMgr.Instantiate("UI", "QuestMent", eLoadType.AssetBundle);
			UIMgr.ApplyShader( resInstance);
			m_This = resInstance.GetComponent< CpUI_QuestMent>();
			
			if( m_This == null) { CpDebug.Log("CpUI_QuestMent 없음 Prefabs/UI/QuestMent"); return;}
			
			resInstance.transform.parent = UIMgr.UINormal.transform;
	        resInstance.transform.localPosition = new Vector3(0, 0, -15.0f);
	        resInstance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1, 0);
			
			UIPanel[] goPanel = m_This.gameObject.GetComponentsInChildren< UIPanel>();
			foreach( var g in goPanel) {
				g.alpha = 0.0f;
				CpTweenCmd.Alpha(g.gameObject, 0.3f, 1, 0);
			}
		}

		// Hides every child except the ones named "cam" and "collider", so only the chapter
		// widgets turned on below are visible.
		for( int i = 0; i < m_This.transform.childCount; ++i) {
			
			Transform trs = m_This.transform.GetChild(i);
			if( trs == null)	continue;
			if( trs.name == "cam" || trs.name == "collider")	continue;
			trs.gameObject.SetActive( false);
		}
		
		SoundMgr.PlayUIEffectSound( "QuestEffect", 0.0f, 1.0f, -1, eLoadType.AssetBundle);
		
		Utility.SetTextWithFont(m_This.m_ulChapterTitle, T_KW.Get( strTitle), true, true);
		Utility.SetTextWithFont(m_This.m_ulChapterDesc, T_KW.Get( strDesc), true, true);
		
		// Taps are blocked until the touch object is reactivated by the delayed call below.
		m_This.m_goTouch.GetComponent< CpCmd>().enabled = false;
		m_This.m_goProcCollider.SetActive( false);
		m_This.m_goTouch.SetActive(false);
		m_This.m_goRot.SetActive(false);
		
		CpTweenCmd.Active( m_This.gameObject, m_This.m_goChapter, true, 1);
		CpTweenCmd.Active( m_This.gameObject, m_This.m_goTouch, true, 6);
		
		// Title timeline: alpha goes to 0 at once, rises to 1 starting at 1.5 s, and falls back to
		// 0 starting at 3.5 s. The description follows the same pattern.
		CpTweenCmd.Alpha( m_This.m_ulChapterTitle.gameObject, 0.1f, 0, 0, UITweener.Method.Linear, UITweener.Style.Once);
		CpTweenCmd.Alpha( m_This.m_ulChapterTitle.gameObject, 1, 1, 1.5f, UITweener.Method.EaseIn, UITweener.Style.Once);
		CpTweenCmd.Alpha( m_This.m_ulChapterTitle.gameObject, 1, 0, 3.5f, UITweener.Method.EaseOut, UITweener.Style.Once);
		
		CpTweenCmd.Alpha( m_This.m_ulChapterDesc.gameObject, 0.1f, 0, 0, UITweener.Method.Linear, UITweener.Style.Once);
		CpTweenCmd.Alpha( m_This.m_ulChapterDesc.gameObject, 1, 1, 1.5f, UITweener.Method.EaseIn, UITweener.Style.Once);
		CpTweenCmd.Alpha( m_This.m_ulChapterDesc.gameObject, 1, 0, 3.5f, UITweener.Method.EaseOut, UITweener.Style.Once);
		
		m_bQuest = false;
		m_bAutoSkip = true;
		m_bLast = false;
		// Starting at -3, Update needs 6.5 s of frame time to pass 3.5, and then it calls
		// Tutorial.ProcTutorial.
		m_fAutoTypingDelayTime = -3.0f;
	}
	
	/// <summary>
	/// Points the touch area at a target. nMsgBox 0, 1 or 2 targets the left, middle or right
	/// MsgBox button; otherwise vData.x and vData.y give the local position. vData.z and vData.w
	/// give the collider size. The dialogue boxes and portrait then fade out.
	/// </summary>
	static public void Show_Touch( int nDir, Vector4 vData, int nMsgBox, string cmd = "-1", int nVal = -1, bool bBG = true) {
		
		if( m_This == null) {
			return;
		}
		if( m_This.m_goTouch == null) {
			return;
		}
		
		m_bAutoSkip = false;
		
		// Only hides the background; passing true leaves it as it is.
		if( m_This.m_goBG != null && bBG == false) {
			m_This.m_goBG.SetActive( bBG);
		}
		
		// Parenting to the button and zeroing the local position puts the touch on the button.
		// Assigning transform.parent back keeps the world position, so it stays there under this
		// overlay.
		if( nMsgBox == 0 && MsgBox.bShow) {
			m_This.m_goTouch.transform.parent = MsgBox.Getbutton( MsgBox.eButton.Left).transform;
			m_This.m_goTouch.transform.localPosition = new Vector3( 0,0,-15.0f);
			m_This.m_goTouch.transform.parent = m_This.transform;
		} else if( nMsgBox == 1 && MsgBox.bShow) {
			m_This.m_goTouch.transform.parent = MsgBox.Getbutton( MsgBox.eButton.Middle).transform;
			m_This.m_goTouch.transform.localPosition = new Vector3( 0,0,-15.0f);
			m_This.m_goTouch.transform.parent = m_This.transform;
		} else if( nMsgBox == 2 && MsgBox.bShow) {
			m_This.m_goTouch.transform.parent = MsgBox.Getbutton( MsgBox.eButton.Right).transform;
			m_This.m_goTouch.transform.localPosition = new Vector3( 0,0,-15.0f);
			m_This.m_goTouch.transform.parent = m_This.transform;
		} else {
			
			m_This.m_goTouch.transform.localPosition = new Vector3( vData.x,vData.y,-15.0f);
		}
		
		Vector3 vSize = m_This.m_bcTouchCollider.size;
		vSize.x = vData.z;
		vSize.y = vData.w;
		m_This.m_bcTouchCollider.size = vSize;
		
		m_This.m_goTouch.SetActive(true);
		m_This.m_goProcCollider.SetActive(false);
		
		float fAngle = 0.0f;
		// Rotates the pointer: 0 gives 30 degrees, 1 gives 120, and any other value gives 0.
		switch( nDir) {
		case 0:
			fAngle = 30.0f;
			break;
		
		case 1:
			fAngle = 120.0f;
			break;
			
		default: 
			break;
		}
		
		Vector3 v3 = new Vector3( 0,0,fAngle);
		
		m_This.m_goRot.transform.localRotation = Quaternion.Euler(v3);
		m_This.m_goRot.SetActive(true);
		
		GameObject goTmp;
		// Both message boxes' children fade over 0.2 s and are deactivated after the fade.
		for( int i = 0; i < m_This.m_goMsgBox[ 0].transform.childCount; ++i) {
			goTmp = m_This.m_goMsgBox[ 0].transform.GetChild(i).gameObject;
			CpTweenCmd.Alpha( goTmp, 0.2f, 0, 0);
			CpTweenCmd.Active( m_This.gameObject, goTmp, false, 0.2f );
		}
		for( int i = 0; i < m_This.m_goMsgBox[ 1].transform.childCount; ++i) {
			goTmp = m_This.m_goMsgBox[ 1].transform.GetChild(i).gameObject;
			CpTweenCmd.Alpha( goTmp, 0.2f, 0, 0);
			CpTweenCmd.Active( m_This.gameObject, goTmp, false, 0.2f );
		}
		
		CpTweenCmd.Alpha( m_This.m_goBGBox, 0.2f, 0, 0);
		CpTweenCmd.Alpha( m_This.m_goPortrait, 0.2f, 0, 0);
		CpTweenCmd.Active( m_This.gameObject, m_This.m_goBGBox, false, 0.2f );
		CpTweenCmd.Active( m_This.gameObject, m_This.m_goPortrait, false, 0.2f );
	}
	
	static void Set_BG() {
		
		if( m_This == null) {
			return;
		}
		
		if( m_This.m_goBG != null) {
			m_This.m_goBG.SetActive(true);
		}
		if( m_This.m_goBGBox != null) {
			m_This.m_goBGBox.SetActive(true);
		}
	}
	
	/// <summary>
	/// Loads a portrait texture into a new Unlit/Transparent Colored material. If the named texture
	/// is missing, it falls back to an empty portrait. Returns false when no texture or material
	/// can be made.
	/// </summary>
	static bool Set_Portrait( string strPort) {
		
		if( m_This == null) {
			return false;
		}
		
		if( m_This.m_utPortrait == null) {
			return false;
		}
		
		// This one portrait name gets a kingdom suffix: "_0" when byKingdom is 0, "_1" otherwise.
		if( strPort == "UITexture_UnitPortrait/Por_QuestNPC0") {
			if( User.data.byKingdom == 0) {
				strPort += "_0";
			} else {
				strPort += "_1";
			}
		}
		
		Texture2D tempFrame = ResourceMgr.Load( "UITexture_UnitPortrait", strPort, eLoadType.AssetBundle) as Texture2D;
		if( tempFrame == null) {
			tempFrame = Resources.Load("UITexture_UnitPortrait/Por_Empty0000") as Texture2D;
			if( tempFrame == null) {
				CpDebug.Log( "Texture is null - Empty");
				return false;
			}
		}
		
		// A new material is created on every call.
		Material mat = new Material( Shader.Find( "Unlit/Transparent Colored"));
		if( mat == null) {
			CpDebug.Log("Material is Null");
			return false;
		}
		mat.SetTexture( "_MainTex", tempFrame);
		
		m_This.m_utPortrait.material = mat;
		float scale = (m_This.m_utPortrait.transform.localScale.x * 0.3f);
		// Right-side speakers are mirrored by flipping the x scale.
		if( m_Dir == eDir.LEFT) {
			m_This.m_goPortrait.transform.localScale = Vector3.one;
		} else if( m_Dir == eDir.RIGHT) {
			m_This.m_goPortrait.transform.localScale = new Vector3( -1.0f, 1.0f, 1.0f);
		}
		
		// After a side change, the portrait starts at 0.45 alpha and eases to 1 over 0.22 s.
		if( m_bFade) {
			
			m_This.m_utPortrait.alpha = 0.45f;
			CpTweenCmd.Alpha(m_This.m_utPortrait.gameObject, 0.22f, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);
		}
		m_This.m_goPortrait.SetActive(true);
		
		m_fTime -= 0.55f;
		
		return true;
	}
	
	static bool Set_Name( string name) {
		
		if( m_This == null) {
			return false;
		}
		
		if( m_Dir >= eDir.CNT || m_Dir < eDir.LEFT) {
			return false;
		}
	
		
		if( m_This.m_ulName[ (int)m_Dir] == null) {
			return false;
		}
		
		// Quest names come from Q_KW, and tutorial names come from T_KW.
		if( m_bQuest) {
			Utility.SetTextWithFont(m_This.m_ulName[ (int)m_Dir], Q_KW.Get( name), true, true);
		} else {
			Utility.SetTextWithFont(m_This.m_ulName[ (int)m_Dir], T_KW.Get( name), true, true);
		}
		return true;
	}
	/// <summary>
	/// Resolves the line text into m_aTyping, clears the label and sets m_bTyping, so the next
	/// Update writes the text.
	/// </summary>
	static bool Set_Lines( string strLines) {
		
		if( m_This == null) {
			return false;
		}
		
		if( m_Dir >= eDir.CNT || m_Dir < eDir.LEFT) {
			return false;
		}
		
		
		if( m_This.m_ulLine[ (int)m_Dir] == null) {
			return false;
		}
		
		string strLine = string.Empty;
		if( m_bQuest) {
			strLine = Q_KW.Get( strLines);
			
			m_aTyping = strLine.ToCharArray();
		} else {
			// String type 1 is a format string whose {0} is replaced by the player's name.
			switch( T_KW.GetStrType( strLines)) {
			case 1:
				strLine = string.Format( T_KW.Get( strLines), User.data.chName);
				break;
			default:
				strLine = T_KW.Get( strLines);
				break;
			}
			m_aTyping = strLine.ToCharArray();
		}
		
		Utility.SetTextWithFont(m_This.m_ulLine[ (int)m_Dir], string.Empty, true, true);
		m_bTyping = true;
		
		return true;
	}
	/// <summary>
	/// Sets the speaking side, shows only that side's message box and hides both arrows. m_bFade is
	/// set whenever the side differs from the previous one.
	/// </summary>
	static void Set_ActiveDir( eDir dir) {
		
		if( m_Dir == dir) {
			
			m_bFade = false;
		} else {
			
			m_bFade = true;
		}
		
		// m_Dir is stored before the range check, so an invalid side also counts as the previous
		// side for the next comparison.
		m_Dir = dir;
		if( m_Dir >= eDir.CNT || m_Dir < eDir.LEFT) {
			return;
		}
		
		for( int i = 0; i < 2; ++i) {
			if( i == (int)m_Dir) {
				m_This.m_goMsgBox[ i].SetActive(true);
			} else {
				m_This.m_goMsgBox[ i].SetActive(false);
			}
			m_This.m_goArrow[ i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows how the player can continue. On the last quest line with a completed quest or a start
	/// quest, the tap command changes and a pulsing effect appears. A lobby quest gets the effect
	/// but keeps its command. Any other case shows the side's arrow.
	/// </summary>
	static public void Set_TouchEfx() {
		
		if( m_bQuest && m_bLast && Quest.m_CompleteQuest != null) {
			
			m_This.m_goTouch.GetComponent< CpCmd>().Cmd = eCmd.QU_RequestStoryQuest;
			m_This.m_goTouchEfx[ (int)m_Dir].SetActive(true);
			CpTweenCmd.Alpha( m_This.m_goTouchEfx[ (int)m_Dir].gameObject, 0.1f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
			CpTweenCmd.Alpha( m_This.m_goTouchEfx[ (int)m_Dir].gameObject, 0.5f, 0.0f, 0.12f, UITweener.Method.Linear, UITweener.Style.PingPong);
			
			m_This.m_goArrow[ (int)m_Dir].SetActive(false);	
			m_This.m_goButton[ (int)m_Dir].SetActive( false);
			
		} else if( m_bQuest && m_bLast && Quest.m_StartQuest != null) {
						
			m_This.m_goTouch.GetComponent< CpCmd>().Cmd = eCmd.QU_StartQuestInfo;
						
			m_This.m_goTouchEfx[ (int)m_Dir].SetActive(true);
			CpTweenCmd.Alpha( m_This.m_goTouchEfx[ (int)m_Dir].gameObject, 0.1f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
			CpTweenCmd.Alpha( m_This.m_goTouchEfx[ (int)m_Dir].gameObject, 0.5f, 0.0f, 0.12f, UITweener.Method.Linear, UITweener.Style.PingPong);
			
			m_This.m_goArrow[ (int)m_Dir].SetActive(false);	
			m_This.m_goButton[ (int)m_Dir].SetActive( false);
			
		} else if( m_bQuest && m_bLast && Quest.m_LobbyQuest != null) {
			
			m_This.m_goTouchEfx[ (int)m_Dir].SetActive(true);
			CpTweenCmd.Alpha( m_This.m_goTouchEfx[ (int)m_Dir].gameObject, 0.1f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
			CpTweenCmd.Alpha( m_This.m_goTouchEfx[ (int)m_Dir].gameObject, 0.5f, 0.0f, 0.12f, UITweener.Method.Linear, UITweener.Style.PingPong);
			
			m_This.m_goArrow[ (int)m_Dir].SetActive(false);	
			m_This.m_goButton[ (int)m_Dir].SetActive( false);
			
		} else if( m_This != null && m_Dir != eDir.CNT && m_Dir >= eDir.LEFT) {
			m_This.m_goArrow[ (int)m_Dir].SetActive(true);	
			m_This.m_goButton[ (int)m_Dir].SetActive( false);
		}
	}
	
	/// <summary>
	/// Writes strLine to the active side's label in one step and ends typing. Returns false when
	/// there is no overlay or nothing pending.
	/// </summary>
	static public bool Skip_Typing( string strLine) {
		
		if( m_This == null) {
			return false;
		}
		
		if( m_bTyping == false) {
			return false;	
		}
		
		m_bTyping = false;
		m_nCurrStep = 0;
		
		Set_TouchEfx();
		
		Utility.SetTextWithFont(m_This.m_ulLine[ (int)m_Dir], strLine, true, true);
		
		// Only in battle is the timer set to half a second past the current time.
		if( UIMgr.CurUIState == eUI.Battle) {
			m_fAutoTypingDelayTime = Time.time + 0.5f;
		}
		
		return true;
	}
	
	/// <summary>
	/// Runs the self-advance timer, then finishes any pending line by writing the whole of
	/// m_aTyping.
	/// </summary>
	void Update() {
		
		if( m_This == null) {
			return;
		}
		// The tutorial timer stops after firing once. The quest timer below resets and keeps
		// running.
		if( m_bQuest == false && m_bLast == false && m_bAutoSkip ) {
			
			m_fAutoTypingDelayTime += Time.deltaTime;
			
			if( m_fAutoTypingDelayTime > 3.5f) {
				
				m_bAutoSkip = false;
				m_fAutoTypingDelayTime = 0.0f;
				Tutorial.ProcTutorial();
			}
		}
		else if( m_bQuest && m_bLast == false && m_bAutoSkip) {
			
			m_fAutoTypingDelayTime += Time.deltaTime;
			if( m_fAutoTypingDelayTime > 3.5f) {
				
				m_fAutoTypingDelayTime = 0.0f;
				Quest.ProcQuestMent();
			}
		}
		
		if( m_bTyping == false) {
			return;
		}
		
		Skip_Typing( new string( m_aTyping));
	}
}
