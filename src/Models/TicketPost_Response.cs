using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A posted ticket; an advance post fills the lists, one entry per draw.
    /// </summary>
    public class TicketPost_Response : ResponseBase
    {
        public decimal Balance { get; set; }
        public string Barcode { get; set; }
        public int TicketID { get; set; }
        public DateTime TicketTime { get; set; }
        public List<string> BarcodeList { get; set; }
        public List<int> TicketIDList { get; set; }
    }
}
