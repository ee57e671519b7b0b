/*
 * Switches the gold tree's visual pieces to match the static GoldTree.m_GoldTreeState whenever
 * UpdateUI is called. Each state has one base panel, m_UIState_0 to m_UIState_3, plus fruit
 * overlays that each have a matching shadow. Every case null-checks only the objects it touches
 * and, if any is missing, returns and leaves everything unchanged. Apart from None, which resets
 * everything, each case hides only some of the other panels rather than all of them. The visible
 * result therefore depends on the order in which the states arrive.
 */
using UnityEngine;

public class CpUI_GoldTree : MonoBehaviour {

    public GameObject    m_UIState_0;	// 최초 생성 상태.
    public GameObject    m_UIState_1;	// 돈열매 0개
    public GameObject    m_UIState_2;	// 돈열매 1~50
    public GameObject    m_UIState_3;	// 돈열매 51~99
    public GameObject    m_goTreeMax;	    // 돈열매 특대
    public GameObject    m_goTreeMaxSha;   // 돈열매 특대[그림자]
    public GameObject    m_goTreeMoney;	// 돈열매 일반
    public GameObject    m_goTreeMoneySha;	// 돈열매 일반[그림자]

    public void UpdateUI()
    {
        switch (GoldTree.m_GoldTreeState)
        {
            case GoldTree.eGoldTreeState.None: /*최초 생성*/
                // None is the only case that turns the max overlays off; no other case hides them.
                if (m_UIState_0 == null || m_UIState_1 == null || m_UIState_2 == null || m_UIState_3 == null || m_goTreeMax == null || m_goTreeMoney == null || m_goTreeMaxSha == null || m_goTreeMoneySha == null)
                {
                    return;
                }
                m_UIState_0.SetActive(true);
                m_UIState_1.SetActive(false);
                m_UIState_2.SetActive(false);
                m_UIState_3.SetActive(false);
                m_goTreeMax.SetActive(false);
                m_goTreeMaxSha.SetActive(false);
                m_goTreeMoney.SetActive(false);
                m_goTreeMoneySha.SetActive(false);
                break;
            // Mini turns on the regular fruit overlay and its shadow, but leaves the base panels
            // as they were.
            case GoldTree.eGoldTreeState.Mini:
                if (m_goTreeMoney == null || m_goTreeMoneySha == null)
                {
                    return;
                }
                m_goTreeMoney.SetActive(true);
                m_goTreeMoneySha.SetActive(true);
                break;
            case GoldTree.eGoldTreeState.Some: /*돈열매 0개*/
                if (m_UIState_0 == null || m_UIState_1 == null || m_goTreeMoney == null || m_goTreeMoneySha == null)
                {
                    return;
                }
                // Only the fruit object's activeSelf is tested, but it and its shadow are switched
                // on together so that they stay in step.
                if (m_goTreeMoney.activeSelf == false)
                {
                    m_goTreeMoney.SetActive(true);
                    m_goTreeMoneySha.SetActive(true);
                }
                m_UIState_0.SetActive(false);
                m_UIState_1.SetActive(true);
                break;
            case GoldTree.eGoldTreeState.Mid: /*돈열매 1~49개*/
                if (m_UIState_0 == null || m_UIState_1 == null || m_UIState_2 == null || m_goTreeMoney == null || m_goTreeMoneySha == null)
                {
                    return;
                }
                if (m_goTreeMoney.activeSelf == false)
                {
                    m_goTreeMoney.SetActive(true);
                    m_goTreeMoneySha.SetActive(true);
                }
                m_UIState_0.SetActive(false);
                m_UIState_1.SetActive(false);
                m_UIState_2.SetActive(true);
                break;
            case GoldTree.eGoldTreeState.Many: /*돈열매 50~99개*/
                if (m_UIState_0 == null || m_UIState_2 == null || m_UIState_3 == null || m_goTreeMoney == null || m_goTreeMoneySha == null)
                {
                    return;
                }
                if (m_goTreeMoney.activeSelf == false)
                {
                    m_goTreeMoney.SetActive(true);
                    m_goTreeMoneySha.SetActive(true);
                }
                // m_UIState_1 is not touched here, so it stays hidden only if an earlier Mid
                // update hid it.
                m_UIState_0.SetActive(false);
                m_UIState_2.SetActive(false);
                m_UIState_3.SetActive(true);
                break;
            case GoldTree.eGoldTreeState.Full: /*돈열매 100개(최대)*/
                if (m_UIState_0 == null || m_UIState_3 == null || m_goTreeMax == null || m_goTreeMaxSha == null || m_goTreeMoney == null || m_goTreeMoneySha == null)
                {
                    return;
                }
                if (m_goTreeMoney.activeSelf == false)
                {
                    m_goTreeMoney.SetActive(true);
                    m_goTreeMoneySha.SetActive(true);
                }
                // Panels 1 and 2 are not hidden here. The max overlay and its shadow are added on
                // top of the regular fruit overlay, which stays on.
                m_UIState_0.SetActive(false);
                m_UIState_3.SetActive(true);
                m_goTreeMax.SetActive(true);
                m_goTreeMaxSha.SetActive(true);
                break;
        }
    }
}
