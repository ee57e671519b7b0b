/*
 * Holds one tutorial step's settings with sentinel defaults: -1 for indices, direction and lobby
 * value, empty strings, a zero nX/nY/nWidth/nHeight box, "-1" event texts, and ten line entries
 * reset by Init.
 */
using UnityEngine;

public class CTutorialData {
	public long nIdx;
	public int nQuater;
	public string Code;
	public sQuestInfo[]	aLineInfo;
	public string HelpMsg;
	public int nMsgBox;
	public int nDir;
    public int nX;
    public int nY;
    public int nWidth;
    public int nHeight;
	public string cmd;
	public int nCmdVal;
	public int nToLobby;
    public string EventTitle;
    public string EventDesc;
	
	public CTutorialData() {
		nIdx = -1;
		nQuater = -1;
		Code = string.Empty;
		HelpMsg = string.Empty;
		nDir = -1;
        nX = 0;
        nY = 0;
        nWidth = 0;
        nHeight = 0;
		aLineInfo = new sQuestInfo[10];
		for(int i = 0; i < 10; ++i)
			aLineInfo[i].Init();
		nToLobby = -1;
        EventTitle = "-1";
        EventDesc = "-1";
	}
}
