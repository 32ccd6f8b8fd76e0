using System;

namespace Models
{
    /// <summary>
    /// The answer to a claim or a cancel: the ticket's draw, its points, what was paid or
    /// refunded and when, and the new balance.
    /// </summary>
    public class TicketClaim_Response : ResponseBase
    {
        public decimal Balance { get; set; }
        public int GameID { get; set; }
        public string DrawName { get; set; }
        public DateTime DrawTime { get; set; }
        public decimal PlayAmt { get; set; }
        public decimal ClaimAmt { get; set; }
        public DateTime ClaimTime { get; set; }
        public DateTime CancelTime { get; set; }
    }
}
