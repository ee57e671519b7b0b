/*
 * Decides which store package popups to offer, queues their store table indices, and shows the
 * queued popups one at a time. Init_DailyPackage corrects leftover package states and sends the
 * goal and state of the first three package slots to the server. Set_StagePackage and
 * Set_StorePackage advance package states based on the current stage or a stage clear, and each
 * call queues at most one index. Update drains the queue through Show, so all of these methods
 * share the static queue, delay and popup reference.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NETWORK.Protocol;

public class Package : MonoBehaviour
{
	public static CpUI_Package m_CpUI_Package;

	public static CPackageData m_PackageData = new CPackageData();
	public static Queue<int> m_PackageQueue = new Queue<int>();
	public static float m_fDelay = 1.0f;
	public static bool m_bStandby = false;
	public static bool m_bOneChance = false;

	private static Dictionary<string,int> hr;

	public static void Show(bool bShow,int nIdx = 0)
	{
		// Update treats a non-null popup as one that is still open, so nothing more is dequeued
		// until this reference is null again.
		m_CpUI_Package = CpUI_Package.Show(bShow, nIdx);
	}

    public static void Init_DailyPackage()
    {
        // 예전 버전 때문에 보너스가 구매가능상태로 남아있는 경우 대비용.
        if (User.data.aStorePackage[(int)ePACKAGE.BONUS].byState >= (byte)ePACKAGESTATE._02 &&
            User.data.aStorePackage[(int)ePACKAGE.BONUS].byGoal == 0)
        {
            User.data.aStorePackage[(int)ePACKAGE.BONUS].byState = (byte)ePACKAGESTATE._02;
        }

        // 스페셜오퍼 보정
        if (User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_1].byGoal == 0)
        {
            User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_1].byState = (byte)ePACKAGESTATE._00;
        }
        if (User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_0].byGoal == 0)
        {
            User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_0].byState = (byte)ePACKAGESTATE._00;
        }

        UPDATE_STORE_PACKAGE_REQ_C_TO_S rev = new UPDATE_STORE_PACKAGE_REQ_C_TO_S(true);
        // Only slots 0 to 2 are copied, so the request's aPackage array needs at least three
        // entries.
        for (int i = 0; i < 3; i++)
        {
            rev.aPackage[i].byGoal = User.data.aStorePackage[i].byGoal;
            rev.aPackage[i].byState = User.data.aStorePackage[i].byState;
        }

        // The request goes out as message 153 of type USER on the GAME line.
        NETWORK.Net.Send(NETWORK.LINE.GAME, MSGT.USER, 153, rev);
    }

	public static void Set_StagePackage()
	{
		if (Stage.m_Stage != null && Stage.m_Stage.tbl != null)
		{
			switch (Stage.m_Stage.tbl.Code)
			{
				case "Stage1004":
				{					
					if (Stage.m_Stage.m_Data.byState == 0 &&
						User.data.aStorePackage[(int)ePACKAGE.BONUS].byGoal == 0)	// 달성목표가 설정되어있는동안은 안풀어줌
					{
						User.data.aStorePackage[(int)ePACKAGE.BONUS].byState = (byte)ePACKAGESTATE._01;

						m_PackageQueue.Enqueue(StoreTbl.GetData("PaStore00").nIdx);
						// Returning here skips the bonus and special-offer checks below, so one
						// call never queues two packages.
						return;
					}
				}
				break;

				case "Stage1009":
				{
					if (Stage.m_Stage.m_Data.byState == 0 &&
						User.data.aStorePackage[(int)ePACKAGE.BONUS].byGoal == 0)	// 달성목표가 설정되어있는동안은 안풀어줌
					{
						User.data.aStorePackage[(int)ePACKAGE.BONUS].byState = (byte)ePACKAGESTATE._02;

						m_PackageQueue.Enqueue(StoreTbl.GetData("PaStore00").nIdx);
						return;
					}
				}
				break;

				case "Stage2009":
				{
					// 특별 스페셜 오퍼
					if (Stage.m_Stage.m_Data.byState == 0 &&
						m_bOneChance == false)
					{
                        // While m_bOneChance stays false, every call for Stage2009 with byState 0
                        // queues PaStore01 again.
                        m_PackageQueue.Enqueue(StoreTbl.GetData("PaStore01").nIdx);
                        return;
					}
				}
				break;
            }
        }
        
        // 보너스 조건체크
        if (User.data.aStorePackage[(int)ePACKAGE.BONUS].byState >= (byte)ePACKAGESTATE._02 &&
            User.data.aStorePackage[(int)ePACKAGE.BONUS].byState < (byte)ePACKAGESTATE._04)
        {
            if (User.data.aStorePackage[(int)ePACKAGE.BONUS].byGoal == 0)
            {
                // Each qualifying call adds 1 to the byte. The package is queued on the call that
                // makes it equal _04, and after that the range check stops any further increments.
                User.data.aStorePackage[(int)ePACKAGE.BONUS].byState++;

                // 목표달성
                if (User.data.aStorePackage[(int)ePACKAGE.BONUS].byState == (byte)ePACKAGESTATE._04)
                {
                    m_PackageQueue.Enqueue(StoreTbl.GetData("PaStore00").nIdx);
                    return;
                }
            }
        }

        // 스페셜 오퍼 조건체크
        if (User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_1].byState >= (byte)ePACKAGESTATE._00 &&
            User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_1].byState < (byte)ePACKAGESTATE._01)
        {
            if (User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_1].byGoal == 0)
            {
                // This branch fires only while the state is below _01, so the offer is queued once
                // for each step it takes toward _01.
                User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_1].byState++;

                m_PackageQueue.Enqueue(StoreTbl.GetData("PeStore08").nIdx);
            }
        }
    }

	public static void Set_StorePackage()
	{
		// Nothing changes until Stage1005 is cleared.
		if (Stage.CheckStageClear("Stage1005") == false)
			return;

		if (User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_0].byState < (byte)ePACKAGESTATE._01 &&
			User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_0].byGoal == 0)
		{
			User.data.aStorePackage[(int)ePACKAGE.SPECIALOFFER_0].byState++;

			m_PackageQueue.Enqueue(StoreTbl.GetData("PaStore09").nIdx);
		}
	}

	public static void Update()
	{
		// The popup waits while on standby, while a package or quest popup is open, or while the
		// queue is empty.
		if (m_bStandby ||
			m_CpUI_Package != null || 
			CpUI_QuestMent.m_This != null || 
			(m_PackageQueue.Count < 1))
		{
			return;
		}

		if (UIMgr.CurUIState != eUI.Lobby &&
			UIMgr.CurUIState != eUI.World &&
			UIMgr.CurUIState != eUI.Store)
		{
			return;
		}
		
		// The remaining delay is kept while any guard above blocks, so a wait that stops at 0.4s
		// resumes from 0.4s.
		m_fDelay -= UnityEngine.Time.deltaTime;
		
		if (m_fDelay <= 0.0f)
		{
			Show(true, m_PackageQueue.Dequeue());
			// The countdown restarts, so the next package appears one eligible second after the
			// current popup is gone.
			m_fDelay = 1.0f;
		}
	}
}
