namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// Delegate for received invitations
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
