namespace Models
{
    /// <summary>
    /// A closed draw's result with the retailer's winnings and new balance. R_02 to R_20 are the
    /// other series' results of a multi-series game (ten on 100D, twenty on 20D).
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
        public string R_11 { get; set; }
        public string R_12 { get; set; }
        public string R_13 { get; set; }
        public string R_14 { get; set; }
        public string R_15 { get; set; }
        public string R_16 { get; set; }
        public string R_17 { get; set; }
        public string R_18 { get; set; }
        public string R_19 { get; set; }
        public string R_20 { get; set; }
    }
}
