using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The lines of one ticket.
    /// </summary>
    public class RetailerTicketDetails_Response : ResponseBase
    {
        public List<TicketDetails> datalist { get; set; }

        public class TicketDetails
        {
            public string Item { get; set; }
            public decimal Point { get; set; }
        }
    }
}
