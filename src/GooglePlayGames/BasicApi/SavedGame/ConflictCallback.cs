namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Called when a conflict is detected.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver,
                                          ISavedGameMetadata original, byte[] originalData,
                                          ISavedGameMetadata unmerged, byte[] unmergedData);
}
