namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Conflict resolution strategy.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Use the saved game with the longest total playtime.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Use the saved game which is provided in the "original" parameter
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Use the saved game which is provided in the "unmerged" parameter
        /// </summary>
        UseUnmerged = 2
    }
}
