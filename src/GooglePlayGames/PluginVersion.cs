namespace GooglePlayGames
{
    /// <summary>
    /// VersionKey refers to VersionKeyU5, so changing VersionKeyU5 changes VersionKey too.
    /// VersionString and VersionInt are separate literals, and nothing here ties them to each
    /// other.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The Version key in the CPP loader
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The version key in the Unity 5 loader that bootstraps CPP
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// The Version int.  An example would be 513 for v0.5.13
        /// </summary>
        public const int VersionInt = 2325;

        /// <summary>
        /// The version string.
        /// </summary>
        public const string VersionString = "0.9.15";

        /// <summary>
        /// Bump this each time you release CPP side changes without
        /// also bumping the Unity plugin version.  This should fix issues
        /// with previously cached C# code causing problems with later updates.
        /// This might also be caused by file changes not showing up in Unity.
        /// <para/>
        /// This must be identical to VersionKeyU5.
        /// </summary>
        public const string VersionKey = VersionKeyU5;

        /// <summary>
        /// The minimum gms core version code that must be present.
        /// </summary>
        public const int MinGmsCoreVersionCode = 0;
    }
}
