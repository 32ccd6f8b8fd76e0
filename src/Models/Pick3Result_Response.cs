using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The Pick-3 result table: for each straight result, the winning items and win multiplier
    /// of the other play types (2 box, 3 front pair, 4 back pair, 5 split pair, 6 any).
    /// </summary>
    public class Pick3Result_Response : ResponseBase
    {
        public List<Pick3Result> datalist { get; set; }

        public class Pick3Result
        {
            public string Result { get; set; }
            public string Result_2 { get; set; }
            public string Result_3 { get; set; }
            public string Result_4 { get; set; }
            public string Result_5 { get; set; }
            public string Result_6 { get; set; }
            public int WinMultiply_2 { get; set; }
            public int WinMultiply_6 { get; set; }
        }
    }
}
