namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Source to read or write the saved game.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Indicates that the data can be retrieved from either the local cache,
        /// or a networking operation if the cache is out of date.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Indicates that the data should be retrieved over the network.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
