namespace Static
{
    /// <summary>
    /// Client settings: stored-preference encryption and message timings.
    /// </summary>
    public static class Static_SettingsVariable
    {
        public static string ZPlayerPrefabPass = "lt-terminal-prefs";
        public static string ZPlayerPrefabSalt = "lt-terminal-salt";

        /// <summary>
        /// Seconds the win message stays on screen.
        /// </summary>
        public static float WinMsgShowTime = 3f;
    }
}
