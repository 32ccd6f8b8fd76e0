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

        /// <summary>
        /// The current draw of the open game scene.
        /// </summary>
        public static GetGameDetails_Response Draw_Data { get; set; } = new GetGameDetails_Response();

        /// <summary>
        /// The closed draw's result; null while it is being fetched.
        /// </summary>
        public static GetResult_Response Result_Data { get; set; }

        public static void Result_Data_clear()
        {
            Result_Data = new GetResult_Response();
        }

        /// <summary>
        /// The last posted board, for the repeat button.
        /// </summary>
        public static List<TicketPost_Request.TicketDetails> RepeatCardData { get; set; } = new List<TicketPost_Request.TicketDetails>();

        public static bool EraseModeEnabled { get; set; } = false;

        /// <summary>
        /// Whether the password and settings screens were opened from the game lobby.
        /// </summary>
        public static bool ChangePassFromLobby { get; set; } = false;
        public static bool SettingsFromLobby { get; set; } = false;

        /// <summary>
        /// Future draws for advance tickets, and how many of them are selected.
        /// </summary>
        public static List<DrawTimeList_Response.DrawTimeList> AdvanceDrawData { get; set; } = new List<DrawTimeList_Response.DrawTimeList>();
        public static int AdvanceSelectedCount { get; set; } = 0;

        /// <summary>
        /// The Pick-3 result table the result preview looks results up in.
        /// </summary>
        public static List<Pick3Result_Response.Pick3Result> P3ResultSchema { get; set; } = new List<Pick3Result_Response.Pick3Result>();

        public static G100D_Variable G100D { get; set; } = new G100D_Variable();

        /// <summary>
        /// State of the multi-series boards and the last posted ticket.
        /// </summary>
        public class G100D_Variable
        {
            public int LastTicketID { get; set; }

            /// <summary>
            /// The series the board copies to: the game scene's MultiSeries_SelectedList.
            /// </summary>
            public List<int> SelectedSeriesCnR { get; set; } = new List<int>();

            /// <summary>
            /// The series in focus as the quiz keys it: the game scene's MultiSeries_FocusedChance,
            /// which counts a series game's series from 1 while the quiz counts them from 0; other
            /// games have the quiz list's single entry, keyed 1.
            /// </summary>
            public int ActiveSeriesCnR
            {
                get
                {
                    var controller = UnityEngine.Object.FindObjectOfType<Assets.scripts.Games.GameController>();
                    if (controller == null) return 0;
                    bool series = SelectedGameType == GameType.G100D || SelectedGameType == GameType.G20D;
                    return series ? controller.MultiSeries_FocusedChance - 1 : 1;
                }
            }
        }

        public static int DefaultChip = 1;
        public static int SelectedChip { get; set; } = DefaultChip;
    }
}
