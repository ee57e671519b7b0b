/// <summary>
/// Lists guild grades eGD_Master 0, eGD_ViceMaster 1 and eGD_NewMember 2, with eGD_CNT equal to 3.
/// </summary>
public enum eGuildGrade
{
    eGD_Master,
    eGD_ViceMaster,
    eGD_NewMember,
    eGD_CNT,
}
