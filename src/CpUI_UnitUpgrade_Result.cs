/*
 * Holds paired before-and-after labels for level and six stats, so an upgrade result panel can
 * show each old value beside its new one.
 */
using UnityEngine;
using LitJson;

public class CpUI_UnitUpgrade_Result : MonoBehaviour {

    public UILabel   lvPrev; 
    public UILabel   lvNext;

    public UILabel   atkPrev;
    public UILabel   atkNext;

    public UILabel   defPrev;
    public UILabel   defNext;

    public UILabel   hpPrev;
    public UILabel   hpNext;

    public UILabel   powerPrev;
    public UILabel   powerNext;

    public UILabel   magicPrev;
    public UILabel   magicNext;

    public UILabel   regPrev;
    public UILabel   regNext;

}
