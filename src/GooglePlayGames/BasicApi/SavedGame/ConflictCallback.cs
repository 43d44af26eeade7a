namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Provides a callback to resolve saved game conflicts.
    /// </summary>
    /// <seealso cref="ISavedGamesClient"/>
    public delegate void ConflictCallback(IConflictResolver resolver,
        ISavedGameMetadata original, byte[] originalData,
        ISavedGameMetadata unmerged, byte[] unmergedData);
}
