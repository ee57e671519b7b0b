/// <summary>
/// Lists store UI states Choice_UI 0 and Confirm_UI 1, with CNT equal to 2.
/// </summary>
public enum eStoreUIState
{
    Choice_UI,
    Confirm_UI,
    CNT,
}
