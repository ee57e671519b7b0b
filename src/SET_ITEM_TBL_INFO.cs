/// <summary>
/// Pairs a SetItemData table record with an integer count, nSetCnt.
/// </summary>
public struct SET_ITEM_TBL_INFO
{
    public SetItemData tbl;
    public int nSetCnt;
}
