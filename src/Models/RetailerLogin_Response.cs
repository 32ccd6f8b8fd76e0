namespace Models
{
    /// <summary>
    /// The signed-in retailer: ID is the retailer ID, with its token, balance and settings.
    /// </summary>
    public class RetailerLogin_Response : ResponseBase
    {
        public string AuthToken { get; set; }
        public string Code { get; set; }
        public string UserName { get; set; }
        public decimal Balance { get; set; }
        public bool AutoBet { get; set; }
        public bool AutoClaim { get; set; }
        public bool IsPrintTicket { get; set; }
        public bool IsPrintCancel { get; set; }
        public bool IsPrintClaim { get; set; }
        public bool ShowAllDraw { get; set; }
        public bool ShowJackpot { get; set; }
    }
}
