/*
 * Carries a ticket from the client: the retailer, game, customer number, auto-claim flag, total
 * and bet lines, with the token and access code from RequestBase.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A ticket for the current draw, or with GameIDLists for advance draws.
    /// </summary>
    public class TicketPost_Request : RequestBase
    {
        public int RetailerID { get; set; }
        public int GameID { get; set; }
        public int GameTypeID { get; set; }
        public string MobileNo { get; set; }
        public bool AutoClaim { get; set; }
        /// <summary>
        /// TotalAmount is set apart from Details; nothing here ties it to the lines' points and
        /// quantities.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public List<TicketDetails> Details { get; set; }
        public List<GameIDList> GameIDLists { get; set; }

        public class TicketDetails
        {
            public int ChanceID { get; set; }
            public string Item { get; set; }
            public decimal Point { get; set; }
            public decimal Qnty { get; set; }
        }

        /// <summary>
        /// Each entry pairs a draw ID with that draw's time.
        /// </summary>
        public class GameIDList
        {
            public int ID { get; set; }
            public DateTime DrawTime { get; set; }
        }
    }
}
