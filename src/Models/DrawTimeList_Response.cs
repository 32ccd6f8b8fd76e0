using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// Draws of the day across game types.
    /// </summary>
    public class DrawTimeList_Response : ResponseBase
    {
        public List<DrawTimeList> Datalist { get; set; }

        public class DrawTimeList
        {
            public int GameID { get; set; }
            public int GameTypeID { get; set; }
            public DateTime DrawTime { get; set; }
            /// <summary>
            /// Client-side selection in the advance draw list.
            /// </summary>
            public bool IsSelected { get; set; }
        }
    }
}
