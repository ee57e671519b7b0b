// Stands in for Google Play Games' ISavedGameMetadata: the description of a saved game.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
    }
}
