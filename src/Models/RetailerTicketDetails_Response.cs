/*
 * Carries one ticket's lines: each an item, its points and quantity, a chance ID and the play
 * type.
 */
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The lines of one ticket.
    /// </summary>
    public class RetailerTicketDetails_Response : ResponseBase
    {
        public List<RetailerTicketDetails> datalist { get; set; }

        public class RetailerTicketDetails
        {
            public string Item { get; set; }
            public decimal Point { get; set; }
            public decimal Qnty { get; set; }
            /// <summary>
            /// ChanceID is an int, as in TicketPost_Request.TicketDetails;
            /// Static_Function.Pick3PrintItemChange casts it to EnumCardTypeP3.
            /// </summary>
            public int ChanceID { get; set; }
            public string PlayType { get; set; }
        }
    }
}
