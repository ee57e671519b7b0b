// Stands in for Google Play Games' Invitation: a multiplayer invitation.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}
