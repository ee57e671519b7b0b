/*
 * Keeps game settings in PlayerPrefs and applies them to the engine, sound and user data. Init
 * writes defaults on the first run, detected by a FIRST_GAME key, and otherwise re-applies stored
 * values through Option_Setting. Every change goes through Set_Option, which writes the key named
 * after the option and then performs that option's side effect. Alarm options are written to
 * User.data as well as PlayerPrefs, Get_OptionValue reads them back from User.data, and
 * SendOptionAlramReq reports those fields to the server. Small getters turn stored values into a
 * frame rate and boolean flags for other systems.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class Option
{
	//==========================================
	// 필드
	//==========================================
	
	public enum eOption
	{
		HIGH	= 0,	// 단계 
		MID		= 0x01,
		LOW		= 0x02,
		CNT		= 0x03,
	}

	/// <summary>
	/// Option rows of CpUI_Option. A row's value is its option slot (the index of OptionName and
	/// of the Cmd_OPT_ handlers): the on/off rows take 0 to 10, then GRAPHIC, LANGUAGE, FRAME.
	/// </summary>
	public enum eOptName
	{
		BGSOUND			= 0,
		LEVELALAM		= 1,
		EFFECTSOUND		= 2,
		GUILDALAM		= 3,
		SEAL			= 4,
		WEATHER			= 5,
		SKILLEFFECT		= 6,
		NEWHERO			= 7,
		CHATCAMPSELECT	= 8,
		CHATFILTER		= 9,
		PUSH			= 10,
		GRAPHIC			= 11,
		LANGUAGE		= 12,
		FRAME			= 13,
		CNT				= 14,
	}

	public enum eOptValue { OFF = 0, ON = 1, }

	// Index order of the button and label arrays.
	public enum eOptGraphic { Low = 0, Middle = 1, High = 2, }
	public enum eOptFrame { Unlimited = 0, F60 = 1, F30 = 2, }

	/// <summary>
	/// Layout kinds of CpUI_Option.Update_Info.
	/// </summary>
	public enum eOptInfoUpdateType { TITLE = 1, ON_OFF = 2, TRIPLE = 3, }
	
	/// <summary>
	/// Set by Show from CpUI_Option.Show; IsShow and UpdateUI treat null as the panel being closed.
	/// </summary>
	private static CpUI_Option m_UI	= null;
    
    /// <summary>
    /// Holds the PlayerPrefs key name for each option, indexed by eOptionType value, once
    /// Init_OptionName has run.
    /// </summary>
    private static string[] aOptionName = new string[14];
    
    
    //==========================================
    // 프로퍼티
    //==========================================

    public static string[] OptionName
    {
        get { return aOptionName; }
    }
    //==========================================
    // 메서드
    //==========================================
    
    public static void Init()
    {
        // Names are filled before any setting is applied.
        Init_OptionName();
        
        // GetInt returns 0 for a missing key, so a fresh install takes the first-run branch. That
        // branch stores 1, so later launches re-apply the saved values instead.
        if(0 == PlayerPrefs.GetInt("FIRST_GAME"))
        {
     	// 첫 게임시 
          PlayerPrefs.SetInt("FIRST_GAME", 1);
          Option_Setting( true);
        
        }
        else
        {
     	// 기존 게임설정 반영     
			Option_Setting( false);
      	
   		}       
    
    }
    
    public static void Init_OptionName()
    {
        // The array is allocated here only when it is null. The loop then names each index that
        // equals an eOptionType member and leaves other entries as they were.
        if (null == aOptionName)
		{
			aOptionName = new string[(int)eOptionType.CNT];
		}
		
		for (int i = 0; i < aOptionName.Length; ++i)
		{
			switch (i)
			{
                case (int)eOptionType.OPT_FRAME:
                    aOptionName[i] = "OPT_FRAME";
                    break;
                    
                case (int)eOptionType.OPT_GRAPHIC:
                    aOptionName[i] = "OPT_GRAPHIC";
                    break;
                    
				case (int)eOptionType.OPT_BG:
					aOptionName[i] = "OPT_BG";
					break;

				case (int)eOptionType.OPT_BATTERY:
					aOptionName[i] = "OPT_BATTERY";
					break;

				case (int)eOptionType.OPT_EFX:
					aOptionName[i] = "OPT_EFX";
					break;

				case (int)eOptionType.OPT_EVENT:
					aOptionName[i] = "OPT_EVENT";
					break;

				case (int)eOptionType.OPT_RAID:
					aOptionName[i] = "OPT_RAID";
					break;

				case (int)eOptionType.OPT_BOSS:
					aOptionName[i] = "OPT_BOSS";
					break;

				case (int)eOptionType.OPT_MESSAGE:
					aOptionName[i] = "OPT_MESSAGE";
					break;

				case (int)eOptionType.OPT_BATTLEARENA:
					aOptionName[i] = "OPT_BATTLEARENA";
					break;

				case (int)eOptionType.OPT_WANTED:
					aOptionName[i] = "OPT_WANTED";
					break;                    

				case (int)eOptionType.OPT_LANGUAGE:
					aOptionName[i] = "OPT_LANGUAGE";
					break;
                    
				case (int)eOptionType.OPT_SPECIAL:
					aOptionName[i] = "OPT_SPECIAL";
					break;

				case (int)eOptionType.OPT_BOSS_OPENING_SKIP:
					aOptionName[i] = "OPT_BOSS_OPENING_SKIP";
					break;
                    
			}
		}           
    }
    
    
    
    public static void Option_Setting(bool bFirst)
    {
		//1. 처음 게임을 시작할 경우 옵션 초기화를 한다.
		if (true == bFirst)
		{
			
			// First-run defaults: graphic, battery and frame get 0, language is skipped so
			// Main.m_eLanguage stays as set and no key is written, and every other option gets 1.
			// For example, OPT_BATTERY 0 keeps the screen awake and OPT_BG 1 sets music volume to
			// 0.5.
			for (int i = 0; i < (int)eOptionType.CNT; ++i)
			{
				if ((eOptionType.OPT_GRAPHIC == (eOptionType)i) ||
					(eOptionType.OPT_BATTERY == (eOptionType)i) ||
             		(eOptionType.OPT_FRAME == (eOptionType)i))
				{
					// 그래픽 : 기본  , 배터리 : 끄기
					Set_Option(i, 0);
				}
				else if(eOptionType.OPT_LANGUAGE == (eOptionType)i)
					continue;
				else
					Set_Option(i, 1);
			}
			
			CpUI_Option.UpdateUI();
		}
		//- 게임을 실행하면서 옵션 설정을 바꿀 경우 UI로 부터 값을 가져와 저장
		else
		{
			// Each option is re-applied with its own stored value, which repeats side effects such
			// as volume, sleep timeout and frame rate. The six alarm options are skipped. Any
			// index that Get_OptionValue does not know yields -1, which Set_Option ignores.
			for (int i = 0; i < (int)eOptionType.CNT; ++i)
			{
                // UI 업데이트에서 설정되도록 변경
				if ((eOptionType.OPT_EVENT == (eOptionType)i) ||
					(eOptionType.OPT_RAID == (eOptionType)i) ||
					(eOptionType.OPT_WANTED == (eOptionType)i) ||
		            (eOptionType.OPT_BATTLEARENA == (eOptionType)i) ||
					(eOptionType.OPT_MESSAGE == (eOptionType)i) ||		
                    (eOptionType.OPT_BOSS == (eOptionType)i))
				{
					continue;
				}
				
				Set_Option((int)i, Get_OptionValue((int)i));

			}
		}     
    }    
    
    public static bool IsShow()
    {
     	if(m_UI == null){ return false; }
		return true;
	}

	public static void Show(bool bShow, bool bDestroyImmediately = false)
	{
		// The panel reference comes from CpUI_Option.Show. EndlessDungeonTimer then receives false
		// while the panel is open and true once it closes.
		m_UI = CpUI_Option.Show(bShow, bDestroyImmediately);

        Stage.EndlessDungeonTimer(!bShow);
	}
	public static void Change_Tab(int nValue)
	{
		// The int is cast to the tab enum without a range check before the panel redraws.
		CpUI_Option.m_eTapType = (CpUI_Option.eTapType)nValue;
		CpUI_Option.UpdateUI();
	}
	
	public static void Send_ChangeOption(int nOption, int nValue)
	{
		// The value is applied locally through Set_Option; no packet is sent in this method. The
		// language list is closed and the option panel, tray and current screen are then
		// refreshed.
		Set_Option(nOption, nValue);
		
		// 설정 보드 닫기
		CpUI_Option.ShowLanguageList(false);
		
		// UI  갱신
		CpUI_Option.UpdateUI();
        CpUI_TrayUserInfo.UpdateUI_UserInfo();
        // Only the Lobby and Battle states need an extra refresh; other states skip this step.
        switch (UIMgr.CurUIState)
		{
            case eUI.Lobby:
                CpUI_LobbyEx.UpdateKW();
                break;
			case eUI.Battle:
				Stage.UpdateUI_Battle();
                CpUI_Battle.UpdateUI_KW();
				break;
		}
	}
	
	
	public static void Show_LanguageList()
	{
		CpUI_Option.ShowLanguageList(true);
	}
    private static void Set_Option(int nOption,int nValue)
    {
        // Each case writes its PlayerPrefs key first and then applies the value.
        switch (nOption)
		{
            
            case (int)eOptionType.OPT_FRAME:
            {
                PlayerPrefs.SetInt("OPT_FRAME", nValue);
                // GetFrameRate reads the key just written, so this line must follow the SetInt
                // call.
                Application.targetFrameRate = GetFrameRate();
                break;
            }  
            case (int)eOptionType.OPT_GRAPHIC:
            {
                PlayerPrefs.SetInt("OPT_GRAPHIC", nValue);
                // Shadows change immediately only while the battle option panel is showing;
                // otherwise only the stored value changes.
                if (CpUI_BattleOption.IsShow())
                    Stage.SetShadowOption(nValue);
                break;
            }
            
			case (int)eOptionType.OPT_BG:
			{
				PlayerPrefs.SetInt("OPT_BG", nValue);
				// 0 mutes the music; any other value gives volume 0.5.
				if(nValue == 0)
					SoundMgr.VolumeBGM(0.0f);
				else
					SoundMgr.VolumeBGM(0.5f);
					
				break;
			}
			case (int)eOptionType.OPT_BATTERY:
			{
				PlayerPrefs.SetInt("OPT_BATTERY", nValue);
				// 0 keeps the screen awake, and any other value hands sleep back to the system
				// setting.
				if(nValue == 0)
					Screen.sleepTimeout = SleepTimeout.NeverSleep;
				else
					Screen.sleepTimeout = SleepTimeout.SystemSetting;
				
				break;
			}
			case (int)eOptionType.OPT_EFX:
			{
				PlayerPrefs.SetInt("OPT_EFX", nValue);
				if(nValue == 0)
					SoundMgr.VolumeEffect(0.0f);
				else
					SoundMgr.VolumeEffect(0.5f);
					
				break;
			}
			
			case (int)eOptionType.OPT_LANGUAGE:
			{

				// Language is held in Main.m_eLanguage and is also saved, so Get_OptionValue
				// returns the in-memory value.
				Main.m_eLanguage = (eLanguage)nValue;
				PlayerPrefs.SetInt("OPT_LANGUAGE", (int)Main.m_eLanguage);
				break;
			}
			
			case (int)eOptionType.OPT_EVENT:
			{
				PlayerPrefs.SetInt("OPT_EVENT", nValue);
				// Alarm values are truncated to a byte and kept in User.data, which is what
				// SendOptionAlramReq sends.
				User.data.byAlarm_Event = (byte)nValue;
				
				break;
			}
			case (int)eOptionType.OPT_RAID:
			{
				PlayerPrefs.SetInt("OPT_RAID", nValue);
				User.data.byAlarm_Raid = (byte)nValue;
				
				break;
			}
			case (int)eOptionType.OPT_BOSS:
			{
				PlayerPrefs.SetInt("OPT_BOSS", nValue);
				User.data.byAlarm_BattleRoom = (byte)nValue;
				
				break;
			}
			case (int)eOptionType.OPT_MESSAGE:
			{
				PlayerPrefs.SetInt("OPT_MESSAGE", nValue);
				User.data.byAlarm_Note = (byte)nValue;
				
				break;
			}
			case (int)eOptionType.OPT_BATTLEARENA:
			{
				PlayerPrefs.SetInt("OPT_BATTLEARENA", nValue);
				User.data.byAlarm_Battle = (byte)nValue;
				
				break;
			}
			case (int)eOptionType.OPT_WANTED:
			{
				PlayerPrefs.SetInt("OPT_WANTED", nValue);
				User.data.byAlarm_Wanted = (byte)nValue;
				
				break;
			}
            case (int)eOptionType.OPT_SPECIAL:
            {
                PlayerPrefs.SetInt("OPT_SPECIAL", nValue);

                break;
            }
            case (int)eOptionType.OPT_BOSS_OPENING_SKIP:
            {
                PlayerPrefs.SetInt("OPT_BOSS_OPENING_SKIP", nValue);

                break;
            }
            // An index that matches no option is ignored.
            default:
                break;
        }
    }
	
	public static int Get_OptionValue(int nOption)
	{
		// PlayerPrefs-backed options return 0 when their key is missing. Alarm options come from
		// User.data and language comes from Main.m_eLanguage.
		switch((eOptionType)nOption)
		{
            case eOptionType.OPT_FRAME:
                return PlayerPrefs.GetInt("OPT_FRAME");

            case eOptionType.OPT_GRAPHIC:
	            return PlayerPrefs.GetInt("OPT_GRAPHIC");
	            
            case eOptionType.OPT_BG:
                return PlayerPrefs.GetInt("OPT_BG");
                
            case eOptionType.OPT_BATTERY:
                return PlayerPrefs.GetInt("OPT_BATTERY");
                
            case eOptionType.OPT_EFX:
                return PlayerPrefs.GetInt("OPT_EFX");
                
            case eOptionType.OPT_EVENT:
                return User.data.byAlarm_Event;
                
            case eOptionType.OPT_RAID:
                return User.data.byAlarm_Raid;
                
            case eOptionType.OPT_BOSS:
                return User.data.byAlarm_BattleRoom;
                
            case eOptionType.OPT_MESSAGE:
                return User.data.byAlarm_Note;
                
            case eOptionType.OPT_BATTLEARENA:
                return User.data.byAlarm_Battle;
                
            case eOptionType.OPT_WANTED:
                return User.data.byAlarm_Wanted;
                 
            case eOptionType.OPT_LANGUAGE:
	            return (int)Main.m_eLanguage;
                
            case eOptionType.OPT_SPECIAL:
                return PlayerPrefs.GetInt("OPT_SPECIAL");

            case eOptionType.OPT_BOSS_OPENING_SKIP:
                return PlayerPrefs.GetInt("OPT_BOSS_OPENING_SKIP");
      
			
		}

		// -1 marks an index that matches no option.
		return -1;
	}
    
    
	public static void UpdateUI()
	{
		if(m_UI == null)
			return;    
    }


    public static void Set_AllAlramEvent()
    {
    }

	public static void SendOptionAlramReq()
	{
		CpDebug.Log("Send Alram Option");

		// Request field names differ from the User.data names. byJenia takes byAlarm_Battle
		// (OPT_BATTLEARENA), byBoss takes byAlarm_BattleRoom (OPT_BOSS), and byGift comes from
		// byAlarm_Gift, which no option in this class writes.
		USER_EVENTALRAM_REQ_C_TO_S	send = new USER_EVENTALRAM_REQ_C_TO_S(true);

		send.byEvent = User.data.byAlarm_Event;
		send.byRaid = User.data.byAlarm_Raid;
		send.byGift = User.data.byAlarm_Gift;
		send.byJenia = User.data.byAlarm_Battle;
		send.byBoss = User.data.byAlarm_BattleRoom;
		send.byNote = User.data.byAlarm_Note;
		send.byWanted = User.data.byAlarm_Wanted;

		Net.Send(LINE.GAME, MSGT.USER, (byte)Msg.MSG_USER_EVENTALARM_REQ, send);
	}
    
    public static int GetFrameRate()
    {
        // The stored OPT_FRAME value is mapped through eOptionFrameValue to an eFrameType rate. A
        // value matching none of the three cases keeps the HIGH rate.
        int nFrame = (int)eFrameType.HIGH;
         int nOption = Get_OptionValue( (int)eOptionType.OPT_FRAME);
         switch( (eOptionFrameValue)nOption)
        {
  		    	 
            case eOptionFrameValue.HIGH:
                 nFrame = (int)eFrameType.HIGH; break;
            
            case eOptionFrameValue.MID:
                 nFrame = (int)eFrameType.MID;    break;
                 
            case eOptionFrameValue.LOW:
                nFrame = (int)eFrameType.LOW;     break;
        }
        return nFrame;
    }
    public static bool GetSpecialSkill()
    {
		int nOption = Get_OptionValue( (int)eOptionType.OPT_SPECIAL);
        // The result is false only when the stored value equals eOptionFrameValue.HIGH, and true
        // for every other value, including -1.
        if ( nOption == (int)eOptionFrameValue.HIGH)
            return false;
        
        return true;
    }

    public static int GetGraphicType()
    {
        return Get_OptionValue((int)eOptionType.OPT_GRAPHIC);
    }

    public static bool GetBossOpeningSkip()
    {
        int nOption = Get_OptionValue((int)eOptionType.OPT_BOSS_OPENING_SKIP);
        // The result is true only when the stored value equals eOptionFrameValue.HIGH.
        return nOption == (int)eOptionFrameValue.HIGH ? true : false;
    }
}
