namespace GooglePlayGames.BasicApi.SavedGame {

  /// <summary>
  /// The result of a saved game request call.
  /// </summary>
  public enum SavedGameRequestStatus {

    /// <summary>
    /// The operation succeeded.
    /// </summary>
    Success = 1,

    /// <summary>
    /// Timeout error.
    /// </summary>
    TimeoutError = -1,

    /// <summary>
    /// An internal error occured.
    /// </summary>
    InternalError = -2,

    /// <summary>
    /// An authentication error occured.
    /// </summary>
    AuthenticationError = -3,

    /// <summary>
    /// Error while processing data.
    /// </summary>
    BadInputError = -4,
  }
}
