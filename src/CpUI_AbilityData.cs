/*
 * Holds the labels and sprites of one ability row. Init hides the row and its ability label, the
 * Active methods show them again, and SetPos places the row at a downward y offset.
 */
using UnityEngine;

public class CpUI_AbilityData : MonoBehaviour {

    public UILabel ul_title;
    public UILabel ul_ability;
    public UILabel ul_value;
    public UISprite us_icon;
    public UISprite us_line;
    public UISprite us_bg;

    public GameObject go_obj;
    private Vector3 m_MoveValue;

    public enum eUIMoveType
    {   
        Left,
        Right,
        Up,
        Down,
    }

    public void Init()
    {
        go_obj.SetActive(false);
        AbilityActivefalse();
    }

    public void ActiveTrue()
    {
        go_obj.SetActive(true);
    }

    public void AbilityActiveTrue()
    {
        ul_ability.gameObject.SetActive(true);
    }

    public void AbilityActivefalse()
    {
        ul_ability.gameObject.SetActive(false);
    }

    public void SetPos(float HeightValue)
    {
        if (go_obj == null)
        {
            MsgBox.Open(eMsgBoxType.Dev, "CpUI_Ability GameObject Null", "GameObject Null",
                eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default");
        }

        Vector3 tempVec = go_obj.transform.localPosition;
        // Negated so that a positive height moves the row downward: 120 gives y -120, and x and z
        // stay unchanged.
        tempVec.y = -HeightValue;
        go_obj.transform.localPosition = tempVec;
    }

}
