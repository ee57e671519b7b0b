// Stands in for Google Play Games' ResponseStatus: the status a request's callback gets.
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
    }
}
