/*
 * Holds one note's data, and the widgets of one note row.
 */
using UnityEngine;

public class CNote
{
    public eNoteType etype;
    public string strSender;
    public long date;
    public string strMessage;
}

public class CUINote
{
    public UILabel name;
    public UILabel date;
    public UISprite icon;
    public UILabel text;
    public GameObject btn_0;
    public GameObject btn_1;
}
