/*
 * Runs a single labyrinth panel where the player picks one of five dungeons and a floor from 0 to
 * 5, with a prev/selected/next floor strip, the stage's power, effect text, enemy icons, a clear
 * mark and an enter button. The selection lives in static Labyrinth fields (dungeon type, floor,
 * area index, last touch time), so it survives closing and reopening the panel. Show(true) builds
 * or reuses the instance and refreshes every part in a fixed order. Button handlers are throttled
 * by CanTouchTime, change the static floor or dungeon, then redraw the parts that depend on it.
 * The floor strip is animated by SliderMoveFloorLabel after the labels have been rewritten.
 */
using UnityEngine;

public class CpUI_Labyrinth : MonoBehaviour
{
	public UILabel   m_ulTextLabyrinthEnterReady;
	public UILabel   m_ulTextPower;
	public UILabel   m_ulTextEnemyInfo;
	
	public UILabel	 m_ulPower;
		
	public UILabel 	 m_ulSliderFloor;
	public UILabel 	 m_ulPrevFloor;
	public UILabel 	 m_ulSelectFloor;
	public UILabel 	 m_ulNextFloor;
	
	public UILabel 	 m_ulDungeonEffect;
	public UILabel	 m_ulDungeonName;
	
	public UITexture m_utEnterMark;
	public UITexture m_utDungeonAttr;
	public UITexture m_utClearMark;
		
	public UISprite m_usEnter;
	
	public CpUI_Labyrinth_List_Item[] m_aDungeonListItem;
	
	public CpUI_Labyrinth_UnitIcon[]	m_aUnitIcon;
	
	public UIPanel	m_upMenuDungeonSelect;
	public UIPanel	m_upMenuFloorSelectAndInfo;
	
	/// <summary>
	/// The one open instance: Show(true) sets it, Show(false) clears it, and list items send their
	/// clicks to it.
	/// </summary>
	public static CpUI_Labyrinth m_This = null;
	
	private enum eSliderMoveDirectrion
	{
		Right = 0,
		Left,
	}
	
	/// <summary>
	/// With false, fades and destroys the open panel and returns null; with true, creates the panel
	/// if needed and refreshes it from the static Labyrinth state, returning the instance.
	/// </summary>
	public static CpUI_Labyrinth Show(bool bShow)
	{
		if(bShow == false)
		{
			if(m_This == null)
			{
				return null;
			}
			
			// The panel and both sub-panels fade to alpha 0 over 0.3 seconds.
			CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.00f, 0.00f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_This.m_upMenuDungeonSelect.gameObject, 0.3f, 0.00f, 0.00f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_This.m_upMenuFloorSelectAndInfo.gameObject, 0.3f, 0.00f, 0.00f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			
			// Destruction at 0.4 seconds comes after the 0.3 second fades; m_This is cleared at
			// once, so a Show(true) made meanwhile loads a new panel instead of reusing the fading
			// one.
			CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
			
			m_This = null;
			return null;
		}
		
		if(m_This == null)
		{
			// The panel is loaded from the "UI" asset bundle, put under the clipping root with
			// zero local position and unit scale, then resized to the screen by UIMgr.
			GameObject go = ResourceMgr.Instantiate("UI", "Labyrinth", eLoadType.AssetBundle);
			m_This = go.GetComponent<CpUI_Labyrinth>();
			
			go.transform.parent = UIMgr.UIClipping.transform;
			go.transform.localPosition = new Vector3(0, 0, 0);
			go.transform.localScale = new Vector3(1, 1, 1);
			
			UIMgr.AdjustUISize(go);
		}
		
		// Floor and dungeon are settled first, because SetAreaDungeonIndex, SetLabelDungeonEffect
		// and SetEnemyInfoFromStageTbl all read them to find the stage data.
		m_This.Init_DungeonFloorInfo();
		m_This.Set_FloorLabel(Labyrinth.m_nCurFloor);
		
		m_This.SetAreaDungeonIndex();
		// SetKWLabel must run before Update_UI, which copies the selected list item's name text
		// into the heading.
		m_This.SetKWLabel();
		m_This.Update_UI();
		m_This.SetLabelDungeonEffect();
		m_This.Init_TexturePos();
		m_This.SetEnemyInfoFromStageTbl();
		m_This.SetDungeonAttr();
		
		return m_This;
	}
	

	/// <summary>
	/// Allows one touch per 0.45 seconds: after a touch at 10.0, one at 10.3 is refused and one at
	/// 10.5 passes and becomes the new reference time; refused touches do not move that time.
	/// </summary>
	bool CanTouchTime()
	{
		if(Labyrinth.m_fTouchTime + 0.45f < Time.time)
		{
			Labyrinth.m_fTouchTime 	= Time.time;
			return true;
		}		
		return false;
	}

	public void BtnDownAndSelectDungeon( int nDungeonKind )
	{
		if( CanTouchTime() == false )
		{
			return;
		}
		
		// Picking the dungeon that is already selected does nothing, not even the sound.
		if(Labyrinth.m_nCurDungeonType == nDungeonKind)
		{
			return;
		}
		
		SoundMgr.PlayUIEffectSound( "asnd_ObjectSelect" );
		
		Labyrinth.m_nCurDungeonType = nDungeonKind;
		
		// The floor is reset to this dungeon's clear count, and the area index is updated before
		// the enemy info reads the stage table with it.
		SetFloorFromUserData();
		Set_FloorLabel(Labyrinth.m_nCurFloor);
		SetAreaDungeonIndex();
		SetEnemyInfoFromStageTbl();
		SetDungeonAttr();
	
		Update_UI();
	}
	
	/// <summary>
	/// Starts on the dungeon's clear count, capped at the last floor 5: a count of 3 selects floor
	/// 3, a count of 7 selects floor 5.
	/// </summary>
	public void SetFloorFromUserData()
	{
		Labyrinth.m_nCurFloor = User.data.labyrinth_clear_data[Labyrinth.m_nCurDungeonType];		
		
		if(Labyrinth.m_nCurFloor > 5)
		{
			Labyrinth.m_nCurFloor = 5;
		}
	}
	
	public void BtnDownPrevFloor()
	{
		if (CanTouchTime() == false)
		{
			return;
		}
		
		SoundMgr.PlayUIEffectSound( "asnd_ObjectSelect" );
		
		// Floors run 0 to 5; at floor 0 the sound still plays but nothing moves.
		if(CanMovePrevFloor() == true)
		{
			Labyrinth.m_nCurFloor--;
			
			Set_FloorLabel(Labyrinth.m_nCurFloor);
			SetEnemyInfoFromStageTbl();
			SetClearMark();
			
			// Labels are rewritten for the new floor first, then slid into place.
			SliderMoveFloorLabel(eSliderMoveDirectrion.Left);
		}
	}
	
	/// <summary>
	/// True only above floor 0.
	/// </summary>
	bool CanMovePrevFloor()
	{
		if(Labyrinth.m_nCurFloor > 0)
		{
			return true;
		}			
		return false;
	}

	public void BtnDownNextFloor()
	{
		if (CanTouchTime() == false)
		{
			return;
		}
		
		SoundMgr.PlayUIEffectSound( "asnd_ObjectSelect" );
		
		if(CanMoveNextFloor() == true)
		{
			Labyrinth.m_nCurFloor++;
			
			Set_FloorLabel(Labyrinth.m_nCurFloor);
			
			SetEnemyInfoFromStageTbl();
			SetClearMark();
			// Right means the strip moves one floor higher.
			SliderMoveFloorLabel(eSliderMoveDirectrion.Right);
		}
	}
	
	/// <summary>
	/// True only below the last floor 5.
	/// </summary>
	bool CanMoveNextFloor()
	{
		if(Labyrinth.m_nCurFloor < 5)
		{
			return true;
		}			
		return false;
	}
	
	/// <summary>
	/// Animates the three-label strip after the floor changed. The old outermost label is shown by
	/// m_ulSliderFloor, which slides out past the end and is then hidden. The label entering from
	/// the opposite edge slides in. The selected label grows to the select size while the one it
	/// replaces shrinks.
	/// </summary>
	private void SliderMoveFloorLabel(eSliderMoveDirectrion nDirection)
	{
		if(nDirection == eSliderMoveDirectrion.Left)
		{
			// Left follows a decrement: the selected label starts where prev was and the next
			// label where selected was, so both slide one step toward next.
			m_ulSelectFloor.gameObject.transform.localPosition = Labyrinth.m_PrevFloorTextPosition;
			m_ulNextFloor.gameObject.transform.localPosition = Labyrinth.m_SelectFloorTextPosition;
			
			CpTweenCmd.Position(m_ulSelectFloor.gameObject, 0.4f, Labyrinth.m_SelectFloorTextPosition);
			CpTweenCmd.Position(m_ulNextFloor.gameObject, 0.4f, Labyrinth.m_NextFloorTextPosition);
						
			m_ulSelectFloor.transform.localScale = Labyrinth.m_NormalFloorTextSize;
			CpTweenCmd.Scale(m_ulSelectFloor.gameObject, 0.4f, Labyrinth.m_SelectFloorTextSize);			

			m_ulNextFloor.transform.localScale = Labyrinth.m_SelectFloorTextSize;
			CpTweenCmd.Scale(m_ulNextFloor.gameObject, 0.4f, Labyrinth.m_NormalFloorTextSize);			
		
			// The outgoing label is the old next floor, index m_nCurFloor + 2; it is grey when the
			// clear count is below that, e.g. floor 1 and clear count 2 gives an inactive colour.
			if(User.data.labyrinth_clear_data[Labyrinth.m_nCurDungeonType] < Labyrinth.m_nCurFloor + 2)
			{
				m_ulSliderFloor.color = Labyrinth.m_InActiveColor;	
			}
			else
			{
				m_ulSliderFloor.color = Labyrinth.m_ActiveColor;	
			}
			
			// At floor 0 there is no previous floor, so no prev label slides in.
			if(Labyrinth.m_nCurFloor != 0)
			{
				m_ulPrevFloor.gameObject.transform.localPosition = Labyrinth.m_ShowPrevFloorTextPosition;
				CpTweenCmd.Position(m_ulPrevFloor.gameObject, 0.23f, Labyrinth.m_PrevFloorTextPosition);
				
				m_ulPrevFloor.gameObject.SetActive(false);
				CpTweenCmd.Active(this.gameObject, m_ulPrevFloor.gameObject, true, 0.2f);
			}			
			
			// Coming from floor 5, where the next label was hidden, there is no outgoing label to
			// animate when the new floor is 4.
			if(Labyrinth.m_nCurFloor != 4)
			{
				m_ulSliderFloor.gameObject.SetActive(true);
				
				m_ulSliderFloor.gameObject.transform.localPosition = Labyrinth.m_NextFloorTextPosition;
				// Shows m_nCurFloor + 3, the number the old next label had: after moving from
				// floor 2 to 1 it shows 4.
				Utility.SetTextWithFont(m_ulSliderFloor, string.Format(KW.Get("STR_LABYRINTH11"),Labyrinth.m_nCurFloor + 2 + 1));
				CpTweenCmd.Position(m_ulSliderFloor.gameObject, 0.5f, Labyrinth.m_NextNextFloorTextPosition);
				
				CpTweenCmd.Active(this.gameObject, m_ulSliderFloor.gameObject, false, 0.15f);
			}
		}
		else if(nDirection == eSliderMoveDirectrion.Right)
		{
			// Right follows an increment: prev starts where selected was and selected where next
			// was, so both slide one step toward prev.
			m_ulPrevFloor.gameObject.transform.localPosition = Labyrinth.m_SelectFloorTextPosition;
			m_ulSelectFloor.gameObject.transform.localPosition = Labyrinth.m_NextFloorTextPosition;
			
			CpTweenCmd.Position(m_ulPrevFloor.gameObject, 0.4f, Labyrinth.m_PrevFloorTextPosition);
			CpTweenCmd.Position(m_ulSelectFloor.gameObject, 0.4f, Labyrinth.m_SelectFloorTextPosition);
			
			m_ulSelectFloor.transform.localScale = Labyrinth.m_NormalFloorTextSize;
			CpTweenCmd.Scale(m_ulSelectFloor.gameObject, 0.4f, Labyrinth.m_SelectFloorTextSize);
			
			m_ulPrevFloor.transform.localScale = Labyrinth.m_SelectFloorTextSize;
			CpTweenCmd.Scale(m_ulPrevFloor.gameObject, 0.4f, Labyrinth.m_NormalFloorTextSize);
				
			// The outgoing label is the old previous floor, and its colour depends on the clear
			// count compared with m_nCurFloor - 2.
			if(User.data.labyrinth_clear_data[Labyrinth.m_nCurDungeonType] < Labyrinth.m_nCurFloor - 2)
			{
				m_ulSliderFloor.color = Labyrinth.m_InActiveColor;	
			}
			else
			{
				m_ulSliderFloor.color = Labyrinth.m_ActiveColor;	
			}
			
			// Coming from floor 0, where the prev label was hidden, there is no outgoing label
			// when the new floor is 1.
			if(Labyrinth.m_nCurFloor != 1)
			{
				m_ulSliderFloor.gameObject.SetActive(true);
				
				m_ulSliderFloor.gameObject.transform.localPosition = Labyrinth.m_PrevFloorTextPosition;
				// Shows m_nCurFloor - 1, the number the old prev label had: after moving from
				// floor 2 to 3 it shows 2.
				Utility.SetTextWithFont(m_ulSliderFloor, string.Format(KW.Get("STR_LABYRINTH11"),Labyrinth.m_nCurFloor-1));
				CpTweenCmd.Position(m_ulSliderFloor.gameObject, 0.5f, Labyrinth.m_PrevPrevFloorTextPosition);	
			
				CpTweenCmd.Active(this.gameObject, m_ulSliderFloor.gameObject, false, 0.15f);			
			}
			
			// At floor 5 there is no next floor to slide in.
			if(Labyrinth.m_nCurFloor != 5)
			{	
				m_ulNextFloor.gameObject.transform.localPosition = Labyrinth.m_ShowNextFloorTextPosition;
				CpTweenCmd.Position(m_ulNextFloor.gameObject, 0.23f, Labyrinth.m_NextFloorTextPosition);
				
				m_ulNextFloor.gameObject.SetActive(false);
				CpTweenCmd.Active(this.gameObject, m_ulNextFloor.gameObject, true, 0.2f);
			}
		}
	}

	/// <summary>
	/// Writes the strip for the static current floor, shown 1-based: floor 2 gives labels 2, 3 and
	/// 4 for prev, selected and next. The nFloor argument only decides which edge label is hidden.
	/// </summary>
	void Set_FloorLabel(int nFloor)
	{		
		Utility.SetTextWithFont(m_ulPrevFloor, string.Format(KW.Get("STR_LABYRINTH11"), Labyrinth.m_nCurFloor));
		Utility.SetTextWithFont(m_ulSelectFloor, string.Format(KW.Get("STR_LABYRINTH11"),Labyrinth.m_nCurFloor+1));
		Utility.SetTextWithFont(m_ulNextFloor, string.Format(KW.Get("STR_LABYRINTH11"),Labyrinth.m_nCurFloor+2));
		
		// The selected label's scale is set directly here, and the slide animation may then tween
		// it again.
		m_ulSelectFloor.transform.localScale = new Vector3(57, 58, 1);
				
		// Clear count minus floor decides the colors: positive lights all three, 0 greys next, -1
		// greys selected and next, -2 or less greys all; e.g. clear count 2 on floor 3 gives -1.
		int nCanPlayInfo = User.data.labyrinth_clear_data[Labyrinth.m_nCurDungeonType]  - Labyrinth.m_nCurFloor;
		
		if(nCanPlayInfo > 0)
		{
			m_ulPrevFloor.color = Labyrinth.m_ActiveColor;
			m_ulSelectFloor.color = Labyrinth.m_SelectColor;
			m_ulNextFloor.color = Labyrinth.m_ActiveColor;						
		}
		else if(nCanPlayInfo == 0)
		{
			m_ulPrevFloor.color = Labyrinth.m_ActiveColor;
			m_ulSelectFloor.color = Labyrinth.m_SelectColor;
			m_ulNextFloor.color = Labyrinth.m_InActiveColor;						
		}
		else if(nCanPlayInfo == -1)
		{
			m_ulPrevFloor.color = Labyrinth.m_ActiveColor;
			m_ulSelectFloor.color = Labyrinth.m_InActiveColor;
			m_ulNextFloor.color = Labyrinth.m_InActiveColor;						
		}
		else if(nCanPlayInfo <= -2)
		{
			m_ulPrevFloor.color = Labyrinth.m_InActiveColor;
			m_ulSelectFloor.color = Labyrinth.m_InActiveColor;
			m_ulNextFloor.color = Labyrinth.m_InActiveColor;						
		}
		
		// Floor 0 has no previous label and floor 5 no next label, so each hides that edge and
		// queues it to stay inactive after 0.2 seconds.
		if(nFloor == 0)
		{
			m_ulNextFloor.gameObject.SetActive(true);
			m_ulPrevFloor.gameObject.SetActive(false);
			
			CpTweenCmd.Active(this.gameObject, m_ulPrevFloor.gameObject, false, 0.2f);
		}
		else if(nFloor == 5)
		{
			m_ulPrevFloor.gameObject.SetActive(true);
			m_ulNextFloor.gameObject.SetActive(false);
			
			CpTweenCmd.Active(this.gameObject, m_ulNextFloor.gameObject, false, 0.2f);			
		}
		else
		{
			m_ulPrevFloor.gameObject.SetActive(true);
			m_ulNextFloor.gameObject.SetActive(true);			
		}
	}
	
	void SetTexturePosAutoPos()
	{
		CpLabel.SetTexturePosFromLabel_Auto(CpLabel.eSortType.LEFT, m_ulDungeonName, m_utDungeonAttr, 5);		
	}
	
	void Init_TexturePos()
	{
		CpLabel.SetTexturePosFromLabel_Auto(CpLabel.eSortType.LEFT, m_ulDungeonName, m_utDungeonAttr, 5);
		CpLabel.SetTexturePosFromLabel_Auto(CpLabel.eSortType.LEFT, m_ulTextLabyrinthEnterReady, m_utEnterMark, 5);
	}
	
	/// <summary>
	/// On the first opening it selects dungeon 0 and its floor from user data; on later openings it
	/// keeps the last selection, only capping the floor at 5.
	/// </summary>
	void Init_DungeonFloorInfo()
	{
		if(Labyrinth.m_bFirstEnter == true)
		{
			Labyrinth.m_bFirstEnter = false;
			
			Labyrinth.m_nCurDungeonType = 0;
			SetFloorFromUserData();
			SetAreaDungeonIndex();		
		}
		else
		{
			if(Labyrinth.m_nCurFloor > 5)
			{
				Labyrinth.m_nCurFloor = 5;
			}
		}
		
		// DungeonChangeList Kind
		m_aDungeonListItem[0].m_nDungeonIndex = 0;
		// Items 0 to 4 get fixed indexes, which each item sends back when clicked, so the array
		// needs at least five entries.
		m_aDungeonListItem[1].m_nDungeonIndex = 1;
		m_aDungeonListItem[2].m_nDungeonIndex = 2;
		m_aDungeonListItem[3].m_nDungeonIndex = 3;
		m_aDungeonListItem[4].m_nDungeonIndex = 4;
	}
	
	void Init_Arrow()
	{
		for(int i=0; i<m_aDungeonListItem.Length; i++)
		{
			m_aDungeonListItem[i].m_utSelectArrow.gameObject.SetActive(false);
		}
	}
	
	void Init_SelectBackGround()
	{
		for(int i=0; i<m_aDungeonListItem.Length; i++)
		{
			m_aDungeonListItem[i].SetSelectBackGround(false);
		}
	}
	
	/// <summary>
	/// Clears every item's arrow and background, then marks only the selected dungeon's item,
	/// copies its name into the heading, repositions the attribute icon beside it and updates the
	/// clear mark.
	/// </summary>
	void Update_UI()
	{	
		Init_Arrow();
		Init_SelectBackGround();
		
		m_aDungeonListItem[Labyrinth.m_nCurDungeonType].m_utSelectArrow.gameObject.SetActive(true);
		m_aDungeonListItem[Labyrinth.m_nCurDungeonType].SetSelectBackGround();
		
		Utility.SetTextWithFont(m_ulDungeonName,
								m_aDungeonListItem[Labyrinth.m_nCurDungeonType].m_ulDungeonName.text);
		
		SetTexturePosAutoPos();		
		SetClearMark();
	}
	

	/// <summary>
	/// Dungeon types 0 to 4 map to their material texture; any other value leaves the icon
	/// unchanged.
	/// </summary>
	void SetDungeonAttr()
	{
		switch(Labyrinth.m_nCurDungeonType)
		{	
		case 0: // Fire_Dungeon
			CpTweenCmd.Texture(m_utDungeonAttr.gameObject, "UITexture_Labyrinth",
				"Img_Material_Fire",0.0f,false);
			break;
		case 1: // Water_Dungeon
			CpTweenCmd.Texture(m_utDungeonAttr.gameObject, "UITexture_Labyrinth",
				"Img_Material_Water",0.0f,false);			
			break;
		case 2: // Tree_Dungeon
			CpTweenCmd.Texture(m_utDungeonAttr.gameObject, "UITexture_Labyrinth",
				"Img_Material_Tree",0.0f,false);
			break;
		case 3: // Iron_Dungeon
			CpTweenCmd.Texture(m_utDungeonAttr.gameObject, "UITexture_Labyrinth",
				"Img_Material_Iron",0.0f,false);
			break;
		case 4: // Earth_Dungeon
			CpTweenCmd.Texture(m_utDungeonAttr.gameObject, "UITexture_Labyrinth",
				"Img_Material_Earth",0.0f,false);
			break;
		}
	}	
	
	/// <summary>
	/// Places each list item's mark next to its name.
	/// </summary>
	void SetMemberTexturePos()
	{
		for(int i=0; i < m_aDungeonListItem.Length; i++)
		{
			m_aDungeonListItem[i].SetTexturePos();
		}
	}

	/// <summary>
	/// Fills the fixed captions and the five list item names.
	/// </summary>
	void SetKWLabel()
	{
		Utility.SetTextWithFont(m_ulTextLabyrinthEnterReady, KW.Get("STR_MESSAGE_45"));
		Utility.SetTextWithFont(m_ulTextPower, KW.Get("STR_POWER_00"));
		Utility.SetTextWithFont(m_ulTextEnemyInfo, KW.Get("STR_STAGEINFO_00"));		
		
		// DungeonChangList Name
		Utility.SetTextWithFont(m_aDungeonListItem[0].m_ulDungeonName, KW.Get("STR_LABYRINTH02"));
		// The text keys are not in index order, so each item gets exactly the key written here.
		Utility.SetTextWithFont(m_aDungeonListItem[1].m_ulDungeonName, KW.Get("STR_LABYRINTH05"));
		Utility.SetTextWithFont(m_aDungeonListItem[2].m_ulDungeonName, KW.Get("STR_LABYRINTH01"));
		Utility.SetTextWithFont(m_aDungeonListItem[3].m_ulDungeonName, KW.Get("STR_LABYRINTH04"));
		Utility.SetTextWithFont(m_aDungeonListItem[4].m_ulDungeonName, KW.Get("STR_LABYRINTH03"));
	}
	
	/// <summary>
	/// Looks up the stage for the current area and floor; with no table data, or an attribute not
	/// handled below, the previous text stays.
	/// </summary>
	void SetLabelDungeonEffect()
	{
		CStageData stageData = User.aArea[Labyrinth.m_nAreaIdx].aStage[Labyrinth.m_nCurFloor].tbl;
		
		if(stageData == null) return;
		
		switch(stageData.attribute)
		{
		case eAttribute.Fire:	  Utility.SetTextWithFont(m_ulDungeonEffect,KW.Get("STR_LABYRINTH07"));
			break;
		case eAttribute.Water:	  Utility.SetTextWithFont(m_ulDungeonEffect,KW.Get("STR_LABYRINTH10"));
			break;
		case eAttribute.Tree:	  Utility.SetTextWithFont(m_ulDungeonEffect,KW.Get("STR_LABYRINTH06"));
			break;
		case eAttribute.Earth:	  Utility.SetTextWithFont(m_ulDungeonEffect,KW.Get("STR_LABYRINTH08"));
			break;
		case eAttribute.Iron:	  Utility.SetTextWithFont(m_ulDungeonEffect,KW.Get("STR_LABYRINTH09"));
			break;
		}	
	}
	
	/// <summary>
	/// Updates the enter button, power, effect text and enemy icons for the current area and floor,
	/// and returns without changes when the stage has no table data.
	/// </summary>
	void SetEnemyInfoFromStageTbl()
	{
		CStageData stageData = User.aArea[Labyrinth.m_nAreaIdx].aStage[Labyrinth.m_nCurFloor].tbl;
		
		if(stageData == null) return;
		
		// Floors up to and including the clear count get the "Btn_RN02" sprite, later floors
		// "Btn_RN05"; clear count 3 marks floors 0 to 3 the first way.
		if(User.data.labyrinth_clear_data[Labyrinth.m_nCurDungeonType] >= Labyrinth.m_nCurFloor)
		{
			m_usEnter.spriteName = "Btn_RN02";
		}
		else
		{
			m_usEnter.spriteName = "Btn_RN05";
		}
		
		Utility.SetTextWithFont(m_ulPower, stageData.nPower.ToString());
		SetLabelDungeonEffect();
		
		// Mob icon i fills slot m_aUnitIcon[i], so there must be at least as many slots as mob
		// icons; slots past the stage's count keep their earlier state.
		for(int i=0; i<stageData.aMobIcon.Length; i++)
		{
			CUnitData unitData = UnitTbl.GetData(stageData.aMobIcon[i]);
			if(unitData != null)
			{
				m_aUnitIcon[i].gameObject.SetActive(true);
				
				CpTweenCmd.Texture(m_aUnitIcon[i].m_utIcon.gameObject, "UITexture_Icon_Unit", unitData.IconCode, 0, false);
				
				string strTextureName = "Img_Material_" + unitData.attribute.ToString();
				CpTweenCmd.Texture(m_aUnitIcon[i].m_utAttr.gameObject, "UITexture_Labyrinth", strTextureName, 0, false);
				
				// The texture name takes the grade as a number, e.g. grade 3 gives
				// "Img_RN_Star_3", while attribute and class type use their enum names.
				strTextureName = "Img_RN_Star_" + ((int)unitData.grade).ToString();
				CpTweenCmd.Texture(m_aUnitIcon[i].m_utGrade.gameObject, "UITexture_Labyrinth", strTextureName, 0, false);
				
				strTextureName = "Img_UnitType_" + unitData.classType.ToString();
				CpTweenCmd.Texture(m_aUnitIcon[i].m_utType.gameObject, "UITexture_Labyrinth", strTextureName, 0, false);
			}
			else
			{
				m_aUnitIcon[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Only floors strictly below the clear count show the mark: with clear count 3, floors 0 to 2.
	/// </summary>
	void SetClearMark()
	{
		if(User.data.labyrinth_clear_data[Labyrinth.m_nCurDungeonType] > Labyrinth.m_nCurFloor)
		{
			m_utClearMark.gameObject.SetActive(true);
		}
		else
		{
			m_utClearMark.gameObject.SetActive(false);	
		}
	}
	
	/// <summary>
	/// Dungeon types 0 to 4 use area indexes 26 to 30 of User.aArea.
	/// </summary>
	public void SetAreaDungeonIndex()
	{
		Labyrinth.m_nAreaIdx = Labyrinth.m_nCurDungeonType + 26;	
	}
}
