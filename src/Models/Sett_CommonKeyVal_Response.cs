using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// Settings shared by all retailers, as key and value pairs.
    /// </summary>
    public class Sett_CommonKeyVal_Response : ResponseBase
    {
        public List<CommonKeyVal> datalist { get; set; }

        public class CommonKeyVal
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }
}
