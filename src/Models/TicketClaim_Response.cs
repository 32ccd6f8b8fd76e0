namespace Models
{
    /// <summary>
    /// The answer to a claim or a cancel, with the new balance.
    /// </summary>
    public class TicketClaim_Response : ResponseBase
    {
        public decimal Balance { get; set; }
    }
}
