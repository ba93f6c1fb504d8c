namespace SelbeRix.Utils
{
    /// <summary>
    /// The build's configuration: a Debug build (DEBUG defined) is a debug build of the game, which
    /// shows the cheat and test entries and logs under the "default" tag.
    /// </summary>
    public static class BuildSettings
    {
#if DEBUG
        public static readonly bool IsDebug = true;
#else
        public static readonly bool IsDebug = false;
#endif
    }
}
