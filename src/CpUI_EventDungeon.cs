/*
 * Drives the event dungeon screen: choosing one of several dungeons, stepping through its three
 * floors (indices 0 to 2), and showing the stage power and enemy icons for the chosen floor. The
 * selected dungeon, floor, stage table and last touch time are kept as statics on EventDungeonMgr,
 * so they survive when this screen is closed and shown again. The player's progress per dungeon,
 * User.data.byEventDungeon, is read as a count of cleared floors: floor index k can be entered
 * when progress >= k and counts as cleared when progress > k. Button handlers change the floor or
 * dungeon first, then refresh the labels, enemy info, clear mark and slide animation.
 */
using UnityEngine;

public class CpUI_EventDungeon : MonoBehaviour
{
	public UILabel m_ulTextLabyrinthEnterReady;
	public UILabel m_ulTextPower;
	public UILabel m_ulTextEnemyInfo;

	public UILabel m_ulPower;

	public UILabel m_ulSliderFloor;
	public UILabel m_ulPrevFloor;
	public UILabel m_ulSelectFloor;
	public UILabel m_ulNextFloor;
	public UILabel m_ulDungeonName;

	public UITexture m_utEnterMark;
	public UITexture m_utClearMark;
	public UISprite m_usEnter;

	public CpUI_EventDungeon_Slot[] m_aDungeonListItem;
	public CpUI_Labyrinth_UnitIcon[] m_aUnitIcon;

	public UIPanel m_upMenuDungeonSelect;
	public UIPanel m_upMenuFloorSelectAndInfo;

	/// <summary>
	/// Handle to the one live instance; set when the screen is instantiated and cleared as soon as
	/// it is hidden.
	/// </summary>
	public static CpUI_EventDungeon m_This = null;

	/// <summary>
	/// Left is used when moving to the previous floor, Right when moving to the next one.
	/// </summary>
	enum eSliderMoveDirectrion
	{
		Right = 0,
		Left,
	}

	/// <summary>
	/// Creates the screen on the first show, then refreshes it on every show. The order matters:
	/// the floor must be clamped before the labels use it, and SetKWLabel must run before
	/// Update_UI, which copies the dungeon name from the list item label. Init_TexturePos must run
	/// after the text it lines up against is set. Hiding fades and then destroys the object; it
	/// always returns null.
	/// </summary>
	public static CpUI_EventDungeon Show(bool bShow)
	{
		var go = default(GameObject);
		if (bShow)
		{
			if (null == m_This)
			{
				go = ResourceMgr.Instantiate("UI", "EventDungeon", eLoadType.AssetBundle);
				m_This = go.GetComponent<CpUI_EventDungeon>();

				// Parents under the shared clipping root and resets the local transform so the
				// prefab appears at its authored layout.
				go.transform.parent			= UIMgr.UIClipping.transform;
				go.transform.localPosition	= new Vector3(0, 0, 0);
				go.transform.localScale		= new Vector3(1, 1, 1);
				
				UIMgr.AdjustUISize(go);
			}

			m_This.Init_DungeonFloorInfo();
			m_This.Set_FloorLabel(EventDungeonMgr.m_nCurFloor);
			m_This.SetKWLabel();
			m_This.Update_UI();
			m_This.Init_TexturePos();
			m_This.SetEnemyInfoFromStageTbl();
		}
		else
		{
			if (null == m_This)
				return null;

			CpTweenCmd.Alpha(m_This.gameObject,							0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_This.m_upMenuDungeonSelect.gameObject,	0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_This.m_upMenuFloorSelectAndInfo.gameObject,	0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			// Destroy is delayed to 0.4s so the 0.3s fades can finish; m_This is cleared right
			// away, so a Show during the fade builds a fresh instance.
			CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);

			m_This = null;
			return null;
		}
		return m_This;
	}

	/// <summary>
	/// Debounce shared by every button: a touch is accepted only if more than 0.45s has passed
	/// since the last accepted one, and only accepted touches reset the timer. Example: accepted at
	/// 10.0, a touch at 10.3 is rejected, a touch at 10.5 is accepted and stores 10.5.
	/// </summary>
	private bool CanTouchTime()
	{
		if (EventDungeonMgr.m_fTouchTime + 0.45f < Time.time)
		{
			EventDungeonMgr.m_fTouchTime = Time.time;
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Called by a list slot through SendMessage with the slot's index. Picking the dungeon that is
	/// already selected still uses up the debounce window but changes nothing; otherwise the floor
	/// jumps to the player's progress in the new dungeon.
	/// </summary>
	public void BtnDownAndSelectDungeon(int nDungeonKind)
	{
		if(!CanTouchTime())
		{
			return;
		}

		if (EventDungeonMgr.m_nCurDungeonType == nDungeonKind)
			return;

		SoundMgr.PlayUIEffectSound("asnd_ObjectSelect", 0, 1.0f, -1f, eLoadType.AssetBundle);
		EventDungeonMgr.m_nCurDungeonType = nDungeonKind;
		SetFloorFromUserData();
		Set_FloorLabel(EventDungeonMgr.m_nCurFloor);
		SetEnemyInfoFromStageTbl();

		Update_UI();
	}

	/// <summary>
	/// Puts the player on their furthest reachable floor, capped at the last floor index 2.
	/// Example: progress 1 gives floor 1; progress 3 (all cleared) gives floor 2.
	/// </summary>
	public void SetFloorFromUserData()
	{
		EventDungeonMgr.m_nCurFloor = User.data.byEventDungeon[EventDungeonMgr.m_nCurDungeonType];

		if (EventDungeonMgr.m_nCurFloor > 2)
			EventDungeonMgr.m_nCurFloor = 2;
	}

	public void BtnDownPrevFloor()
	{
		if(!CanTouchTime())
		{
			return;
		}

		// The click sound plays even when the floor is already 0 and no move happens.
		SoundMgr.PlayUIEffectSound("asnd_ObjectSelect", 0, 1.0f, -1f, eLoadType.AssetBundle);
		if (CanMovePrevFloor())
		{
			EventDungeonMgr.m_nCurFloor--;
			// The label text must be rewritten before SliderMoveFloorLabel, which animates the
			// labels in from the positions the old text held.
			Set_FloorLabel(EventDungeonMgr.m_nCurFloor);
            
			SetEnemyInfoFromStageTbl();
			SetClearMark();
			SliderMoveFloorLabel(eSliderMoveDirectrion.Left);
		}
	}

	private bool CanMovePrevFloor()
	{
		if (EventDungeonMgr.m_nCurFloor > 0)
			return true;

		return false;
	}

	public void BtnDownNextFloor()
	{
		if(!CanTouchTime())
		{
			return;
		}

		// As with the previous button, the sound plays even at the last floor.
		SoundMgr.PlayUIEffectSound("asnd_ObjectSelect", 0, 1.0f, -1f, eLoadType.AssetBundle);
		if (CanMoveNextFloor())
		{
			EventDungeonMgr.m_nCurFloor++;
			Set_FloorLabel(EventDungeonMgr.m_nCurFloor);

			SetEnemyInfoFromStageTbl();
			SetClearMark();
			SliderMoveFloorLabel(eSliderMoveDirectrion.Right);
		}
	}

	private bool CanMoveNextFloor()
	{
		if (EventDungeonMgr.m_nCurFloor < 2)
			return true;

		return false;
	}

	/// <summary>
	/// Animates the three floor labels after m_nCurFloor has changed and Set_FloorLabel has written
	/// the new text. Each label is moved to where its old text was and tweened back to its slot.
	/// m_ulSliderFloor is a fourth label that shows the text leaving the view and slides it off.
	/// Example, Left from floor 1 to 0: the select label (now "1") starts at the prev position, and
	/// the slider shows the old next floor (0 + 3) and slides to the next-next position.
	/// </summary>
	private void SliderMoveFloorLabel(eSliderMoveDirectrion nDirection)
	{
		if(nDirection == eSliderMoveDirectrion.Left)
		{
			m_ulSelectFloor.gameObject.transform.localPosition	= EventDungeonMgr.m_PrevFloorTextPosition;

			m_ulNextFloor.gameObject.transform.localPosition	= EventDungeonMgr.m_SelectFloorTextPosition;

			CpTweenCmd.Position(m_ulSelectFloor.gameObject, 0.4f, EventDungeonMgr.m_SelectFloorTextPosition);
			CpTweenCmd.Position(m_ulNextFloor.gameObject,	0.4f, EventDungeonMgr.m_NextFloorTextPosition);	

			m_ulSelectFloor.transform.localScale = EventDungeonMgr.m_NormalFloorTextSize;
			CpTweenCmd.Scale(m_ulSelectFloor.gameObject, 0.4f, EventDungeonMgr.m_SelectFloorTextSize);
			m_ulNextFloor.transform.localScale = EventDungeonMgr.m_SelectFloorTextSize;
			CpTweenCmd.Scale(m_ulNextFloor.gameObject, 0.4f, EventDungeonMgr.m_NormalFloorTextSize);

			// The outgoing label is floor index m_nCurFloor + 2 and is greyed out if progress has
			// not reached it.
			if(User.data.byEventDungeon[EventDungeonMgr.m_nCurDungeonType] < EventDungeonMgr.m_nCurFloor + 2)
			{
				m_ulSliderFloor.color = EventDungeonMgr.m_InActiveColor;
			}
			else
			{
				m_ulSliderFloor.color = EventDungeonMgr.m_ActiveColor;
			}

			// A prev label only exists above floor 0, so it slides in from its show position and
			// turns on after 0.2s.
			if(EventDungeonMgr.m_nCurFloor != 0)
			{
				m_ulPrevFloor.gameObject.transform.localPosition = EventDungeonMgr.m_ShowPrevFloorTextPosition;
				CpTweenCmd.Position(m_ulPrevFloor.gameObject, 0.23f, EventDungeonMgr.m_PrevFloorTextPosition);
				m_ulPrevFloor.gameObject.SetActive(false);
				CpTweenCmd.Active(gameObject, m_ulPrevFloor.gameObject, true, 0.2f);
			}

			// Coming from floor 2 there was no next label to slide out, so the slider is only used
			// when landing on floor 0.
			if(EventDungeonMgr.m_nCurFloor != 1)
			{
				m_ulSliderFloor.gameObject.SetActive(true);
				m_ulSliderFloor.gameObject.transform.localPosition	= EventDungeonMgr.m_NextFloorTextPosition;
				// The display text is one-based, so index m_nCurFloor + 2 is shown as m_nCurFloor
				// + 3.
				Utility.SetTextWithFont(m_ulSliderFloor,string.Format(KW.Get("STR_LABYRINTH11"), EventDungeonMgr.m_nCurFloor+3) ,true,true);
				
				CpTweenCmd.Position(m_ulSliderFloor.gameObject, 0.5f,	EventDungeonMgr.m_NextNextFloorTextPosition);
				CpTweenCmd.Active(gameObject, m_ulSliderFloor.gameObject, false, 0.15f);	
			}
		}
		else if(nDirection == eSliderMoveDirectrion.Right)
		{
			m_ulPrevFloor.gameObject.transform.localPosition	= EventDungeonMgr.m_SelectFloorTextPosition;

			m_ulSelectFloor.gameObject.transform.localPosition	= EventDungeonMgr.m_NextFloorTextPosition;

			CpTweenCmd.Position(m_ulPrevFloor.gameObject,	0.4f, EventDungeonMgr.m_PrevFloorTextPosition);
			CpTweenCmd.Position(m_ulSelectFloor.gameObject,	0.4f, EventDungeonMgr.m_SelectFloorTextPosition);

			m_ulSelectFloor.transform.localScale = EventDungeonMgr.m_NormalFloorTextSize;
			CpTweenCmd.Scale(m_ulSelectFloor.gameObject, 0.4f, EventDungeonMgr.m_SelectFloorTextSize);
			m_ulPrevFloor.transform.localScale = EventDungeonMgr.m_SelectFloorTextSize;
			CpTweenCmd.Scale(m_ulPrevFloor.gameObject, 0.4f, EventDungeonMgr.m_NormalFloorTextSize);

			// The outgoing label here is the old prev floor, index m_nCurFloor - 2, greyed out if
			// progress has not reached it.
			if(User.data.byEventDungeon[EventDungeonMgr.m_nCurDungeonType] < EventDungeonMgr.m_nCurFloor - 2)
			{
				m_ulSliderFloor.color = EventDungeonMgr.m_InActiveColor;
			}
			else
			{
				m_ulSliderFloor.color = EventDungeonMgr.m_ActiveColor;
			}

			// Coming from floor 0 there was no prev label, so the slider is only used when landing
			// on floor 2; it shows display number m_nCurFloor - 1.
			if(EventDungeonMgr.m_nCurFloor != 1)
			{
				m_ulSliderFloor.gameObject.SetActive(true);
				m_ulSliderFloor.gameObject.transform.localPosition	= EventDungeonMgr.m_PrevFloorTextPosition;
				Utility.SetTextWithFont(m_ulSliderFloor, string.Format(KW.Get("STR_LABYRINTH11"), EventDungeonMgr.m_nCurFloor-1) ,true,true);

				CpTweenCmd.Position(m_ulSliderFloor.gameObject, 0.5f,	EventDungeonMgr.m_PrevPrevFloorTextPosition);
				CpTweenCmd.Active(gameObject, m_ulSliderFloor.gameObject, false, 0.15f);	
			}

			// A next label only exists below floor 2, so it slides in and turns on after 0.2s.
			if(EventDungeonMgr.m_nCurFloor != 2)
			{
				m_ulNextFloor.gameObject.transform.localPosition	= EventDungeonMgr.m_ShowNextFloorTextPosition;
				CpTweenCmd.Position(m_ulNextFloor.gameObject, 0.23f, EventDungeonMgr.m_NextFloorTextPosition);
				m_ulNextFloor.gameObject.SetActive(false);
				CpTweenCmd.Active(gameObject, m_ulNextFloor.gameObject, true, 0.2f);
			}
		}
	}

	/// <summary>
	/// Labels show one-based floor numbers for the previous, current and next floor, and all read
	/// m_nCurFloor. Callers pass that same value as nFloor, which decides only which side labels
	/// are visible.
	/// </summary>
	private void Set_FloorLabel(int nFloor)
	{
		Utility.SetTextWithFont(m_ulPrevFloor, 	string.Format(KW.Get("STR_EVENTDG_FLOOW00"), EventDungeonMgr.m_nCurFloor), 		true, true);
		Utility.SetTextWithFont(m_ulSelectFloor,string.Format(KW.Get("STR_EVENTDG_FLOOW00"), EventDungeonMgr.m_nCurFloor+1), 	true, true);
		Utility.SetTextWithFont(m_ulNextFloor, 	string.Format(KW.Get("STR_EVENTDG_FLOOW00"), EventDungeonMgr.m_nCurFloor+2), 	true, true);

		m_ulSelectFloor.transform.localScale = new Vector3(57f, 58f, 1f);

		// Progress minus current floor decides the colours. Example: progress 1 on floor 1 gives
		// 0, so prev and current look reachable and next is greyed; progress 0 on floor 2 gives
		// -2, so all three are greyed.
		int	nRetFloor	= User.data.byEventDungeon[EventDungeonMgr.m_nCurDungeonType] - EventDungeonMgr.m_nCurFloor;

		if(nRetFloor > 0)
		{
			m_ulPrevFloor.color		= EventDungeonMgr.m_ActiveColor;
			m_ulSelectFloor.color	= EventDungeonMgr.m_SelectColor;
			m_ulNextFloor.color		= EventDungeonMgr.m_ActiveColor;
		}
		else if(nRetFloor == 0)
		{
			m_ulPrevFloor.color		= EventDungeonMgr.m_ActiveColor;
			m_ulSelectFloor.color	= EventDungeonMgr.m_SelectColor;
			m_ulNextFloor.color		= EventDungeonMgr.m_InActiveColor;
		}
		else if(nRetFloor == -1)
		{
			m_ulPrevFloor.color		= EventDungeonMgr.m_ActiveColor;
			m_ulSelectFloor.color	= EventDungeonMgr.m_InActiveColor;
			m_ulNextFloor.color		= EventDungeonMgr.m_InActiveColor;
		}
		else if(nRetFloor <= -2)
		{
			m_ulPrevFloor.color		= EventDungeonMgr.m_InActiveColor;
			m_ulSelectFloor.color	= EventDungeonMgr.m_InActiveColor;
			m_ulNextFloor.color		= EventDungeonMgr.m_InActiveColor;
		}
		

		// Floor 0 has no previous floor and floor 2 has no next, so those labels are hidden; the
		// delayed Active call turns them off again after any slide-in tween.
		if (nFloor == 0)
		{
			m_ulNextFloor.gameObject.SetActive(true);
			m_ulPrevFloor.gameObject.SetActive(false);
			CpTweenCmd.Active(gameObject, m_ulPrevFloor.gameObject, false, 0.2f);
		}
		else if (nFloor == 2)
		{
			m_ulPrevFloor.gameObject.SetActive(true);
			m_ulNextFloor.gameObject.SetActive(false);
			CpTweenCmd.Active(gameObject, m_ulNextFloor.gameObject, false, 0.2f);
		}
		else
		{
			m_ulPrevFloor.gameObject.SetActive(true);
			m_ulNextFloor.gameObject.SetActive(true);
		}
	}

	private void SetTexturePosAutoPos()
	{
	}

	private void Init_TexturePos()
	{
		CpLabel.SetTexturePosFromLabel_Auto(CpLabel.eSortType.LEFT, m_ulTextLabyrinthEnterReady, m_utEnterMark, 5);
	}

	/// <summary>
	/// On the first show in a session the first dungeon is selected and the floor comes from saved
	/// progress. Later shows keep the remembered dungeon and floor, and only clamp the floor to 2.
	/// </summary>
	private void Init_DungeonFloorInfo()
	{
		if(EventDungeonMgr.m_bFirstEnter)
		{
			EventDungeonMgr.m_bFirstEnter = false;
			EventDungeonMgr.m_nCurDungeonType	= 0;
			SetFloorFromUserData();
		}
		else
		{
			if (EventDungeonMgr.m_nCurFloor > 2)
				EventDungeonMgr.m_nCurFloor = 2;
		}
	}

	private void Init_Arrow()
	{
		for (int i = 0; i < m_aDungeonListItem.Length; ++i)
		{
			m_aDungeonListItem[i].m_utSelectArrow.gameObject.SetActive(false);
		}
	}

	private void Init_SelectBackGround()
	{
		for (int i = 0; i < m_aDungeonListItem.Length; ++i)
		{
			m_aDungeonListItem[i].SetSelectBackGround(false);
		}
	}

	/// <summary>
	/// Clears the arrow and highlight on every slot, then marks only the selected one.
	/// m_nCurDungeonType must be a valid index into m_aDungeonListItem.
	/// </summary>
	private void Update_UI()
	{
		Init_Arrow();
		Init_SelectBackGround();

		m_aDungeonListItem[EventDungeonMgr.m_nCurDungeonType].m_utSelectArrow.gameObject.SetActive(true);
		m_aDungeonListItem[EventDungeonMgr.m_nCurDungeonType].SetSelectBackGround();
        
		// Copies the text already set on the slot label, so the slot names must be set first
		// (SetKWLabel).
		Utility.SetTextWithFont(m_ulDungeonName,m_aDungeonListItem[EventDungeonMgr.m_nCurDungeonType].m_ulDungeonName.text,true,true);

		SetTexturePosAutoPos();
		SetClearMark();
	}

	private void SetMemberTexturePos()
	{
		for(int i=0; i<m_aDungeonListItem.Length; ++i)
		{
		}
	}

	private void SetKWLabel()
	{
		//--- 메시지
		Utility.SetTextWithFont(
			m_ulTextLabyrinthEnterReady,
			KW.Get("STR_MESSAGE_45"),
			true,
			true);

		//--- attack 강도
		Utility.SetTextWithFont(
			m_ulTextPower,
			KW.Get("STR_POWER_00"),
			true, true);

		//--- 상세설명
		Utility.SetTextWithFont(
			m_ulTextEnemyInfo,
			KW.Get("STR_STAGEINFO_00"),
			true, true);

		// Needs at least five slots; slots 3 and 4 reuse the names of slots 0 and 1.
		Utility.SetTextWithFont(m_aDungeonListItem[0].m_ulDungeonName, KW.Get("STR_EVENTDG_DGNAME00"),	true, true);
		Utility.SetTextWithFont(m_aDungeonListItem[1].m_ulDungeonName, KW.Get("STR_EVENTDG_DGNAME01"),	true, true);
		Utility.SetTextWithFont(m_aDungeonListItem[2].m_ulDungeonName, KW.Get("STR_EVENTDG_DGNAME02"),	true, true);

		Utility.SetTextWithFont(m_aDungeonListItem[3].m_ulDungeonName, KW.Get("STR_EVENTDG_DGNAME00"),	true, true);
		Utility.SetTextWithFont(m_aDungeonListItem[4].m_ulDungeonName, KW.Get("STR_EVENTDG_DGNAME01"),	true, true);
	}

	/// <summary>
	/// Loads the stage row for the current dungeon and floor into EventDungeonMgr.tbl, then fills
	/// the enter button, power and enemy icons from it. Only dungeon types 0 to 2 load a row here;
	/// for any other type tbl keeps its previous value. Nothing else is updated when tbl is null.
	/// </summary>
	private void SetEnemyInfoFromStageTbl()
	{
		switch(EventDungeonMgr.m_nCurDungeonType)
		{
			case 0:
				{
					if(EventDungeonMgr.m_nCurFloor == 0)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD101");
					}
					else if(EventDungeonMgr.m_nCurFloor == 1)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD102");
					}
					else if(EventDungeonMgr.m_nCurFloor == 2)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD103");
					}
				}
				break;
			case 1:
				{
					if(EventDungeonMgr.m_nCurFloor == 0)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD201");
					}
					else if(EventDungeonMgr.m_nCurFloor == 1)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD202");
					}
					else if(EventDungeonMgr.m_nCurFloor == 2)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD203");
					}
				}
				break;
			case 2:
				{
					if(EventDungeonMgr.m_nCurFloor == 0)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD301");
					}
					else if(EventDungeonMgr.m_nCurFloor == 1)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD302");
					}
					else if(EventDungeonMgr.m_nCurFloor == 2)
					{
						EventDungeonMgr.tbl = StageTbl.GetData("EventD303");
					}
				}
				break;
		}

		if(EventDungeonMgr.tbl == null)
		{
			return;
		}

		// The button sprite changes with reachability: progress >= floor means the floor can be
		// entered.
		if(User.data.byEventDungeon[EventDungeonMgr.m_nCurDungeonType] >= EventDungeonMgr.m_nCurFloor)
		{
			m_usEnter.spriteName = "Btn_RN02";
		}
		else
		{
			m_usEnter.spriteName = "Btn_RN05";
		}

		Utility.SetTextWithFont(m_ulPower, EventDungeonMgr.tbl.nPower.ToString(), true, true);

		// m_aUnitIcon must have at least as many entries as aMobIcon; icons past that count are
		// left as they were.
		for(int i=0; i<EventDungeonMgr.tbl.aMobIcon.Length; ++i)
		{
			CUnitData cur = UnitTbl.GetData(EventDungeonMgr.tbl.aMobIcon[i]);

			// An id with no unit data hides its icon slot instead of showing stale art.
			if(cur != null)
			{
				m_aUnitIcon[i].gameObject.SetActive(true);

				CpTweenCmd.Texture(m_aUnitIcon[i].m_utIcon.gameObject, "UITexture_Icon_Unit", cur.IconCode, 0f, false, eShader.Alpha);
				// Texture names are built from the unit's attribute, grade (as an int) and class
				// type, so each enum value needs a matching texture.
				string strAttr = "Img_Material_" + cur.attribute.ToString();
				CpTweenCmd.Texture(m_aUnitIcon[i].m_utAttr.gameObject, "UITexture_Labyrinth", strAttr, 0f, false, eShader.Alpha);

				string strGrade = "Img_RN_Star_" + ((int)cur.grade).ToString();
				CpTweenCmd.Texture(m_aUnitIcon[i].m_utGrade.gameObject, "UITexture_Labyrinth", strGrade, 0f, false, eShader.Alpha);

				string strType = "Img_UnitType_" + cur.classType.ToString();
				CpTweenCmd.Texture(m_aUnitIcon[i].m_utType.gameObject, "UITexture_Labyrinth", strType, 0f, false, eShader.Alpha);
			}
			else
			{
				m_aUnitIcon[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// The floor counts as cleared when progress is past it. Example: progress 2 marks floors 0 and
	/// 1, but not floor 2.
	/// </summary>
	private void SetClearMark()
	{
		if(User.data.byEventDungeon[EventDungeonMgr.m_nCurDungeonType] > EventDungeonMgr.m_nCurFloor)
		{
			m_utClearMark.gameObject.SetActive(true);
		}
		else
		{
			m_utClearMark.gameObject.SetActive(false);
		}
	}
}
