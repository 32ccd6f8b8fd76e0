/*
 * Carries a list of one day's draw results for a game, each row with its game, draw name and time,
 * result text, multiplier and up to twenty series results.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A day's results of the selected game.
    /// </summary>
    public class GetRecentResult_Response : ResponseBase
    {
        /// <summary>
        /// Named datalist in lower case, unlike Datalist in DrawTimeList_Response; it is null, not
        /// empty, until set.
        /// </summary>
        public List<RecentResultList> datalist { get; set; }

        /// <summary>
        /// One draw's result; a multi-series game fills R_00 to R_19.
        /// </summary>
        public class RecentResultList
        {
            public int GameID { get; set; }
            public string DrawName { get; set; }
            public DateTime DrawTime { get; set; }
            public string Result { get; set; }
            /// <summary>
            /// The multiplier is text, as in GetResult_Response.
            /// </summary>
            public string JackpotMultiply { get; set; }
            /// <summary>
            /// Twenty series slots, R_00 to R_19, against the hundred of
            /// GetGameDetails_Response.OldResult; each stays null unless filled.
            /// </summary>
            public string R_00 { get; set; }
            public string R_01 { get; set; }
            public string R_02 { get; set; }
            public string R_03 { get; set; }
            public string R_04 { get; set; }
            public string R_05 { get; set; }
            public string R_06 { get; set; }
            public string R_07 { get; set; }
            public string R_08 { get; set; }
            public string R_09 { get; set; }
            public string R_10 { get; set; }
            public string R_11 { get; set; }
            public string R_12 { get; set; }
            public string R_13 { get; set; }
            public string R_14 { get; set; }
            public string R_15 { get; set; }
            public string R_16 { get; set; }
            public string R_17 { get; set; }
            public string R_18 { get; set; }
            public string R_19 { get; set; }
        }
    }
}
