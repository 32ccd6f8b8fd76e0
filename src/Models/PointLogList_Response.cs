using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The retailer's balance changes of a day: bets, claims and cancels.
    /// </summary>
    public class PointLogList_Response : ResponseBase
    {
        public List<RetailerPointLogList> datalist { get; set; }

        public class RetailerPointLogList
        {
            public int TicketID { get; set; }
            public string Barcode { get; set; }
            public DateTime DrawTime { get; set; }
            public string GameName { get; set; }
            public decimal PrevBal { get; set; }
            public decimal AddPoint { get; set; }
            public decimal MinusPoint { get; set; }
            public decimal NewBal { get; set; }
            public DateTime DnT { get; set; }
            /// <summary>
            /// "Ticket Bet", "Ticket Claim" or "Ticket Cancel".
            /// </summary>
            public string TicketAdjType { get; set; }
        }
    }
}
