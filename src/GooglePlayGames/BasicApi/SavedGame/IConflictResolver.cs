namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Represents a saved game conflict.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses the given metadata version to resolve the conflict.
        /// </summary>
        /// <param name="chosenMetadata">Metadata for the game resolving the conflict.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
