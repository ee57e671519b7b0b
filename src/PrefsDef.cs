/// <summary>
/// Holds string keys, each equal to its own constant name, for gift and note check times and game
/// version.
/// </summary>
public class PrefsDef
{
    public PrefsDef ()
    {

    }

    #region [ Note ]
    public const string GIFT_LAST_CHECK_TIME    = "GIFT_LAST_CHECK_TIME";
    public const string NOTE_LAST_CHECK_TIME    = "NOTE_LAST_CHECK_TIME";
    #endregion

    #region [ PrefsDef ]

    public const string GAME_VER                = "GAME_VER";

    #endregion
}
