/*
 * Recycles a fixed pool of child transforms to show a window onto m_nItemCnt data items inside an
 * NGUI draggable panel, laid out in a grid of m_ItemPerLine cells per line. Init gathers the
 * children and measures the panel. Each Update turns the panel's scroll offset into a start line.
 * It then moves children that left the window to the other end of m_list, gives them new data
 * indices and has onUpdateList refill them. Reposition lays the children out in m_list order,
 * beginning two lines before the start line, with optional extra gaps between vertical lines. The
 * order of m_list is the display order, while nListIdx stays tied to each child's place at Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Update and Reposition also run while editing the scene, not only in play mode.
/// </summary>
[ExecuteInEditMode]
public class CpUIList : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    /// <summary>
    /// One pooled child: nListIdx is fixed at Init and is the value handed to onUpdateList, and
    /// nDataIdx is the data item the child currently shows.
    /// </summary>
    public class CUI_Info
    {
        //편집기 리스트 인덱스
        public int nListIdx;

        //데이터 인덱스
        public int nDataIdx;

        public Transform tf;
    }

    /// <summary>
    /// Receives a child's nListIdx and the data index it must now display; from Update it is called
    /// only for indices inside 0..m_nItemCnt-1.
    /// </summary>
    public delegate void OnUpdateList(int nChildIdx, int nDataIdx);

    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int m_ItemPerLine;
    /// <summary>
    /// Set it to request a layout pass on the next Update.
    /// </summary>
    public bool m_bReposition;
    public bool m_bCmdReset;

    /// <summary>
    /// Scroll position in whole lines; Init resets it to 0 and Update keeps it in step with the
    /// panel.
    /// </summary>
    public int m_nStartLineIdx;

    /// <summary>
    /// Total number of data items; a slot whose data index reaches this value is hidden.
    /// </summary>
    [HideInInspector] public int m_nItemCnt = 20;

    private UIDraggablePanel m_DragPanel;
    private SpringPanel m_SpringPanel;

    private List<CUI_Info> m_list = new List<CUI_Info>();
    /// <summary>
    /// 1-based line numbers after which Reposition adds an extra m_fGapSize of vertical space.
    /// </summary>
    private List<int> m_list_gap = new List<int>();

    //인덱스를 어떤방식으로 재배치 할 지.
    private Arrangement m_Arrangement;

    private float m_fResizeHeight;

    public OnUpdateList onUpdateList = null;

    private bool m_bStarted = false;
    private float m_fGapSize = 0.0f;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        m_list.Clear();

        // Children are renamed and indexed in sibling order, so that order is the initial display
        // order.
        for (int i = 0; i < transform.childCount; ++i)
        {
            CUI_Info info = new CUI_Info();
            info.tf = transform.GetChild(i);
            info.nListIdx = i;
            info.tf.gameObject.name = i.ToString();
            if (info.tf.GetComponent<CpCmd>() != null)
            {
                // With m_bCmdReset set, each child's command value becomes its child index.
                if (m_bCmdReset)
                    info.tf.GetComponent<CpCmd>().Value[0] = i;
            }
            m_list.Add(info);
        }

        m_DragPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        m_Arrangement = Arrangement.Horizontal;
        // A drag panel scale with y equal to 1 means vertical scrolling; any other scale, or no
        // panel at all, is treated as horizontal.
        if (m_DragPanel != null && m_DragPanel.scale.y == 1.0f)
        {
            m_Arrangement = Arrangement.Vertical;
        }

        m_nStartLineIdx = 0;
        // Clamped to at least 1 so the line arithmetic never multiplies by zero.
        if (m_ItemPerLine < 1) m_ItemPerLine = 1;

        if (m_DragPanel != null && m_DragPanel.GetComponent<UIPanel>() != null)
            m_fResizeHeight = m_DragPanel.transform.localPosition.y + m_DragPanel.GetComponent<UIPanel>().clipRange.y;
        else
            m_fResizeHeight = 0;

        m_bStarted = true;
        Update();
    }
    void Update()
    {
        if (m_DragPanel == null)
        {
            CpDebug.Log("m_DragPanel");
            return; 
        }
        
        if (m_list.Count == 0)
        {
            return; 
        }

        int nNewStartLineIdx = 0;

        if (m_Arrangement == Arrangement.Horizontal)
            nNewStartLineIdx = (int)-(m_DragPanel.transform.localPosition.x / (cellWidth * UIMgr.fResRate));
        else
            nNewStartLineIdx = (int)((m_DragPanel.transform.localPosition.y - m_fResizeHeight) / cellHeight );

        // The window moves only for lines from 0 up and only while its end stays near the data:
        // with 1 item per line, a pool of 10 and 20 items, new + 10 - 4 < 20 allows start lines up
        // to 13.
        if (nNewStartLineIdx >= 0 && m_nStartLineIdx != nNewStartLineIdx && (nNewStartLineIdx * m_ItemPerLine) + m_list.Count - (4 * m_ItemPerLine) < m_nItemCnt )
        {
            int nLineOffset = Mathf.Abs(m_nStartLineIdx - nNewStartLineIdx);

            if (nNewStartLineIdx < m_nStartLineIdx)//위로 올라가는 경우
            {
                // Scrolling back: each pass moves the last child to the front and gives it the
                // index just before the current first one. With one item per line and old start 5
                // going to 4, it gets 5 - 2 - 1 - 0 = 2, the new window's first item.
                int count = m_list.Count;
                for (int i = 0; i < nLineOffset * m_ItemPerLine; ++i)
                {
                    CUI_Info info = m_list[count - 1];
                    m_list.RemoveAt(count - 1);
                    m_list.Insert(0, info);
                    info.nDataIdx = ( m_nStartLineIdx * m_ItemPerLine) - ( 2 * m_ItemPerLine ) - 1 - i;
                    // Slots before the first data item are hidden and get no callback.
                    if (info.nDataIdx < 0)
                    {
                        if (NGUITools.GetActive(info.tf.gameObject))
                            info.tf.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (!NGUITools.GetActive(info.tf.gameObject))
                            info.tf.gameObject.SetActive(true);
                        if (onUpdateList != null)
                        {
                            onUpdateList(info.nListIdx, info.nDataIdx);
                        }
                    }
                }
                m_bReposition = true;
            }
            else if (nNewStartLineIdx > m_nStartLineIdx)//아래로 내려가는 경우
            {
                // Scrolling forward: each pass moves the first child to the end with the index
                // after the last one. With one item per line, a pool of 10 and old start 5 going
                // to 6, it gets 5 + 10 - 2 + 0 = 13, so the window becomes 4..13.
                for (int i = 0; i < nLineOffset * m_ItemPerLine; ++i)
                {
                    CUI_Info info = m_list.First();
                    m_list.RemoveAt(0);
                    m_list.Add(info);
                    info.nDataIdx = (m_nStartLineIdx * m_ItemPerLine) + m_list.Count - (2 * m_ItemPerLine) + i;
                    // Slots past the last data item are hidden.
                    if (info.nDataIdx >= m_nItemCnt)
                    {
                        if (NGUITools.GetActive(info.tf.gameObject))
                            info.tf.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (!NGUITools.GetActive(info.tf.gameObject))
                            info.tf.gameObject.SetActive(true);
                        if (onUpdateList != null)
                        {
                            onUpdateList(info.nListIdx, info.nDataIdx);
                        }
                    }
                }
                m_bReposition = true;
            }
            // Stored only after the loops because both index formulas use the old start line.
            m_nStartLineIdx = nNewStartLineIdx;
        }

        if (m_bReposition == true)
        {
            Reposition();
        }
    }

    public void Reposition()
    {
        // Before Init the request is only remembered for the next Update.
        if (m_bStarted == false)
        {
            m_bReposition = true;
            return;
        }

        // Layout starts two lines above the start line, matching the two buffer lines in the data
        // index formulas.
        int nLine = m_nStartLineIdx - 2;
        int nCellCount = 0;
        for (int i = 0; i < m_list.Count; ++i)
        {
            Transform child = m_list[i].tf;
            if (child == null)
                continue;

            float depth = child.localPosition.z;
            // Horizontal lists advance lines along x and cells down y; vertical lists do the
            // reverse. The existing z is kept.
            if (m_Arrangement == Arrangement.Horizontal)
            {
                child.localPosition = new Vector3(cellWidth * nLine, -cellHeight * nCellCount, depth);
            }
            else
            {
                child.localPosition = new Vector3(cellWidth * nCellCount, -cellHeight * nLine, depth);
            }

            if (null != m_list_gap || m_list_gap.Count != 0)
            {
                if (m_Arrangement == Arrangement.Vertical)
                {
                    int nGap = 1;
                    for (int j = 0; j < m_list_gap.Count; j++)
                    {
                        if (nLine > (m_list_gap[j] - 1)) // 1부터 들어오기 때문에 -1 해서 비교한다. (비교하는 줄번호가 0부터 시작)
                        {
                            child.localPosition = new Vector3(cellWidth * nCellCount, (-cellHeight * nLine - m_fGapSize * nGap), depth);
                            nGap++;
                        }
                    }
                }
            }

            ++nCellCount;
            // Moves on to the next line after m_ItemPerLine cells.
            if (nCellCount >= m_ItemPerLine && m_ItemPerLine > 0)
            {
                nCellCount = 0;
                nLine++;
            }
        }

        if (m_DragPanel != null)
        {
            // The scrollbars are refreshed because the content bounds have moved.
            m_DragPanel.UpdateScrollbars(true);
        }

        m_bReposition = false;
    }

    /// <summary>
    /// Reassigns data indices in list order from the window start and calls onUpdateList for every
    /// child, without the range check or show and hide that Update does. Nothing is reassigned when
    /// no callback is set.
    /// </summary>
    public void UpdateListAll()
    {
        if (onUpdateList == null)
            return;
        for (int i = 0; i < m_list.Count; ++i)
        {
            m_list[i].nDataIdx = (m_nStartLineIdx * m_ItemPerLine) - (2 * m_ItemPerLine) + i;
            onUpdateList(m_list[i].nListIdx, m_list[i].nDataIdx);
        }
    }

    /// <summary>
    /// Maps a child's fixed nListIdx to its current data index, or returns -1 if it is out of
    /// range. Before any scroll or UpdateListAll, every nDataIdx is still 0.
    /// </summary>
    public int GetDataIdx(int nListIdx)
    {
        if(nListIdx <0 || nListIdx >= m_list.Count)
        {
            return -1;
        } 


        foreach(var data in m_list)
        {
            if(data.nListIdx == nListIdx)
            {
                return data.nDataIdx;
            }
        }

        CpDebug.Log(string.Format("CpUILIst::GetDataIdx - Wrong ListIndex : {0} , m_list Size : {1}",nListIdx.ToString(), m_list.Count));


        return -1;
    }

    /// <summary>
    /// Returns the nListIdx of the first child in display order that shows nDataIdx, or -1 when
    /// that item is not in the window.
    /// </summary>
    public int GetListIdx(int nDataIdx)
    {
        foreach (var data in m_list)
        {
            if (data.nDataIdx == nDataIdx)
            {
                return data.nListIdx;
            }
        }
        return -1;
    }

    public void InitGapList()
    {
        m_list_gap.Clear();
    }

    /// <summary>
    /// Gap numbers are 1-based lines and take effect on the next Reposition.
    /// </summary>
    public void AddGapList(int nGap)
    {
        m_list_gap.Add(nGap);
    }

    /// <summary>
    /// Vertical space added for each gap line passed.
    /// </summary>
    public void InitGapSize(float fSize)
    {
        m_fGapSize = fSize;
    }

    public float GetGapSize()
    {
        return m_fGapSize;
    }
}
