/*
 * Builds and shows one modal message box from a prefab and keeps the live instance in a static
 * reference, so there is at most one box at a time. Open first closes any previous box. It then
 * creates the prefab under the normal UI root, fills and measures the message for the requested
 * box type, and runs the layout helpers in a fixed order, because each one reads positions and
 * scales that the earlier ones wrote. Each of the three buttons holds a command. A click runs that
 * command and then closes the box. The static accessors return null or empty while no box is open.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using LitJson;

/// <summary>
/// 메시지 박스를 최상위 클래스
/// 다른 곳에서는 무조건 이 클래스의 public static로만 메시지 박스를 사용할 수 있다.
/// </summary>
public class MsgBox : MonoBehaviour
{
	#region variable
	/// <summary>
	/// Inner box that gets the scale-in and scale-out tweens. UpdateBoxPos sets its position, and
	/// UpdateTitleAndFrameImg may raise it further when the frame is tall.
	/// </summary>
	public GameObject	  m_Box; //box
	public UILabel		  m_Title;
	public UILabel		  m_Msg;
    /// <summary>
    /// Notice label that is shown only for the Korean language on Price and GuildStore boxes, and
    /// only when the store data is a cash price or a subscription store. The code checks it for
    /// null before use.
    /// </summary>
    public UILabel        m_StoreMsg;
    public GameObject     m_ItemIcon;
    /// <summary>
    /// Background frame. Its localScale.y serves as the box height, and its position and scale
    /// drive where the message, the item slot and the buttons go.
    /// </summary>
    public UISprite       m_Frame;
    /// <summary>
    /// Decoration that UpdateTitleAndFrameImg sizes at its end, from the frame's final scale plus a
    /// margin.
    /// </summary>
    public UISprite       m_FrameDeco;
    /// <summary>
    /// Character image that UpdateUI_Img fills for SP, AP and gem boxes and hides for every other
    /// type.
    /// </summary>
    public UITexture      m_Img;
	public UIInput		  m_Input;		// 단순 입력
    /// <summary>
    /// Item slot. UpdateTitleAndFrameImg reads its icon scale to set the frame height, so the slot
    /// must be filled before that method runs.
    /// </summary>
    public CpUI_ItemSlot  m_SlotItem;
    /// <summary>
    /// Group of reward labels that is shown only for BattleArenaReward boxes. Open looks up its
    /// child labels by name.
    /// </summary>
    public GameObject     m_BattlrArenaReward;
    /// <summary>
    /// Full-screen background that Open gives a loaded texture and an alpha of 0.9.
    /// </summary>
    public UITexture      m_Bg;
    /// <summary>
    /// Extra height added to the decoration. Only the Input type sets it, to 50 or 80; every other
    /// type keeps the 0 of a freshly created instance.
    /// </summary>
    private float         m_fInputBox_Correction;
    /// <summary>
    /// Extra downward drop for the item slot in ConfirmItem boxes: 20 when Open shrank the icon, 0
    /// otherwise. Open writes it and UpdateIconInfo reads it.
    /// </summary>
    private float         m_fItem_Correction;
    #endregion

    #region member func
    /// <summary>
    /// The one live box. Open replaces it and Close clears it, and every static helper returns null
    /// or empty while it is null.
    /// </summary>
    private static MsgBox m_This = null;
    /// <summary>
    /// Input field of the open box, or null when no box is open.
    /// </summary>
    public  static UIInput Input
    {
        get { return m_This != null ? m_This.m_Input : null; }
    }
    /// <summary>
    /// True whenever the static reference is set.
    /// </summary>
    public static bool bShow
    {
        get { return m_This != null ? true : false; }
    }
	#endregion

	#region Struct	
	/// <summary>
	/// Added to each button's y after the button is placed at the frame bottom. With a frame at y
	/// 100 and a height of 220, a button lands at 100 - 220 - 40 = -160.
	/// </summary>
	private float				 m_fButton_Correction = -40f;
	/// <summary>
	/// Type passed to Open. It is kept so that UpdateUI_Img can choose an image after Open has
	/// returned.
	/// </summary>
	private eMsgBoxType			 m_eType;
	/// <summary>
	/// One entry per eButton value, three in all, indexed by the enum's integer value. Open binds
	/// the object and label references from the prefab.
	/// </summary>
	public BUTTON[]				 m_aBtn = new BUTTON[(int)eButton.CNT];                    

	/// <summary>
	/// Returns the live array, not a copy, so a caller can set aCmdValue, cmdStrValue or
	/// cmdComponent on an entry in place after Open and before the click.
	/// </summary>
	public static BUTTON[]       Btn { get { return m_This == null ? null : m_This.m_aBtn; } }

	/// <summary>
	/// Binds a button's scene objects to the command it runs on click. Because it is a struct
	/// stored in an array, it must be changed through the array index; changes to a local copy do
	/// not reach the box.
	/// </summary>
	public struct BUTTON
	{
		public GameObject	gameObject;
		public UISprite	sprite;
		public UILabel		label;
		public eCmd			cmd;
		/// <summary>
		/// Integer arguments passed along with cmd to CpCmd.ProcessCmd.
		/// </summary>
		public int[]		aCmdValue;
		public string		cmdStrValue;
		public MonoBehaviour cmdComponent; // if null, global


		/// <summary>
		/// Prepares a slot before Open binds it. The command becomes the eCmd.CNT placeholder, and
		/// the string and component are cleared. An existing int array is kept with its old values;
		/// a new one with five entries is made only if none exists. The sprite is left unchanged.
		/// </summary>
		public void Init()
		{
			gameObject = null;
			label = null;
			cmd = eCmd.CNT;
			if(aCmdValue == null)
			{
				aCmdValue = new int[5];
			}
			cmdStrValue = string.Empty;
			cmdComponent = null;
		}
	}

	/// <summary>
	/// Left, Middle and Right index m_aBtn at 0, 1 and 2. CNT is the count used to size the array
	/// and to loop over it.
	/// </summary>
	public enum eButton
	{
		Left,
		Middle,
		Right,
		CNT
	}
	#endregion Struct



	#region Open, Close, Init
	//====================================================================
	/// <summary>
	/// eMsgBoxType을 보고 초기화 한다.
	/// </summary>
	//====================================================================
	public static void Open( 
		eMsgBoxType	eType,
		string		strMsg		 = "default",
		string		strTitle	 = "default", 
		eCmd			LbtnCmd		 = eCmd.CloseMsgBox, 
		eCmd			RbtnCmd		 = eCmd.CloseMsgBox,
		string		LbtnText	 = "default",
		string		RbtnText	 = "default",
		string		strItemCode  = "default",
        int nItemCnt             = -1,
        int nPrice               = -1,
        string	strIconCode      = "default",
        eGrade	eItemGrade       = eGrade.CNT)
    {
        // The previous box fades out through _Close(false), which destroys it after its 0.4 second
        // delay. The reference is cleared before anything else runs, so a failed load below leaves
        // no box open.
        if (m_This != null)
        {
	        m_This._Close(false);
            m_This = null;
        }

        // The Dev type stops here, after the old box is closed and before any prefab is created.
        // No box is shown for it and m_This stays null.
        if(eType == eMsgBoxType.Dev)
        {
			return;
		}

        // Loads the prefab from Resources. If it is missing, the method logs and returns with
        // m_This still null.
        GameObject pf = Resources.Load("Prefabs/UI/MsgBox") as GameObject;

        if ( pf == null )
        {
            CpDebug.Log("리소스 없음 Prefabs/UI/MsgBox");
            return;
        }

        GameObject obj = (GameObject)GameObject.Instantiate( pf );

        m_This = obj.GetComponent<MsgBox>();
        // Parents the box under the normal UI root at unit scale with a z of -85, which places it
        // in that root's space.
        m_This.transform.parent = UIMgr.UINormal.transform;
        m_This.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        m_This.transform.localPosition = new Vector3( 0.0f, 0.0f, -85.0f );
        m_This.m_eType = eType;

        // Init gives each slot its five-entry aCmdValue array and the placeholder command before
        // the object references are filled in.
        for (int i = 0; i < (int)MsgBox.eButton.CNT; i++)
        {
            m_This.m_aBtn[i].Init();
        }


		//Normal
		m_This.m_aBtn[(int)MsgBox.eButton.Left ].gameObject	 = obj.transform.Find("box/button_left" ).gameObject;
		// Each button's label and sprite are found by fixed child paths under the button. Find
		// returns null when a path does not match, so renaming a child in the prefab makes these
		// lines throw.
		m_This.m_aBtn[(int)MsgBox.eButton.Left ].label		 = m_This.m_aBtn[(int)MsgBox.eButton.Left ].gameObject.transform.Find("label" ).GetComponent<UILabel>();
		m_This.m_aBtn[(int)MsgBox.eButton.Left ].sprite = m_This.m_aBtn[(int)MsgBox.eButton.Left ].gameObject.transform.Find("sprite" ).GetComponent<UISprite>();

		m_This.m_aBtn[(int)MsgBox.eButton.Middle ].gameObject = obj.transform.Find("box/button_middle" ).gameObject;
		m_This.m_aBtn[(int)MsgBox.eButton.Middle ].label	 = m_This.m_aBtn[(int)MsgBox.eButton.Middle ].gameObject.transform.Find("label" ).GetComponent<UILabel>();
		m_This.m_aBtn[(int)MsgBox.eButton.Middle ].sprite = m_This.m_aBtn[(int)MsgBox.eButton.Left ].gameObject.transform.Find("sprite" ).GetComponent<UISprite>();

        m_This.m_aBtn[(int)MsgBox.eButton.Right ].gameObject = obj.transform.Find("box/button_right" ).gameObject;
        m_This.m_aBtn[(int)MsgBox.eButton.Right ].label		 = m_This.m_aBtn[(int)MsgBox.eButton.Right ].gameObject.transform.Find("label" ).GetComponent<UILabel>();
		m_This.m_aBtn[(int)MsgBox.eButton.Right ].sprite = m_This.m_aBtn[(int)MsgBox.eButton.Left ].gameObject.transform.Find("sprite" ).GetComponent<UISprite>();

		//Bg
		Texture2D tex = (Texture2D)ResourceMgr.Load( "UITexture_Etc", "Black_4x4", eLoadType.AssetBundle );

		// Loads the dark background texture from an asset bundle. If it cannot be loaded, the
		// background keeps its prefab material.
		if(tex != null)
		{
			// A new material on the unlit transparent shader carries the texture. With alpha 0.9
			// the background is slightly see-through.
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));

			if(mat == null)     
			{
				CpDebug.Log("Material is Null");
				return;
			}

			mat.SetTexture("_MainTex", tex);
			m_This.m_Bg.material = mat;
			m_This.m_Bg.color = new Color(m_This.m_Bg.color.r, m_This.m_Bg.color.g, m_This.m_Bg.color.b, 0.9f);
		}


		// The message and all three button labels take the font for the current language, indexed
		// by Main.m_eLanguage's integer value.
		m_This.m_Msg.font = GC_Font.m_aFont[(int)Main.m_eLanguage];   
		m_This.m_aBtn[(int)MsgBox.eButton.Left ].label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
		m_This.m_aBtn[(int)MsgBox.eButton.Middle ].label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
		m_This.m_aBtn[(int)MsgBox.eButton.Right ].label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];

        obj.SetActive(true);

        // The panel starts fully transparent and fades to opaque over 0.2 seconds. _Close later
        // runs the reverse fade.
        obj.GetComponent<UIPanel>().alpha = 0f;
        TweenAlpha.Begin(obj, 0.2f, 1f);


        // At the same time the inner box grows from 0.2 to full scale with ease-out.
        TweenScale ts = TweenScale.Begin(m_This.m_Box, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
        ts.from = new Vector3(0.2f, 0.2f, 0.2f);
        ts.method = UITweener.Method.EaseOut;

        // Holds the height the message takes up. Each case below sets it, and the later layout
        // steps add their margins to it; a type with no case leaves it at 0.
        float fMsgHeight = 0.0f;

        switch (eType)
        {
            case eMsgBoxType.OneButton:
            case eMsgBoxType.TwoButton:
            case eMsgBoxType.OneButtonWithImg:
            case eMsgBoxType.TwoButtonWithImg:
            case eMsgBoxType.Dev:
                {
                    // Plain boxes put the message 40 units below the frame position and measure it
                    // as relative height times label scale. For example, a relative height of 2 at
                    // scale 26 gives 52.
                    Utility.SetTextWithFont(m_This.m_Msg, strMsg, true, true);
                    Vector3 v3POs = m_This.m_Frame.transform.localPosition;
                    v3POs.y -= 40f;
                    v3POs.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3POs;
                    Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
            case eMsgBoxType.UseSp:
                {
                    // SP boxes show the title group with two localized labels. The message is
                    // built from the missing SP times 5: nSpMax 50 and nSp 20 give (50 - 20) * 5 =
                    // 150. The format string receives 5, 1 and that total.
                    var transform = obj.transform.Find("box/title");
                    transform.gameObject.SetActive(true);
                    Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_0").GetComponent<UILabel>(),
                                            KW.Get("STR_MESSAGE_71"), true, true);
					Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_1").GetComponent<UILabel>(),
                                            KW.Get("STR_MSG_SHORTAGE"), true, true);
					int nValue = 5;
                    int nTotalPrice = (User.data.nSpMax - User.data.nSp) * nValue;
                    Utility.SetTextWithFont(m_This.m_Msg, string.Format(KW.Get("STR_MSG_SPMSG"), nValue, 1, nTotalPrice), true, true);

                    var v3Pos = m_This.m_Frame.transform.localPosition;
                    v3Pos.y -= 40f;
                    v3Pos.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3Pos;
					// The label is set to scale 26 before it is measured, so fMsgHeight is the
					// relative height times 26.
					m_This.m_Msg.transform.localScale = new Vector3(26f, 26f, 1f);
					Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
            // Same layout as UseSp. Only the item slot and the buttons differ, later in the
            // layout.
            case eMsgBoxType.BuySp:
                {
                    var transform = obj.transform.Find("box/title");
                    transform.gameObject.SetActive(true);
                    Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_0").GetComponent<UILabel>(),
                                            KW.Get("STR_MESSAGE_71"), true, true);
					Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_1").GetComponent<UILabel>(),
                                            KW.Get("STR_MSG_SHORTAGE"), true, true);
					int nValue = 5;
                    int nTotalPrice = (User.data.nSpMax - User.data.nSp) * nValue;
                    Utility.SetTextWithFont(m_This.m_Msg, string.Format(KW.Get("STR_MSG_SPMSG"), nValue, 1, nTotalPrice), true, true);

                    var v3Pos = m_This.m_Frame.transform.localPosition;
                    v3Pos.y -= 40f;
                    v3Pos.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3Pos;
					m_This.m_Msg.transform.localScale = new Vector3(26f, 26f, 1f);
					Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
            // Same layout as the SP cases, using the AP title key, the AP message key and nApMax -
            // nAp.
            case eMsgBoxType.UseAp:
                {
                    var transform = obj.transform.Find("box/title");
                    transform.gameObject.SetActive(true);
                    Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_0").GetComponent<UILabel>(),
                                            KW.Get("STR_MESSAGE_72"), true, true);
					Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_1").GetComponent<UILabel>(),
                                            KW.Get("STR_MSG_SHORTAGE"), true, true);
					int nValue = 5;
                    int nTotalPrice = (User.data.nApMax - User.data.nAp) * nValue;
                    Utility.SetTextWithFont(m_This.m_Msg, string.Format(KW.Get("STR_MSG_APMSG"), nValue, 1, nTotalPrice), true, true);

                    var v3Pos = m_This.m_Frame.transform.localPosition;
                    v3Pos.y -= 40f;
                    v3Pos.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3Pos;
					m_This.m_Msg.transform.localScale = new Vector3(26f, 26f, 1f);
					Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
            case eMsgBoxType.BuyAp:
                {
                    var transform = obj.transform.Find("box/title");
                    transform.gameObject.SetActive(true);
                    Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_0").GetComponent<UILabel>(),
                                            KW.Get("STR_MESSAGE_72"), true, true);
					Utility.SetTextWithFont(obj.transform.Find("box/title/label_spap_1").GetComponent<UILabel>(),
                                            KW.Get("STR_MSG_SHORTAGE"), true, true);
					int nValue = 5;
                    int nTotalPrice = (User.data.nApMax - User.data.nAp) * nValue;
                    Utility.SetTextWithFont(m_This.m_Msg, string.Format(KW.Get("STR_MSG_APMSG"), nValue, 1, nTotalPrice), true, true);

                    var v3Pos = m_This.m_Frame.transform.localPosition;
                    v3Pos.y -= 40f;
                    v3Pos.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3Pos;
					m_This.m_Msg.transform.localScale = new Vector3(26f, 26f, 1f);
					Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
			case eMsgBoxType.Input:
				{
					// Shows the input field and places the message 100 units below it, with a line
					// width of 550.
					m_This.m_Input.gameObject.SetActive(true);
					m_This.m_Input.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];   
					Utility.SetTextWithFont(m_This.m_Msg, strMsg, true, true);
					m_This.m_Msg.lineWidth = 550;
					Vector3 v3pos = m_This.m_Input.transform.localPosition;
					v3pos.y -= 100.0f;
					v3pos.z = m_This.m_Msg.transform.localPosition.z;
					m_This.m_Msg.transform.localPosition = v3pos;
					// For Input boxes, strItemCode becomes the field's placeholder text unless it
					// is still the "default" sentinel.
					if(strItemCode != "default")
					{
						m_This.m_Input.defaultText = strItemCode;
					}

					// The height here is the input's y scale plus 50, not a measured message
					// height.
					fMsgHeight = m_This.m_Input.transform.localScale.y + 50f;
				}
				break;
            case eMsgBoxType.GuildStore:
            case eMsgBoxType.GuildStoreConfirmItem:
                {
                    // Store boxes hide the title group and measure the message like plain boxes.
                    // UpdateIconInfo places the item slot afterwards.
                    var transform = obj.transform.Find("box/title");
                    transform.gameObject.SetActive(false);
                    Utility.SetTextWithFont(m_This.m_Msg, strMsg, true, true);

                    var v3Pos = m_This.m_Frame.transform.localPosition;
                    v3Pos.y -= 40f;
                    v3Pos.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3Pos;
                    Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
            case eMsgBoxType.Price:
            case eMsgBoxType.UseGem:
                {
                    var transform = obj.transform.Find("box/title");
                    transform.gameObject.SetActive(false);
                    Utility.SetTextWithFont(m_This.m_Msg, strMsg, true, true);


                    Vector3 v3Pos = m_This.m_Frame.transform.localPosition;
                    v3Pos.y -= 40f;
                    v3Pos.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3Pos;
                    Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
            case eMsgBoxType.ConfirmItem:
            case eMsgBoxType.ConfirmItem_TwoBtn:
            case eMsgBoxType.GiftItem:
                {
                    var transform = obj.transform.Find("box/title");
                    transform.gameObject.SetActive(false);
                    Utility.SetTextWithFont(m_This.m_Msg, strMsg, true, true);

                    // 아이템 아이콘 설정
                    m_This.m_SlotItem.UpdateMsgData(strIconCode, eItemGrade);  // ItemTbl데이터로 세팅되지 않음
                    // The icon is first sized to its texture. If that makes it 250 or more wide,
                    // it is scaled to three quarters and the slot gets a 20-unit drop; a 256 by
                    // 256 icon becomes 192 by 192.
                    m_This.m_SlotItem.m_Icon.MakePixelPerfect();
                    float fRatio = 1f;
                    m_This.m_fItem_Correction = 0f;
                    if (m_This.m_SlotItem.m_Icon.transform.localScale.x >= 250f)
                    {
                        fRatio = 0.75f;
                        m_This.m_fItem_Correction = 20f;
                    }
                    Vector3 v3IconScale = m_This.m_SlotItem.m_Icon.transform.localScale;
                    v3IconScale.x *= fRatio;
                    v3IconScale.y *= fRatio;
                    m_This.m_SlotItem.m_Icon.transform.localScale = v3IconScale;

                    // 확인 Msg와 Frame의 높이를 캠페인에서 받은 Icon 스케일과 맞게 설정
                    Vector3 v3Pos = m_This.m_Frame.transform.localPosition;
                    // The message goes below the icon, 60 units plus the icon height under the
                    // frame position; for a 192-tall icon that is 252 below.
                    v3Pos.y -= 60f + m_This.m_SlotItem.m_Icon.transform.localScale.y;
                    v3Pos.z = m_This.m_Msg.transform.localPosition.z;
                    m_This.m_Msg.transform.localPosition = v3Pos;
                    Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
                    fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
                }
                break;
            case 	eMsgBoxType.BuyGem:
				{
		            var transform = obj.transform.Find("box/title");
		            transform.gameObject.SetActive(false);
                    // The "default" sentinel selects a fixed localized message.
                    if (strMsg == "default")
                    {
                        Utility.SetTextWithFont(m_This.m_Msg, KW.Get("STR_MESSAGE_27_13"), true, true);
                    }
                    else
                    {
                        Utility.SetTextWithFont(m_This.m_Msg, strMsg, true, true);
                    }
					Vector3 v3Pos = m_This.m_Frame.transform.localPosition;
					v3Pos.y -= 40f;
					v3Pos.z = m_This.m_Msg.transform.localPosition.z;
					m_This.m_Msg.transform.localPosition = v3Pos;
					Vector3 v3RelativeSize = m_This.m_Msg.relativeSize;
					fMsgHeight = v3RelativeSize.y * m_This.m_Msg.transform.localScale.y;
				}
				break;
			case eMsgBoxType.BattleArenaReward:
				{
					// The message label is hidden and a fixed height of 120 takes its place.
					// strMsg is not displayed; it is used below as the arena table key.
					var transform = obj.transform.Find("box/title");
					transform.gameObject.SetActive(false);

					Vector3 v3Pos = m_This.m_Frame.transform.localPosition;
					v3Pos.y -= 40f;
					v3Pos.z = m_This.m_Msg.transform.localPosition.z;
					m_This.m_Msg.transform.localPosition = v3Pos;
					m_This.m_Msg.gameObject.SetActive(false);
					fMsgHeight = 120f;

					m_This.m_BattlrArenaReward.SetActive(true);
					UILabel RewardValue = m_This.m_BattlrArenaReward.transform.Find("label_reward_value").GetComponent<UILabel>();
					UILabel ArenaGrade = m_This.m_BattlrArenaReward.transform.Find("label_arena_grade").GetComponent<UILabel>();

					UILabel labelTitle = m_This.m_BattlrArenaReward.transform.Find("label_title").GetComponent<UILabel>();
					UILabel labelRewardText0 = m_This.m_BattlrArenaReward.transform.Find("label_reward_text0").GetComponent<UILabel>();
					UILabel labelRewardText1 = m_This.m_BattlrArenaReward.transform.Find("label_reward_text1").GetComponent<UILabel>();

					Utility.SetTextWithFont(labelTitle, KW.Get("STR_MESSAGE_83"), true, true);
					Utility.SetTextWithFont(labelRewardText0, KW.Get("STR_MESSAGE_27_21"), true, true);
					Utility.SetTextWithFont(labelRewardText1, KW.Get("STR_MESSAGE_84"), true, true);

					// If either value label is missing, opening a Dev box fades out this
					// half-built box and clears m_This, and the return skips the rest of the
					// layout.
					if( RewardValue == null || ArenaGrade == null)
					{
						MsgBox.Open(eMsgBoxType.Dev, "BattleArenaReward", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
						return;
					}

					// Looks up strMsg in BArenaTbl. The reward label shows " x " followed by the
					// first reward's value, and the grade label shows the name for the current
					// language. With no matching row, both labels keep their prefab text.
					CBArenaData pTbl = BArenaTbl.GetData( strMsg );

					if(pTbl != null)
					{
						Utility.SetTextWithFont(RewardValue, " x " + pTbl.aReward[0].nValue.ToString(), true, true);
						Utility.SetTextWithFont(ArenaGrade, pTbl.Name[(int)Main.m_eLanguage], true, true);
					}
				}
				break;
        }

        // The order is required. The box position is reset before UpdateTitleAndFrameImg may raise
        // it, the item slot is filled before the frame height reads the icon scale, and the
        // buttons are placed from the final frame height. Open's nItemCnt reaches UpdateIconInfo
        // as its nUserGem parameter.
        UpdateBoxPos(eType);
        UpdateIconInfo(eType, fMsgHeight, strIconCode, eItemGrade, nPrice, nItemCnt, strItemCode);
        UpdateTitleAndFrameImg(eType, fMsgHeight, strTitle);
        m_This.UpdateBtnPos(eType, fMsgHeight);
        m_This.UpdateBtn(eType, LbtnCmd, RbtnCmd, LbtnText, RbtnText);
    }

    /// <summary>
    /// Fills the item slot for the given type and places it below the message or the frame, using
    /// fMsgHeight from Open and the icon's current scale. Types without a case hide the slot, and
    /// the early returns leave it as they found it.
    /// </summary>
    public static void UpdateIconInfo(eMsgBoxType eType, float fMsgHeight, string strIconCode, eGrade eItemGrade, int nPrice, int nUserGem, string strItemCode="")
    {
        switch (eType)
        {
            case eMsgBoxType.UseSp:
                {
                    // Finds the SP potion with the lowest nValueMin. Only a strictly smaller value
                    // replaces the current pick, so on a tie the first one found wins; entries
                    // without table data are skipped.
                    int nAPMinDataIdx = -1;
                    int nMin = int.MaxValue;
                    for (int i = 0; i < User.Item.Count; ++i)
                    {
                        if (User.Item[i].m_Tbl == null) continue;

                        if (User.Item[i].m_Tbl.itemType != eItemType.SpPotion) continue;

                        if (User.Item[i].m_Tbl.nValueMin < nMin)
                        {
                            nMin = User.Item[i].m_Tbl.nValueMin;
                            nAPMinDataIdx = i;
                        }
                    }
                    // With no SP potion owned, the method returns and does not activate the slot.
                    if (nAPMinDataIdx == -1)
                    {
                        return;
                    }
                    if (nAPMinDataIdx < 0 || nAPMinDataIdx >= User.Item.Count)
                    {
                        return;
                    }

                    CItemData item1 = ItemTbl.GetData(User.Item[nAPMinDataIdx].m_Data.wIdx);
                    if (item1 != null)
                    {
                        // Shows the chosen potion with the user's total count of that item index.
                        // The slot sits 20 units plus half the icon height below the message: a
                        // message at -40, a height of 52 and a 100-tall icon put it at -40 - (52 +
                        // 20 + 50) = -162.
                        m_This.m_SlotItem.UpdateMsgData(item1, User.GetItemCount(User.Item[nAPMinDataIdx].m_Data.wIdx));
                        m_This.m_SlotItem.gameObject.SetActive(true);
                        Vector3 v3PosItem = m_This.m_Msg.transform.localPosition;
                        v3PosItem.y -= fMsgHeight + 20f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.5f;
                        m_This.m_SlotItem.transform.localPosition = v3PosItem;
                    }
                    break;
                }

            case eMsgBoxType.BuySp:
                {
                    // Shows the fixed SP_10 item with the user's count of it, whether or not any
                    // is owned.
                    CItemData item1 = ItemTbl.GetData(((ushort)ITEM.SP_10));
                    if (item1 != null)
                    {
                        m_This.m_SlotItem.UpdateMsgData(item1, User.GetItemCount((ushort)ITEM.SP_10));
                        m_This.m_SlotItem.gameObject.SetActive(true);
                        Vector3 v3PosItem = m_This.m_Msg.transform.localPosition;
                        v3PosItem.y -= fMsgHeight + 20f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.5f;
                        m_This.m_SlotItem.transform.localPosition = v3PosItem;
                    }
                    break;
                }
            case eMsgBoxType.UseAp:
                {
                    // The same search as UseSp, over AP potions.
                    int nAPMinDataIdx = -1;
                    int nMin = int.MaxValue;
                    for (int i = 0; i < User.Item.Count; ++i)
                    {
                        if (User.Item[i].m_Tbl == null) continue;

                        if (User.Item[i].m_Tbl.itemType != eItemType.ApPotion) continue;

                        if (User.Item[i].m_Tbl.nValueMin < nMin)
                        {
                            nMin = User.Item[i].m_Tbl.nValueMin;
                            nAPMinDataIdx = i;
                        }
                    }

                    if (nAPMinDataIdx == -1)
                    {
                        return;
                    }
                    if (nAPMinDataIdx < 0 || nAPMinDataIdx >= User.Item.Count)
                    {
                        return;
                    }

                    CItemData item1 = ItemTbl.GetData(User.Item[nAPMinDataIdx].m_Data.wIdx);
                    if (item1 != null)
                    {
                        m_This.m_SlotItem.UpdateMsgData(item1, User.GetItemCount(User.Item[nAPMinDataIdx].m_Data.wIdx));
                        m_This.m_SlotItem.gameObject.SetActive(true);
                        Vector3 v3PosItem = m_This.m_Msg.transform.localPosition;
                        v3PosItem.y -= fMsgHeight + 20f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.5f;
                        m_This.m_SlotItem.transform.localPosition = v3PosItem;
                    }
                    break;
                }
            case eMsgBoxType.BuyAp:
                {
                    CItemData item1 = ItemTbl.GetData(((ushort)ITEM.AP_10));
                    if (item1 != null)
                    {
                        m_This.m_SlotItem.UpdateMsgData(item1, User.GetItemCount((ushort)ITEM.AP_10));
                        m_This.m_SlotItem.gameObject.SetActive(true);
                        Vector3 v3PosItem = m_This.m_Msg.transform.localPosition;
                        v3PosItem.y -= fMsgHeight + 20f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.5f;
                        m_This.m_SlotItem.transform.localPosition = v3PosItem;
                    }
                    break;
                }
            case eMsgBoxType.GuildStore:
            case eMsgBoxType.GuildStoreConfirmItem:
                {
                    // Fills the slot from the icon code and grade and shrinks it to 0.75. The
                    // count label shows the value Open received as nItemCnt.
                    m_This.m_SlotItem.UpdateMsgData(strIconCode, eItemGrade);  // ItemTbl데이터로 세팅되지 않음
                    m_This.m_SlotItem.m_Icon.MakePixelPerfect();
                    m_This.m_SlotItem.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                    m_This.m_SlotItem.gameObject.SetActive(true);

                    m_This.m_SlotItem.m_Count.gameObject.SetActive(true);
                    Utility.SetTextWithFont(m_This.m_SlotItem.m_Count, nUserGem.ToString(), true, true);

                    // Both conditions set the same notice key, so either a cash price or a
                    // subscription store shows it. The check first needs the label and the store
                    // data to exist.
                    if(m_This.m_StoreMsg != null && Store.m_StoreData != null && Main.m_eLanguage == eLanguage.KR )
                    {   
                        // 한국에서만 구매시 유의사항 알림 메시지 출력
						if(Store.m_StoreData.emoney == eMoneyType.Cash)             
						{
                            m_This.m_StoreMsg.text = KW.Get("STR_MESSAGE_27_38");
                            m_This.m_StoreMsg.gameObject.SetActive(true);
						}                                            
                        
                        if(Store.m_StoreData.estore == eStore.Subscrible)
                        {
                            m_This.m_StoreMsg.text = KW.Get ("STR_MESSAGE_27_38");
                            m_This.m_StoreMsg.gameObject.SetActive(true);                            
                        }
                    }

                    // 확인 Msg와 Frame의 높이를 캠페인에서 받은 Icon 스케일과 맞게 설정
                    Vector3 v3Pos = m_This.m_Msg.transform.localPosition;
                    // Because the slot is scaled to 0.75, half the icon height is taken at that
                    // scale: a 100-tall icon adds 37.5 after the 20-unit gap.
                    v3Pos.y -= fMsgHeight + 20f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.75f * 0.5f;
                    m_This.m_SlotItem.transform.localPosition = v3Pos;
                }
                break;

            case eMsgBoxType.Price:
                {
                    // Same as GuildStore, but without the count label.
                    m_This.m_SlotItem.UpdateMsgData(strIconCode, eItemGrade);  // ItemTbl데이터로 세팅되지 않음
                    m_This.m_SlotItem.m_Icon.MakePixelPerfect();
                    m_This.m_SlotItem.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                    m_This.m_SlotItem.gameObject.SetActive(true);

                    if(m_This.m_StoreMsg != null && Store.m_StoreData != null && Main.m_eLanguage == eLanguage.KR )
                    {   
                        // 한국에서만 구매시 유의사항 알림 메시지 출력
						if(Store.m_StoreData.emoney == eMoneyType.Cash)             
						{
                            m_This.m_StoreMsg.text = KW.Get("STR_MESSAGE_27_38");
                            m_This.m_StoreMsg.gameObject.SetActive(true);
						}                                            
                        
                        if(Store.m_StoreData.estore == eStore.Subscrible)
                        {
                            m_This.m_StoreMsg.text = KW.Get ("STR_MESSAGE_27_38");
                            m_This.m_StoreMsg.gameObject.SetActive(true);                            
                        }
                    }

                    // 확인 Msg와 Frame의 높이를 캠페인에서 받은 Icon 스케일과 맞게 설정
                    Vector3 v3Pos = m_This.m_Msg.transform.localPosition;
                    v3Pos.y -= fMsgHeight + 20f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.75f * 0.5f;
                    m_This.m_SlotItem.transform.localPosition = v3Pos;
                }
                break;
            case eMsgBoxType.GiftItem:
                {
                    // A given code is looked up in both the item table and the unit table; if
                    // neither has it, the method logs and returns before placing the slot. An item
                    // row fills the slot with its count, and a unit loads its icon texture by
                    // strIconCode. An empty or "default" code falls back to the icon code and
                    // grade.
                    CItemData pItemData = new CItemData();
                    CUnitData pUnitData = new CUnitData();
                    if(strItemCode != string.Empty && strItemCode != "default")
                    {
                        pItemData = ItemTbl.GetData( strItemCode );
                        pUnitData = UnitTbl.GetData( strItemCode );

                        if(pItemData == null && pUnitData == null)
                        {
                            CpDebug.Log("MsgBox[GiftItem] - Failed Get Item data - Call by DC");
                            return;
                        }

                        if(pItemData != null)
                        {
                            m_This.m_SlotItem.UpdateMsgData(pItemData, nUserGem);
                        }

                        if(pUnitData != null)
                        {
							CpTweenCmd.Texture(m_This.m_SlotItem.m_Icon.gameObject, "UITexture_Icon_Unit", strIconCode, 0f, false, eShader.Alpha);
							m_This.m_SlotItem.m_Icon.gameObject.SetActive(true);
                        }
                        m_This.m_SlotItem.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_This.m_SlotItem.UpdateMsgData(strIconCode, eItemGrade);  // ItemTbl데이터로 세팅되지 않음
                        m_This.m_SlotItem.gameObject.SetActive(true);
                    }

                    // 확인 Msg와 Frame의 높이를 캠페인에서 받은 Icon 스케일과 맞게 설정
                    Vector3 v3Pos = m_This.m_Frame.transform.localPosition;
                    // The slot goes 40 units plus half the icon height below the frame position.
                    // Open has already placed the message below the icon.
                    v3Pos.y -= 40f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.5f;
                    m_This.m_SlotItem.transform.localPosition = v3Pos;
                }
                break;

            case eMsgBoxType.ConfirmItem:
            case eMsgBoxType.ConfirmItem_TwoBtn:
                {
                    // The slot is filled from the item table when the code is not empty, and it is
                    // shown either way.
                    if(strItemCode != string.Empty)
                    {
                        CItemData pItemData = ItemTbl.GetData( strItemCode );
                        if(pItemData != null)
                        {
                            m_This.m_SlotItem.UpdateMsgData(pItemData, nUserGem);
                        }
                    }

                    m_This.m_SlotItem.gameObject.SetActive(true);
                    Vector3 v3PosItem = m_This.m_Frame.transform.localPosition;
                    // The drop combines a quarter of fMsgHeight, half the icon height and the
                    // shrink correction from Open. A height of 52, a 192-tall icon and a
                    // correction of 20 give 13 + 96 + 20 = 129 below the frame.
                    v3PosItem.y -= fMsgHeight * 0.25f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.5f + m_This.m_fItem_Correction;
                    m_This.m_SlotItem.transform.localPosition = v3PosItem;
                }
                break;

            case 	eMsgBoxType.UseGem:
            case 	eMsgBoxType.BuyGem:
                {


					// Both gem types show a fixed gem item with the price and the count from Open.
					// The position is set even when that item is missing from the table.
					CItemData item1 = ItemTbl.GetData( "IGem00000" );

					if(item1 != null)
					{
	                    m_This.m_SlotItem.UpdateMsgData(item1, nPrice, nUserGem);
	                    m_This.m_SlotItem.gameObject.SetActive(true);
					}

	                Vector3 v3PosItem = m_This.m_Msg.transform.localPosition;
	                v3PosItem.y -= fMsgHeight + 20f + m_This.m_SlotItem.m_Icon.transform.localScale.y * 0.5f;
	                m_This.m_SlotItem.transform.localPosition = v3PosItem;
                }
                break;
			case eMsgBoxType.BattleArenaReward:
			{
				// Shows the fixed gem item with nPrice and leaves the slot where the prefab placed
				// it.
				CItemData item1 = ItemTbl.GetData( "IGem00000" );
				if (item1 != null)
				{
					m_This.m_SlotItem.UpdateMsgData(item1, nPrice);
					m_This.m_SlotItem.gameObject.SetActive(true);
				}
			}
				break;

            default:
                m_This.m_SlotItem.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Sets the box's starting y: 0 for the image, SP, AP, gem and arena types, -50 for the plain,
    /// item, store, Dev and input types, and -120 for any other type. UpdateTitleAndFrameImg may
    /// move the box up afterwards, so this must run first.
    /// </summary>
    public static void UpdateBoxPos(eMsgBoxType eType)
    {
        switch (eType)
        {
            case eMsgBoxType.OneButtonWithImg:
            case eMsgBoxType.TwoButtonWithImg:
            case eMsgBoxType.UseSp:
            case eMsgBoxType.BuySp:
            case eMsgBoxType.UseAp:
            case eMsgBoxType.BuyAp:
            case eMsgBoxType.UseGem:
            case eMsgBoxType.BuyGem:
                m_This.m_Box.transform.localPosition = new Vector3(0f, 0f, 0f);
                break;

            case eMsgBoxType.OneButton:
            case eMsgBoxType.TwoButton:
            case eMsgBoxType.Price:
            case eMsgBoxType.ConfirmItem:
            case eMsgBoxType.ConfirmItem_TwoBtn:
            case eMsgBoxType.GiftItem:
            case eMsgBoxType.GuildStore:
		        case eMsgBoxType.GuildStoreConfirmItem:
            case eMsgBoxType.Dev:
                m_This.m_Box.transform.localPosition = new Vector3(0f, -50f, 0f);
                break;
			case eMsgBoxType.BattleArenaReward:
                m_This.m_Box.transform.localPosition = new Vector3(0f, 0f, 0f);
				break;
            case eMsgBoxType.Input:
                m_This.m_Box.transform.localPosition = new Vector3(0f, -50f, 0f);
                break;

            default:
                m_This.m_Box.transform.localPosition = new Vector3(0f, -120f, 0f);
                break;
        }
    }

    /// <summary>
    /// Sets the title, sets the frame height from fMsgHeight plus a margin for each type, sizes the
    /// decoration, and raises the box when the frame is tall. The "default" sentinel in strTitle
    /// hides the title.
    /// </summary>
    public static void UpdateTitleAndFrameImg(eMsgBoxType eType, float fMsgHeight, string strTitle)
    {
        Vector3 v3BgOffset;
        switch (eType)
        {
            case eMsgBoxType.OneButton:
            case eMsgBoxType.TwoButton:
            case eMsgBoxType.OneButtonWithImg:
            case eMsgBoxType.TwoButtonWithImg:
            case eMsgBoxType.Dev:
                if(strTitle == "default")
                {
                    m_This.m_Title.gameObject.SetActive(false);
                }

                else
                {
                    Utility.SetTextWithFont(m_This.m_Title, strTitle, true, true);
                    m_This.m_Title.gameObject.SetActive(true);
                }

                v3BgOffset = m_This.m_Frame.transform.localScale;
                // Plain boxes are the message height plus 160 tall, so a height of 52 gives 212.
                v3BgOffset.y = fMsgHeight + 160f;
                m_This.m_Frame.transform.localScale = v3BgOffset;
                break;
            case eMsgBoxType.Price:
            case eMsgBoxType.ConfirmItem:
            case eMsgBoxType.ConfirmItem_TwoBtn:
            case eMsgBoxType.GiftItem:
            case eMsgBoxType.GuildStore:
            case eMsgBoxType.GuildStoreConfirmItem:
                if(strTitle == "default")
                {
                    m_This.m_Title.gameObject.SetActive(false);
                    m_This.m_FrameDeco.gameObject.SetActive(false);
                }

                else
                {
                    Utility.SetTextWithFont(m_This.m_Title, strTitle, true, true);
                    m_This.m_Title.gameObject.SetActive(true);
                    m_This.m_FrameDeco.gameObject.SetActive(true);
                }

                v3BgOffset = m_This.m_Frame.transform.localScale;
                // Item and store boxes add the icon height: a message of 52, an icon of 192 and a
                // margin of 80 give 324.
                v3BgOffset.y = fMsgHeight + m_This.m_SlotItem.m_Icon.transform.localScale.y + 80f;
                m_This.m_Frame.transform.localScale = v3BgOffset;
                break;
            case eMsgBoxType.UseGem:
                if(strTitle == "default")
                {
                    m_This.m_Title.gameObject.SetActive(false);
                    m_This.m_FrameDeco.gameObject.SetActive(false);
                }

                else
                {
                    Utility.SetTextWithFont(m_This.m_Title, strTitle, true, true);
                    m_This.m_Title.gameObject.SetActive(true);
                    m_This.m_FrameDeco.gameObject.SetActive(true);
                }
                v3BgOffset = m_This.m_Frame.transform.localScale;
                // Same as the item boxes but with a 120-unit margin.
                v3BgOffset.y = fMsgHeight + m_This.m_SlotItem.m_Icon.transform.localScale.y + 120f;
                m_This.m_Frame.transform.localScale = v3BgOffset;
                break;
            case eMsgBoxType.BuyGem:
                {
                    if(strTitle == "default")
                    {
						// A missing BuyGem title is replaced by a localized string that is never
						// displayed. The later "default" check then takes the titled branch, which
						// gives the 140-unit margin and the 40-unit raise of the decoration.
						strTitle = KW.Get("STR_MESSAGE_27_14");
                        m_This.m_Title.gameObject.SetActive(false);
                        m_This.m_FrameDeco.gameObject.SetActive(false);
                    }

                    else
                    {
                        Utility.SetTextWithFont(m_This.m_Title, strTitle, true, true);
                        m_This.m_Title.gameObject.SetActive(true);
                        m_This.m_FrameDeco.gameObject.SetActive(true);
                    }

                    Vector3 v3BgOf = m_This.m_Frame.transform.localScale;
                    v3BgOf.y = fMsgHeight + m_This.m_SlotItem.m_Icon.transform.localScale.y + 120f;
                    m_This.m_Frame.transform.localScale = v3BgOf;
                }
                break;

            case eMsgBoxType.UseSp:
            case eMsgBoxType.BuySp:
            case eMsgBoxType.UseAp:
            case eMsgBoxType.BuyAp:
            case eMsgBoxType.BattleArenaReward:
                {
                    if(strTitle == "default")
                    {
                        m_This.m_Title.gameObject.SetActive(false);
                        // Setting strTitle to empty likewise sends the decoration step below down
                        // its titled branch.
                        strTitle = string.Empty;
                    }

                    else
                    {
                        Utility.SetTextWithFont(m_This.m_Title, strTitle, true, true);
                        m_This.m_Title.gameObject.SetActive(true);
                        // When a title is given, the separate title group that Open showed is
                        // hidden, so only m_Title appears.
                        var title = m_This.transform.Find("box/title");
                        title.gameObject.SetActive(false);
                    }

                    m_This.m_FrameDeco.gameObject.SetActive(true);
                    Vector3 v3BgOf = m_This.m_Frame.transform.localScale;
                    // These types widen the frame by 40 and always show the decoration.
                    v3BgOf.x += 40f;
                    v3BgOf.y = fMsgHeight + m_This.m_SlotItem.m_Icon.transform.localScale.y + 80f;
                    m_This.m_Frame.transform.localScale = v3BgOf;
                }
                break;
            case eMsgBoxType.Input:
                {
                    Vector3 v3BgOf;
                    v3BgOf = new Vector3();
                    if(strTitle == "default")
                    {
                        m_This.m_Title.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_This.m_Title.gameObject.SetActive(true);
                        Utility.SetTextWithFont(m_This.m_Title, strTitle, true, true);
                    }

                    v3BgOf = m_This.m_Frame.transform.localScale;
                    // The input frame is 600 wide and 150 plus fMsgHeight tall. The correction
                    // chosen next is 80 when the message's relative height is 2 or more and 50
                    // otherwise, and it is used right below.
                    v3BgOf.y = 150f + fMsgHeight;
                    v3BgOf.x = 600f;
                    m_This.m_Frame.transform.localScale = v3BgOf;

                    if (m_This.m_Msg.relativeSize.y >= 2.0f) m_This.m_fInputBox_Correction = 80f;
                    else m_This.m_fInputBox_Correction = 50f;
                }
                break;
        }

        // The decoration follows the final frame scale. It is 15 wider, and taller by 100 without
        // a title or by 140 with one, plus the input correction. A frame of 212 gives 312 without
        // a title, or 352 and a 40-unit raise with one.
        Vector3 v3Bg = m_This.m_Frame.transform.localScale;
        if (strTitle == "default")
        {
            v3Bg.y += 100f + m_This.m_fInputBox_Correction;
            v3Bg.x += 15f;
            m_This.m_FrameDeco.transform.localScale = v3Bg;
        }
        else
        {
            v3Bg.y += 140f + m_This.m_fInputBox_Correction;
            v3Bg.x += 15f;
            m_This.m_FrameDeco.transform.localScale = v3Bg;
            Vector3 v3 = m_This.m_FrameDeco.transform.localPosition;
            v3.y += 40f;
            m_This.m_FrameDeco.transform.localPosition = v3;
        }

        // A frame of 350 or more raises the box by the excess; a frame of 420 raises it by 70.
        if (m_This.m_Frame.transform.localScale.y >= 350f)
        {
            float fOffset = m_This.m_Frame.transform.localScale.y - 350f;
            Vector3 v3box = m_This.m_Box.transform.localPosition;
            v3box.y += fOffset;
            m_This.m_Box.transform.localPosition = v3box;
        }

        // Runs last, after the title text is final.
        CpLabel.ResizeLabel_X(m_This.m_Title, 400f);
    }


    /// <summary>
    /// Sets every button's y, shown or hidden, to the frame position minus the frame height plus
    /// m_fButton_Correction. Input boxes instead place the buttons under the message. This must run
    /// after the frame height is final.
    /// </summary>
    public void UpdateBtnPos(eMsgBoxType eType, float fYPos)
    {
        switch (eType)
        {
            case eMsgBoxType.OneButton:
            case eMsgBoxType.OneButtonWithImg:
			case eMsgBoxType.BattleArenaReward:
            case eMsgBoxType.Dev:
                {
                    // One-button and two-button boxes move the message another 40 down, so it ends
                    // 80 below the frame position after Open's 40.
                    Vector3 v3Msg = m_Msg.transform.localPosition;
                    v3Msg.y -= 40f;
                    v3Msg.z = m_Msg.transform.localPosition.z;
                    m_Msg.transform.localPosition = v3Msg;
    
                    for (int i = 0; i < (int)eButton.CNT; ++i)
                    {
                        Vector3 v3Btn = m_aBtn[i].gameObject.transform.localPosition;
                        v3Btn.y = m_Frame.transform.localPosition.y - m_Frame.transform.localScale.y + m_fButton_Correction;
                        m_aBtn[i].gameObject.transform.localPosition = v3Btn;

                        // Each button's collider, when it has one, is set to 1300 by 740 centred
                        // on the button.
                        BoxCollider boxCollider = m_aBtn[i].gameObject.GetComponent<BoxCollider>();
                        if (boxCollider != null)
                        {
                            Vector3 v3Size = boxCollider.size;
                            Vector3 v3Center = boxCollider.center;
                            v3Size.x = 1300f;
                            v3Size.y = 740f;
                            v3Center.x = 0f;
                            v3Center.y = 0f;
                            boxCollider.size = v3Size;
                            boxCollider.center = v3Center;
                        }
                    }
                    break;
                }
            case eMsgBoxType.TwoButton:
            case eMsgBoxType.TwoButtonWithImg:
                {
                    Vector3 v3Msg = m_Msg.transform.localPosition;
                    v3Msg.y -= 40f;
                    v3Msg.z = m_Msg.transform.localPosition.z;
                    m_Msg.transform.localPosition = v3Msg;
    
                    for (int i = 0; i < (int)eButton.CNT; ++i)
                    {
                        Vector3 v3Btn = m_aBtn[i].gameObject.transform.localPosition;
                        v3Btn.y = m_Frame.transform.localPosition.y - m_Frame.transform.localScale.y + m_fButton_Correction;
                        m_aBtn[i].gameObject.transform.localPosition = v3Btn;
                    }
                    break;
                }
            case eMsgBoxType.UseSp:
            case eMsgBoxType.BuySp:
            case eMsgBoxType.UseAp:
            case eMsgBoxType.BuyAp:
            case eMsgBoxType.Price:
            case eMsgBoxType.UseGem:
            case eMsgBoxType.BuyGem:
            case eMsgBoxType.ConfirmItem:
            case eMsgBoxType.ConfirmItem_TwoBtn:
            case eMsgBoxType.GiftItem:
            case eMsgBoxType.GuildStore:
            case eMsgBoxType.GuildStoreConfirmItem:
                {
                    for (int i = 0; i < (int)eButton.CNT; ++i)
                    {
                        Vector3 v3Btn = m_aBtn[i].gameObject.transform.localPosition;
                        v3Btn.y = m_Frame.transform.localPosition.y - m_Frame.transform.localScale.y + m_fButton_Correction;
                        v3Btn.z = m_aBtn[i].gameObject.transform.localPosition.z;
                        m_aBtn[i].gameObject.transform.localPosition = v3Btn;
                    }
                }
                break;
            case eMsgBoxType.Input:
                {
	                float fYPos_temp;
                    float fOffset_Msg = 10f;
                    float fOffset_Btn = 60f;
                    Vector3 v3Input = m_Msg.transform.localPosition;
                    Vector3 v3Relative = m_Msg.relativeSize;
                    // Input buttons go below the message: the message y minus its scaled height, a
                    // 10-unit gap and half of a 60-unit button. A message at -150 with height 52
                    // gives -150 - 52 - 10 - 30 = -242. Left and right then move 30 units outward.
                    fYPos_temp = v3Input.y - v3Relative.y * m_Msg.transform.localScale.y - fOffset_Msg - fOffset_Btn * 0.5f;
                    for (int i = 0; i < (int)eButton.CNT; ++i)
                    {
                        Vector3 v3Btn = m_aBtn[i].gameObject.transform.localPosition;
                        v3Btn.y = fYPos_temp;
                        if(i == 0)
                        {
                            v3Btn.x -= 30;
                        }
                        else if(i == 2)
                        {
                            v3Btn.x += 30;
                        }
                        v3Btn.z = m_aBtn[i].gameObject.transform.localPosition.z;
                        m_aBtn[i].gameObject.transform.localPosition = v3Btn;
                    }
                }
                break;
        }
    }

	/// <summary>
	/// Chooses which buttons show, their commands and their labels. One-button types use only the
	/// middle button, bound to the left command and text. SP, AP and BuyGem boxes force the left
	/// command, and store and price boxes force the left label, while the right button keeps
	/// RbtnCmd. The "default" sentinel selects a localized OK or Cancel.
	/// </summary>
	public void UpdateBtn(eMsgBoxType eType, eCmd LbtnCmd, eCmd RbtnCmd, string LbtnText, string RbtnText)
	{
		switch ( eType )
		{
			case eMsgBoxType.OneButton:
			case eMsgBoxType.OneButtonWithImg:
			case eMsgBoxType.ConfirmItem:
			case eMsgBoxType.BattleArenaReward:
			case eMsgBoxType.GiftItem:
            case eMsgBoxType.GuildStoreConfirmItem:
			case eMsgBoxType.Dev:
			{
				m_aBtn[(int)eButton.Left].gameObject.SetActive(false);
				m_aBtn[(int)eButton.Right].gameObject.SetActive(false);
                m_aBtn[(int)eButton.Middle].gameObject.SetActive(true);
				// The single middle button takes the left command and the left text.
				m_aBtn[(int)eButton.Middle].cmd = LbtnCmd;

				if(LbtnText == "default")
				{
					Utility.SetTextWithFont(m_aBtn[(int)eButton.Middle].label, KW.Get("STR_OK"), true, true);
				}
				else 
				{
					Utility.SetTextWithFont(m_aBtn[(int)eButton.Middle].label, LbtnText, true, true);
				}
			}
				break;
			case eMsgBoxType.TwoButton:
			case eMsgBoxType.TwoButtonWithImg:
            case eMsgBoxType.ConfirmItem_TwoBtn:
			{
                m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
				m_aBtn[(int)eButton.Left].cmd = LbtnCmd;
				if(LbtnText == "default")
				{
					Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("STR_OK"), true, true);
				}
				else 
				{
					Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, LbtnText, true, true);
				}
				m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
				m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
				if(RbtnText == "default")
				{
					Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
				}
				else 
				{
					Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, RbtnText, true, true);
				}
			}
				break;
			case eMsgBoxType.UseSp:
			{
                m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
                // The left button always gets the SP potion command and a fixed label, whatever
                // LbtnCmd was.
                m_aBtn[(int)eButton.Left].cmd = eCmd.UseSpPotion;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("STR_USE"), true, true);

                m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
                m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
			}
				break;
			case eMsgBoxType.BuySp:
			{
                m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
                m_aBtn[(int)eButton.Left].cmd = eCmd.OpenForceItemTab_SP;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("STR_GOBUY"), true, true);
                m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
                m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
			}
				break;
			case eMsgBoxType.UseAp:
			{
                m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
                m_aBtn[(int)eButton.Left].cmd = eCmd.UseApPotion;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("STR_USE"), true, true);
                m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
                m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
			}
				break;
			case eMsgBoxType.BuyAp:
			{
                m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
	            m_aBtn[(int)eButton.Left].cmd = eCmd.OpenForceItemTab_AP;
	            Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("STR_GOBUY"), true, true);
                m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
				m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
				Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
			}
				break;
			case eMsgBoxType.Input:
				{
					m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                    m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
					m_aBtn[(int)eButton.Left].cmd = LbtnCmd;
					if(LbtnText == "default")
					{
						Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("STR_OK"), true, true);
					}
					else 
					{
						Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, LbtnText, true, true);
					}
					m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
					m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
					if(RbtnText == "default")
					{
						Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
					}
					else 
					{
						Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, RbtnText, true, true);
					}

					// The keyboard type follows the left command: a number pad for
					// SendChangeChanel and the default keyboard otherwise.
					switch((eCmd)LbtnCmd)
					{
					case eCmd.SendChangeChanel:
						m_Input.type = UIInput.KeyboardType.NumberPad ;
						break;
					default:
						m_Input.type = UIInput.KeyboardType.Default ;
						break;
					}
				}
				break;
            case eMsgBoxType.Price:
            case eMsgBoxType.UseGem:
            case eMsgBoxType.GuildStore:
                {
                    m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                    m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
                    m_aBtn[(int)eButton.Left].cmd = LbtnCmd;
                    // The left label is a fixed localized key here, and LbtnText is ignored.
                    Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("SRT_INSTANTBUY"), true, true);
                    m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
                    m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
                    Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
                }
                break;
            case eMsgBoxType.BuyGem:
                m_aBtn[(int)eButton.Middle].gameObject.SetActive(false);
                m_aBtn[(int)eButton.Left].gameObject.SetActive(true);
	            // The left button always opens the gem tab, whatever LbtnCmd was.
	            m_aBtn[(int)eButton.Left].cmd = eCmd.OpenForceGemTab;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Left].label, KW.Get("STR_GOBUY"), true, true);
                m_aBtn[(int)eButton.Right].gameObject.SetActive(true);
				m_aBtn[(int)eButton.Right].cmd = RbtnCmd;
                Utility.SetTextWithFont(m_aBtn[(int)eButton.Right].label, KW.Get("STR_CANCLE"), true, true);
				break;
		}
	}

	/// <summary>
	/// Refreshes the box's image through UpdateUI_Img.
	/// </summary>
	public void UpdateUI()
	{
		UpdateUI_Img();
    }

    /// <summary>
    /// Uses the type that Open stored. SP, AP and gem boxes pick one of four images at random, each
    /// with its own x and y offset; every other type hides the image.
    /// </summary>
    public void UpdateUI_Img()
    {
        switch (m_eType)
        {
            case eMsgBoxType.UseSp:
            case eMsgBoxType.BuySp:
            case eMsgBoxType.UseAp:
            case eMsgBoxType.BuyAp:
            case eMsgBoxType.UseGem:
            case eMsgBoxType.BuyGem:
                string strTextureName = string.Empty;
                float fPosX = 0f;
                float fPosY = 0f;

                int nRandIdx = 0;
                // The integer Random.Range excludes its upper bound, so the index is 0 to 3 and
                // each case below can be chosen.
                nRandIdx = UnityEngine.Random.Range(0, 4);
                switch (nRandIdx)
                {
                    case 0: { strTextureName = "Img_message_ch1";
							      fPosX = -90f;
							      break;
							}
                    case 1: { strTextureName = "Img_message_ch2"; 
							      fPosX = -190f;
							      fPosY = 30.0f;
							      break;
							}
                    case 2: { strTextureName = "Img_message_ch3";
							      fPosX = -90f;
							      break;
							}
                    case 3: { strTextureName = "Img_message_ch4";
							      fPosX = -140f;
							      fPosY = 30.0f;
							      break;
							}
                }
                    
                // If the texture fails to load, the image keeps its prefab material and position.
                Texture2D tex = (Texture2D)ResourceMgr.Load( "UITexture_Etc", strTextureName, eLoadType.AssetBundle );

                if(tex != null)
                {
                    Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
        
                    if(mat == null)     
                    {
                        CpDebug.Log("Material is Null");
                        return;
                    }
        
                    mat.SetTexture("_MainTex", tex);
                    m_Img.material = mat;

                    Vector3 v3Pos = m_Img.transform.localPosition;
                    v3Pos.x = fPosX;
                    v3Pos.y = fPosY;
                    m_Img.transform.localPosition = v3Pos;
                }
                break;

            default:
                m_Img.gameObject.SetActive(false);
                break;
        }
    }
	#endregion

	#region Proc Cmd
	/// <summary>
	/// Entry point for a click. The component must be exactly a MsgBox, since a subclass fails the
	/// type check, or nothing happens. CloseMsgBox only closes the box; any other command first
	/// runs through CpCmd.ProcessCmd with the slot's stored values and then closes it. Closing goes
	/// through the instance's _Close, which leaves m_This set until a later Open or Close.
	/// </summary>
	public static void ProcBtnCmd(eButton button, MonoBehaviour component)
	{
		if( component == null || component.GetType() != typeof(MsgBox) )
        {
            return;
        }

		MsgBox box = (MsgBox)component;
		if(box.m_aBtn[(int)button].cmd == eCmd.CloseMsgBox)
		{
			box._Close();
		}

		else
		{
			CpCmd.ProcessCmd( box.m_aBtn[(int)button].cmd, 
			                 box.m_aBtn[(int)button].aCmdValue, 
			                 box.m_aBtn[(int)button].cmdStrValue, 
			                 box.m_aBtn[(int)button].cmdComponent, 
			                 true, 
			                 null );
			box._Close();
		}
	}
	#endregion Proc Cmd

	#region update
	/// <summary>
	/// With bNoDelay the object is destroyed at once. Otherwise it fades to 0 and shrinks to 0.2
	/// over 0.2 seconds, and CpDestroy removes it after 0.4 seconds. It never changes m_This.
	/// </summary>
	public void _Close(bool bNoDelay = false)
	{
		if( bNoDelay )
		{
			Destroy( gameObject );
		}
		else
		{
            TweenAlpha.Begin(gameObject, 0.2f, 0f);

            TweenScale ts = TweenScale.Begin(m_Box, 0.2f, new Vector3(0.2f, 0.2f, 0.2f));
            ts.from = new Vector3(1.0f, 1.0f, 1.0f);
            ts.method = UITweener.Method.EaseOut;

			CpDestroy.Begin( gameObject, 0.4f);
		}
	}

	/// <summary>
	/// Static close that also clears the reference, so bShow turns false at once even while the
	/// fade runs.
	/// </summary>
	public static void Close(bool bNoDelay = false)
	{
		if( m_This == null )
		{
			return;
		}

		m_This._Close(bNoDelay);
		m_This = null;
	}

	/// <summary>
	/// Returns the text typed into the input field, or an empty string when no box is open or it
	/// has no input field.
	/// </summary>
	public static string GetStringLabel()
	{
		string strMsg = string.Empty;

		if( m_This == null )
		{
			return strMsg;
		}

		if(m_This.m_Input == null)
		{
			return strMsg;
		}

		strMsg = m_This.m_Input.text;

		return strMsg;
	}

	#endregion UPDATE

	#region get/set


	/// <summary>
	/// Maps each eButton to its slot's object. Returns null when no box is open or when the type is
	/// CNT.
	/// </summary>
	public static GameObject Getbutton( eButton type )
	{
		if(m_This == null)
		{
			return null;
		}
		switch(type)
		{
			case eButton.Left : return m_This.m_aBtn[0].gameObject;
			case eButton.Right : return m_This.m_aBtn[2].gameObject;
			case eButton.Middle : return m_This.m_aBtn[1].gameObject;
		}

		return null;
	}

	#endregion get/set
}
