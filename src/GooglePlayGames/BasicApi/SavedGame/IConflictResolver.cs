namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Represents something that can resolve conflicts between saved games.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Choses the metadata to use among the suggested metadata.
        /// </summary>
        /// <remarks>This method is used to either pick one of the given metadata 
        /// objects, or retrieve saved game metadata corresponding to a data that
        /// has been merged based on domain knowledge.</remarks>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
