/// <summary>
/// Holds static, process-wide publisher settings and login state as plain fields with no methods,
/// so every caller reads and writes the same values. Private fixed identifiers and a banner code
/// sit beside public, changeable state: the banner and account-conversion switches, publisher type,
/// session token, user type, and guest, login, first-login and quest-lock flags.
/// </summary>
public class Publisher {
    static private string BANNER_CODE_FULL = "36_F";

    static private string GAME_ID = "36";
    static private int PUBLISHER_IDX = 52;
    static private int PLATFORM_IDX = 1;  //'1 - 웹'
    static private int RUNNING_TYPE = 1;    // K 1, Global 3

    static public bool m_bFullBaner = true;
    static public bool m_bConvertAccount = false;
    static public PublisherType m_PublisherType = PublisherType.CNT;

    public static string      Fenvirio_SessionToken = string.Empty; // 퍼블리셔 세션 토큰
    public static string      UserType = string.Empty;

    static public bool          m_bGuest = false;
    static public bool          m_bLogin = false;
    static public bool          m_bFenvirioLogin = false;
    static public bool          m_bFirstLogin = false;
    static public bool          m_bQuestLock = false;
}
