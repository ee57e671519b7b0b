namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// Delegate for Match events
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
