namespace Static
{
    /// <summary>
    /// Client settings: stored-preference encryption, bet limits and message timings.
    /// </summary>
    public static class Static_SettingsVariable
    {
        public static string ZPlayerPrefsPass = "lt-terminal-prefs";
        public static string ZPlayerPrefsSalt = "lt-terminal-salt";

        /// <summary>
        /// Seconds the win message stays on screen.
        /// </summary>
        public static float WinMsgShowTime = 3f;

        /// <summary>
        /// The smallest total a ticket may have.
        /// </summary>
        public static int MinTotalBet()
        {
            return 10;
        }

        /// <summary>
        /// The largest stake one card of the chance may hold.
        /// </summary>
        public static int MaxBetQuantiy(int chanceType)
        {
            return 500;
        }

        /// <summary>
        /// The smallest stake a card of the chance may hold; less clears the card.
        /// </summary>
        public static int MinBetQuantiy(int chanceType)
        {
            return 5;
        }
    }
}
