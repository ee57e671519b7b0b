/// <summary>
/// Lists skill targets Oneself 0, Ally 1, Enemy 2 and Leader 3, with CNT equal to 4.
/// </summary>
public enum eSkillTarget
{
    Oneself,
    Ally,
    Enemy,
    Leader,
    CNT,
}
