// Stands in for Google Play Games' IEvent: one event of the events client.
namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}
