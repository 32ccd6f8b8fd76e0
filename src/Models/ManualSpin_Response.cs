namespace Models
{
    /// <summary>
    /// A manual-spin ticket settled at once: its result and winnings.
    /// </summary>
    public class ManualSpin_Response : ResponseBase
    {
        public int GameID { get; set; }
        public string Result { get; set; }
        public string JackpotMultiply { get; set; }
        public decimal Balance { get; set; }
        public decimal WinPoint { get; set; }
    }
}
