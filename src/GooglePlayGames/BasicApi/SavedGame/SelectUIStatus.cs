namespace GooglePlayGames.BasicApi.SavedGame {

  /// <summary>
  /// The status of the select UI operation.
  /// </summary>
  public enum SelectUIStatus {
    /// <summary>
    /// A saved game was selected.
    /// </summary>
    SavedGameSelected = 1,

    /// <summary>
    /// The user closed the UI.
    /// </summary>
    UserClosedUI,

    /// <summary>
    /// An internal error occured.
    /// </summary>
    InternalError = -1,

    /// <summary>
    /// Timeout error.
    /// </summary>
    TimeoutError = -2,

    /// <summary>
    /// Authentication error.
    /// </summary>
    AuthenticationError = -3,

    /// <summary>
    /// Error while processing data.
    /// </summary>
    BadInputError = -4,
  }
}
