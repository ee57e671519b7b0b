// Stands in for Google Play Games' TurnBasedMatch: a turn-based multiplayer match.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch
    {
    }
}
