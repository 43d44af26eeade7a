namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Match delegate is invoked when a match update is received.
    /// </summary>
    /// <param name="match">The updated match.</param>
    /// <param name="shouldAutoLaunch">If set to <c>true</c> should automatically launch the match.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
