/*
 * Keeps a static list of GameObjects, each tagged with a category, for later bulk destruction. Add
 * records non-null objects. Destroy destroys and removes only the entries of one category, and
 * AllDestroy destroys every live entry and empties the list. Clear drops entries without
 * destroying anything. All instances share the same list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpGarbageEfx : IgnoreTimeScale
{
    public enum eType
    {
        Normal,
        BattleArena,
        CNT
    }

    public struct SGarbage
    {
        public GameObject obj;
        public eType type;
    }

    static public List<SGarbage> Garbage
    {
        get
        {
            return m_goGarbage;
        }
    }

    /// <summary>
    /// The list is created in its initializer, so the static methods work before any instance's
    /// Awake.
    /// </summary>
    static List<SGarbage> m_goGarbage = new List<SGarbage>();

    void Awake()
    {
        if (m_goGarbage == null)
        {
            m_goGarbage = new List<SGarbage>();
        }
    }

    static public void Add(GameObject garbage, eType type = eType.Normal)
    {
        if (m_goGarbage == null)
        {
            return;
        }

        if (garbage == null)
        {
            return;
        }

        SGarbage garbageObj = new SGarbage();

        garbageObj.obj = garbage;
        garbageObj.type = type;

        m_goGarbage.Add(garbageObj);
    }

    static public void Clear()
    {
        if (m_goGarbage == null)
        {
            return;
        }

        m_goGarbage.Clear();
    }
    static public void Destroy(eType type = eType.Normal)
    {
        if (m_goGarbage == null)
        {
            return;
        }

        for (int i = 0; i < m_goGarbage.Count; ++i)
        {
            // Entries whose object is already gone are skipped and stay in the list until
            // AllDestroy or Clear.
            if (m_goGarbage[i].obj != null)
            {
                if (m_goGarbage[i].type == type)
                {
                    GameObject.Destroy(m_goGarbage[i].obj);

                    m_goGarbage.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the entry that shifted into slot i from
                    // being skipped.
                    --i;
                }
            }
        }
    }

    static public void AllDestroy()
    {
        if (m_goGarbage == null)
        {
            return;
        }

        for (int i = 0; i < m_goGarbage.Count; ++i)
        {
            if (m_goGarbage[i].obj != null)
            {

                GameObject.Destroy(m_goGarbage[i].obj);
            }
        }

        m_goGarbage.Clear();
    }

}
