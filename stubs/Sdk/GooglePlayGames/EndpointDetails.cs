// Stands in for Google Play Games' EndpointDetails: a Nearby endpoint that discovery found.
namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}
