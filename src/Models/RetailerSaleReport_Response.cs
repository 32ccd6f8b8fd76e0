/*
 * Carries the retailer's per-day totals as a list of RetailerSaleReport rows, each keyed by Date.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The retailer's sales and claims, a row per day.
    /// </summary>
    public class RetailerSaleReport_Response : ResponseBase
    {
        public List<RetailerSaleReport> datalist { get; set; }

        public class RetailerSaleReport
        {
            public DateTime Date { get; set; }
            /// <summary>
            /// All amounts are decimal, so sums and differences between them stay exact.
            /// </summary>
            public decimal SalePoint { get; set; }
            public decimal ClaimPoint { get; set; }
            public decimal EndsPoint { get; set; }
            public decimal Commi { get; set; }
            public decimal BONUS { get; set; }
            public decimal NTP { get; set; }
        }
    }
}
