using System.Collections.Generic;
using Assets.scripts.Models;
using Models;

namespace Static
{
    /// <summary>
    /// State shared by the scenes while the client runs: the signed-in retailer, the shared
    /// request, the selected game and the input lock.
    /// </summary>
    public static class Static_RuntimeVariable
    {
        public static bool LockUserInput { get; set; } = false;

        public static Common_Request Common_Request { get; set; } = new Common_Request();

        public static RetailerLogin_Response Retailer_Data { get; set; } = new RetailerLogin_Response();

        public static void Retailer_Data_clear()
        {
            Retailer_Data = new RetailerLogin_Response();
        }

        public static List<Sett_CommonKeyVal_Response.CommonKeyVal> CommonSettings { get; set; } = new List<Sett_CommonKeyVal_Response.CommonKeyVal>();

        public static List<DrawTimeList_Response.DrawTimeList> TodaysAllDrawList { get; set; } = new List<DrawTimeList_Response.DrawTimeList>();

        public static List<Customer_Response.CustomerList> CustomerList { get; set; } = new List<Customer_Response.CustomerList>();

        public static GameType SelectedGameType { get; set; }

        public static int DefaultChip = 1;
        public static int SelectedChip { get; set; } = 1;
    }
}
