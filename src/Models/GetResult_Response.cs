namespace Models
{
    /// <summary>
    /// A closed draw's result with the retailer's winnings and new balance. R_02 to R_10 are the
    /// other series' results of a multi-series game.
    /// </summary>
    public class GetResult_Response : ResponseBase
    {
        public int GameID { get; set; }
        public string Result { get; set; }
        public string JackpotMultiply { get; set; }
        public double Balance { get; set; }
        public decimal WinPoint { get; set; }
        public string R_02 { get; set; }
        public string R_03 { get; set; }
        public string R_04 { get; set; }
        public string R_05 { get; set; }
        public string R_06 { get; set; }
        public string R_07 { get; set; }
        public string R_08 { get; set; }
        public string R_09 { get; set; }
        public string R_10 { get; set; }
    }
}
