/*
 * Tracks the live battle units in a master list, with ally and enemy sublists that hold the same
 * objects. CreateUnit creates each unit with a serial from a wrapping byte counter, adds it to the
 * master list and, by its type, to one sublist. Delete, ClearAll and the ProcDestroy methods call
 * Release and then drop the units from the lists. Update ticks every valid unit in the master
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UnitMgr
{
    /// <summary>
    /// Every created unit is added here, including units whose type is neither Ally nor Enemy,
    /// which appear only in this list.
    /// </summary>
    private static List<CUnit> m_aUnit = new List<CUnit>();

    private static List<CUnit> m_aAlly = new List<CUnit>();
    private static List<CUnit> m_aEnemy = new List<CUnit>();

    /// <summary>
    /// The counter is incremented before it is returned, and reaching 255 resets it to 0. The
    /// sequence is 1 to 254, then 0, then 1 again, so 255 is never returned. Serials repeat after
    /// 255 creations, and GetUnit then returns the first match in list order.
    /// </summary>
    private static byte m_bySerial = 0;
    public static byte GetUnitSerial()
    {
        m_bySerial++;
        if( m_bySerial == 255 )
        {
            m_bySerial = 0;
        }

        return m_bySerial;   
    }

    /// <summary>
    /// Returns null when the index is at or past the count.
    /// </summary>
    public static CUnit GetAllyAt( int nIdx )
    { 
        if( nIdx >= m_aAlly.Count )
        {
            return null;
        }

        return m_aAlly[nIdx]; 
    }

    /// <summary>
    /// Linear search that returns the first ally at the given party position, or null.
    /// </summary>
    public static CUnit GetAlly( ePartyPos pos)
    { 
        for( int i=0; i<m_aAlly.Count; i++ )
        {
            if( m_aAlly[i].m_ePartyPos == pos )
            {
                return m_aAlly[i];
            }
        }

        return null; 
    }

    public static int GetAllyCnt(){ return m_aAlly.Count; }

    public static CUnit GetEnemyAt( int nIdx )
    {
        if( nIdx >= m_aEnemy.Count )
        {
            return null;
        }

        return m_aEnemy[nIdx]; 
    }

    public static CUnit GetEnemy( ePartyPos pos)
    { 
        for( int i=0; i<m_aEnemy.Count; i++ )
        {
            if( m_aEnemy[i].m_ePartyPos == pos )
            {
                return m_aEnemy[i];
            }
        }

        return null; 
    }

    public static int GetEnemyCnt(){ return m_aEnemy.Count; }
    public static int GetUnitCnt(){ return m_aUnit.Count; }

    public static CUnit GetUnitAt( int nIdx )
    {
        if( nIdx >= m_aUnit.Count )
        {
            return null;
        }

        return m_aUnit[nIdx]; 
    }

    /// <summary>
    /// Linear search by serial; the first unit with that serial wins.
    /// </summary>
    public static CUnit GetUnit(byte bySerial )
    {
        for( int i=0; i<m_aUnit.Count; i++ )
        {
            if( bySerial == m_aUnit[i].m_bySerial )
            {
                return m_aUnit[i];
            }
        }

        return null; 
    }

    /// <summary>
    /// The unit is released before removal. Removing it from all three lists is harmless for lists
    /// that do not contain it.
    /// </summary>
    public static void Delete( CUnit Unit )
    {
        if(Unit == null )
        {
            return;
        }

        Unit.Release();

        m_aUnit.Remove(Unit);
        m_aAlly.Remove(Unit);
        m_aEnemy.Remove(Unit);
    }

    public static void ClearAll()
    {
        for( int i=0; i<m_aUnit.Count; i++ )
        {
            m_aUnit[i].Release();
        }

        m_aUnit.Clear();

        m_aAlly.Clear();
        m_aEnemy.Clear();
    }

    /// <summary>
    /// Null or invalid entries are skipped but stay in the list; only Delete or the clear methods
    /// remove them.
    /// </summary>
    public static void Update()
    {
        for( int i=0; i<m_aUnit.Count; i++ )
        {
            if( m_aUnit[i] == null || 
                m_aUnit[i].bValid == false )
            {
                continue;
            }

            m_aUnit[i].Update();
        }      
    }

    /// <summary>
    /// With the default eUnitType.CNT the unit goes only into the master list. Hp values of -1 are
    /// passed to Create as they are.
    /// </summary>
    public static CUnit CreateUnit( CUnitInfo UnitInfo, 
                                    eUnitType eType = eUnitType.CNT, 
                                    ePartyPos ePos = ePartyPos.CNT, 
                                    int nHp = -1, int nHpMax = -1, 
                                    bool bLeader = false, bool bChain = false )
    {
        CUnit Unit = new CUnit();

        Unit.Create(UnitInfo, eType, ePos, GetUnitSerial(), nHp, nHpMax, bLeader, bChain);

        m_aUnit.Add(Unit);

        switch( eType )
        {
            case eUnitType.Ally: m_aAlly.Add(Unit); break;
            case eUnitType.Enemy: m_aEnemy.Add(Unit); break;
        }

        return Unit;   
    }

    /// <summary>
    /// Each ally is released and removed from the master list, then the ally sublist is cleared;
    /// enemies are not touched.
    /// </summary>
    public static void ProcDestroyAlly()
    {
        for(int i=0;i<m_aAlly.Count; i++ )
        {
            m_aAlly[i].Release();
            m_aUnit.Remove(m_aAlly[i]);
        }

        m_aAlly.Clear();
    }

    /// <summary>
    /// Mirror of ProcDestroyAlly for the enemy sublist.
    /// </summary>
    public static void ProcDestroyEnemy()
    {
        for(int i=0;i<m_aEnemy.Count; i++ )
        {
            m_aEnemy[i].Release();
            m_aUnit.Remove(m_aEnemy[i]);
        }

        m_aEnemy.Clear();
    }
}
