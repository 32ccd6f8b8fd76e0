/*
 * Carries a list of the retailer's tickets, each with its barcode, game, draw, times, points and,
 * where set, its result.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The retailer's tickets.
    /// </summary>
    public class RetailerTicketList_Response : ResponseBase
    {
        public List<RetailerTicketList> datalist { get; set; }

        public class RetailerTicketList
        {
            public int TicketID { get; set; }
            public string Barcode { get; set; }
            public int GameID { get; set; }
            public string GameName { get; set; }
            public DateTime DrawTime { get; set; }
            public DateTime TicketTime { get; set; }
            /// <summary>
            /// Sale, win and claim points are separate decimals, so the amount won and the amount
            /// claimed are held apart and can differ.
            /// </summary>
            public decimal SalePoint { get; set; }
            public decimal WinPoint { get; set; }
            public decimal ClaimPoint { get; set; }
            public string DrawName { get; set; }
            public string Result { get; set; }
            public string JackpotMultiply { get; set; }
        }
    }
}
