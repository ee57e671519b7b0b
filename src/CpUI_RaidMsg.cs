/*
 * Holds the label that displays a raid message; no behavior of its own.
 */
using UnityEngine;



public class CpUI_RaidMsg : MonoBehaviour
{
    public UILabel m_Message;
}
