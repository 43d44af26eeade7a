namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Invitation received delegate is invoked when an invitation is received.
    /// </summary>
    /// <param name="invitation">The invitation.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c> should automatically accept the invitation.</param>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
