/*
 * Repeats a book action while a button is held. OnPress maps the UICmd string to an action type
 * once. Update then adds frame time and, each time the total exceeds 0.2 seconds, calls the
 * matching Book method with m_nIdx and restarts the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpUI_Book_Tooltip : MonoBehaviour 
{
	private enum eType
	{
		UnitLevel,
		UnitGrade,
		SkillLevel,
		CardGrade,
		CardNext,
		SoulStoneGrade,
		CNT,
	}
	
	
	private static Dictionary< string, int > 	hv = null;	
	
	public string UICmd  		= "Default";
	public int[] m_nIdx			= new int[2];
	
	private bool 				m_bPress = false;
	private eType 				m_eType  = eType.CNT;
	
	/// <summary>
	/// Static, so every tooltip instance adds to and resets the same timer.
	/// </summary>
	private static float m_DelayTime = 0;
	
	private void Update()
	{
		if ( m_bPress )
		{
			m_DelayTime += Time.deltaTime;
			
			if( m_DelayTime > 0.2f )
			{
				ProcessUICmd();
				
				m_DelayTime = 0.0f;
			}
		}
	}
	public void OnPress( bool isPressed )
	{
		if( isPressed )
		{
			m_bPress = true;
			m_eType = SetUICmd();
		}
		else
		{
			// Stops repeating but keeps the accumulated time; OnRelease also clears it.
			m_bPress = false;
		}
	}
	
	private eType SetUICmd()
	{
		
		if ( UICmd == null )
			return eType.CNT;
		
		switch( UICmd )
		{
		case "UnitLevel"		:	return eType.UnitLevel;
		case "UnitGrade"		:	return eType.UnitGrade;
		case "SkillLevel"		:  	return eType.SkillLevel;
		case "CardGrade"		:	return eType.CardGrade;
		case "CardNext"			:	return eType.CardNext;
		case "SoulStoneGrade"	:	return eType.SoulStoneGrade;
		default:					return eType.CNT;
		}
	}
	
	private void ProcessUICmd()
	{
		switch( m_eType )
		{
		case eType.UnitLevel			:						Book.ClickUpLevel( m_nIdx[0] ); 				break;
		case eType.UnitGrade			:	  	 				Book.ClickUpGrade( m_nIdx[0] ); 				break;
		case eType.SkillLevel			:  						Book.ClickSkillLevel( m_nIdx[0], m_nIdx[1] ); 	break;
		case eType.CardGrade			:						Book.ClickUpGrade_Card( m_nIdx[0] ); 			break;
		case eType.CardNext				:						Book.ClickNext_Card( m_nIdx[0] ); 				break;
		case eType.SoulStoneGrade		:						Book.ClickUpGrade_SoulStone( m_nIdx[0] ); 		break;
		// An unrecognized command clears the press so Update stops calling this.
		case eType.CNT: 										m_bPress = false; 								break;
		}
	}
	
	public void OnRelease()
	{
		m_bPress = false;
		m_DelayTime = 0.0f;
	}
}
