/*
 * Chains the intro screens by timer and ends in a battle on StageRai0. OnEnable calls Show, which
 * asks CpUI_Openning.Show for each of the three steps and stores the results in m_UI. Update then
 * waits between steps, starting at step 1, switches which entry is active and advances m_nStep
 * until the eS_2 branch loads the stage.
 */
using UnityEngine;

public class Openning : MonoBehaviour
{
    /// <summary>
    /// Filled by Show(true); because CpUI_Openning keeps one static instance, the entries can refer
    /// to the same object.
    /// </summary>
    public static CpUI_Openning[] m_UI = new CpUI_Openning[3];
    private static bool m_bStart = false;
    /// <summary>
    /// Static, so the step keeps its value across instances and enables; only Update changes it.
    /// </summary>
    public static int m_nStep = 0;
    /// <summary>
    /// Seconds to wait before the next step. It starts at zero, so the first Update with m_bStart
    /// set runs a step at once.
    /// </summary>
    private float m_fDTime = 0f;
    private float m_fAccumTime = 0f;

    public static void Show(bool bShow)
    {
        if(bShow)
        {
            for (int i = 0; i < (int)CpUI_Openning.eStep.CNT; i++ )
            {
                m_UI[i] = CpUI_Openning.Show(true, i);
            }
            m_bStart = true;
        }
        else
        {
            // The first Show(false) tears the instance down; later iterations find no instance and
            // get null.
            for (int i = 0; i < (int)CpUI_Openning.eStep.CNT; i++)
            {
                m_UI[i] = CpUI_Openning.Show(false, (int)CpUI_Openning.eStep.eS_0);
                m_UI[i] = null;
                m_bStart = false;
            }
        }
    }

    private void OnEnable()
    {
        Show(true);
        m_bStart = true;
    }

    private void Update()
    {
        if (m_bStart == false) return;

        if (m_UI == null) return;

        m_fAccumTime += Time.deltaTime;
        if (m_fDTime <= m_fAccumTime)
        {
            m_fAccumTime = 0f;
            m_fDTime = 0f;

            // The sequence starts at step 1, so the eS_1 branch runs first and the step then
            // advances on each pass.
            if (m_nStep < 1) m_nStep = 1;
            switch (m_nStep)
            {
                case (int)CpUI_Openning.eStep.eS_0:
                    CpDebug.Log("0 In");
                    m_UI[0].gameObject.SetActive(true);
                    m_UI[1].gameObject.SetActive(false);
                    m_UI[2].gameObject.SetActive(false);
                    m_nStep++;

                    m_fDTime = 60f;
                    break;
                // Shows m_UI[1] for 23 s before the eS_2 branch runs.
                case (int)CpUI_Openning.eStep.eS_1:
                    m_UI[0].gameObject.SetActive(false);
                    m_UI[1].gameObject.SetActive(true);
                    m_UI[2].gameObject.SetActive(false);
                    m_fDTime = 23f;
                    m_nStep++;
                    break;
                case (int)CpUI_Openning.eStep.eS_2:
                    m_bStart = false;
                    m_UI[0].gameObject.SetActive(false);
                    m_UI[1].gameObject.SetActive(false);
                    m_UI[2].gameObject.SetActive(false);

                    // A missing StageRai0 entry leaves the screens hidden and the sequence
                    // stopped.
                    CStageData stage = StageTbl.GetData("StageRai0");
                    if (stage == null)
                        break;

                    Stage.m_Stage = new CStage();
                    Stage.m_Stage.tbl = stage;
                    Stage.m_Stage.code = stage.Code;
                    Stage.m_nMobIdx = 0;
                    SceneMgr.ChangeScene(eScene.Battle, eUI.Battle, false, 0);
                    break;
                // Steps of 3 or more hide everything and stop.
                default:
                    m_UI[0].gameObject.SetActive(false);
                    m_UI[1].gameObject.SetActive(false);
                    m_UI[2].gameObject.SetActive(false);
                    m_bStart = false;
                    break;
            }
        }
    }
}
