// 상점 안내에 쓰이는 아이템 인덱스 (ItemTbl 의 wIdx)
public enum ITEM : ushort
{
	AP_10 = 2,		// AP 물약
	SP_10 = 3,		// SP 물약
}
