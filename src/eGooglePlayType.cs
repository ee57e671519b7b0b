/// <summary>
/// Lists three leaderboard types valued 0 to 2, then seven achievement types valued 3 to 9, with
/// the count member equal to 10.
/// </summary>
public enum eGooglePlayType
{
    //ranking
    eGPT_Leaderboard_Exp = 0,
    eGPT_Leaderboard_Gold,
    eGPT_Leaderboard_Arena,

    //achieve
    eGPT_Achievement_Stage,
    eGPT_Achievement_Weapon,
    eGPT_Achievement_Amor,
    eGPT_Achievement_Card,
    eGPT_Achievement_Unit,
    eGPT_Achievement_BossKill,
    eGPT_Achievement_Level,



    GOOGLEPLAY_TYPE_CNT,
}
