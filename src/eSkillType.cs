/// <summary>
/// Lists skill types Active 0 and Passive 1, with CNT equal to 2.
/// </summary>
public enum eSkillType
{
    Active,
    Passive,
    CNT,
}
