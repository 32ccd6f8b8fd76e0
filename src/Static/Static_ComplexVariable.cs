namespace Static
{
    /// <summary>
    /// State kept across game scenes.
    /// </summary>
    public static class Static_ComplexVariable
    {
        /// <summary>
        /// Game type ID of the last game scene opened while the flash message exists.
        /// </summary>
        public static int LastOpenedGame { get; set; }

        /// <summary>
        /// Amount of the last G4D ticket, shown on the G1D board.
        /// </summary>
        public static decimal G4DLastTicketAmt { get; set; }
    }
}
