/*
 * Holds the client's request settings and the address of each server call. Every URL is a property
 * that rebuilds itself from BaseURL on each read, so a changed environment variable shows up in
 * the next URL read, not only at startup. Addresses containing {0}, {1} and so on are composite
 * format items that stay unfilled here, and the calling code must supply the values in that
 * positional order.
 */
using System;

namespace Static
{
    /// <summary>
    /// Game server addresses. Every URL is built from one base address, given by the environment
    /// variable GAME_SERVICE_URL (default http://localhost:5080/).
    /// </summary>
    public static class Static_ServiceVariable
    {
        public static string BaseURL
        {
            get
            {
                // Read on every access and never cached; an unset or empty variable falls back to
                // the local default.
                var url = Environment.GetEnvironmentVariable("GAME_SERVICE_URL");
                if (string.IsNullOrEmpty(url)) url = "http://localhost:5080/";
                // Adds a trailing slash only when the value lacks one, so each path below can be
                // appended as "api/..." without a slash of its own; a value already ending in "/"
                // is returned as it is, so one ending in "//" keeps both.
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        public static string AccessCode = "LT-TERMINAL-01";
        public static int ServiceRequestTimeout = 30;
        public static string ServiceRequestContentHeader = "Content-Type";
        public static string ServiceRequestContentType = "application/json";

        /// <summary>
        /// Like every URL below, this is a get-only property rather than a field, so it follows
        /// BaseURL whenever that changes.
        /// </summary>
        public static string DownloadURL_APK { get { return BaseURL + "download/"; } }

        public static string ServiceURL_UpdateCheck { get { return BaseURL + "api/app/version/{0}"; } }
        public static string ServiceURL_SettKeyValList { get { return BaseURL + "api/settings/common"; } }
        public static string ServiceURL_GetTodaysAllDraw { get { return BaseURL + "api/draw/all/{0}"; } }
        public static string ServiceURL_RetailerLogin { get { return BaseURL + "api/retailer/login"; } }
        public static string ServiceURL_RetailerVersionIDUpdate { get { return BaseURL + "api/retailer/version/{0}"; } }
        public static string ServiceURL_GetCustomer { get { return BaseURL + "api/customer/list"; } }
        public static string ServiceURL_GetGameDetails { get { return BaseURL + "api/game/details/{0}"; } }
        public static string ServiceURL_GetResult { get { return BaseURL + "api/game/result"; } }
        public static string ServiceURL_TicketPost { get { return BaseURL + "api/ticket/post"; } }
        public static string ServiceURL_TicketPostAdvance { get { return BaseURL + "api/ticket/postadvance"; } }
        public static string ServiceURL_ManualSpin { get { return BaseURL + "api/ticket/manualspin"; } }
        public static string ServiceURL_DrawTimeList { get { return BaseURL + "api/draw/advance"; } }
        public static string ServiceURL_TicketClaim { get { return BaseURL + "api/ticket/claim/{0}/{1}"; } }
        public static string ServiceURL_TicketCancel { get { return BaseURL + "api/ticket/cancel/{0}"; } }
        public static string ServiceURL_RetailerTicketInfoByID { get { return BaseURL + "api/ticket/info/{0}"; } }
        public static string ServiceURL_RetailerTicketDetails { get { return BaseURL + "api/ticket/details/{0}"; } }
        public static string ServiceURL_RetailerPasswordChange { get { return BaseURL + "api/retailer/password"; } }
        /// <summary>
        /// Five positional items, the most of any URL here. The caller's arguments must come in the
        /// same order as the path segments, because a swapped pair still forms a valid path.
        /// </summary>
        public static string ServiceURL_RetailerSettUpdate { get { return BaseURL + "api/retailer/settings/{0}/{1}/{2}/{3}/{4}"; } }
        public static string ServiceURL_RetailerSaleReport { get { return BaseURL + "api/report/sale/{0}/{1}"; } }
        public static string ServiceURL_PointLogList { get { return BaseURL + "api/report/pointlog/{0}"; } }
        public static string ServiceURL_P3ResultSchema { get { return BaseURL + "api/game/p3result"; } }
        public static string ServiceURL_ResultList { get { return BaseURL + "api/game/results/{0}"; } }
        public static string ServiceURL_RetailerTicketList { get { return BaseURL + "api/ticket/list/{0}/{1}"; } }
        public static string ServiceURL_TicketClaimAll { get { return BaseURL + "api/ticket/claimall"; } }
        public static string ServiceURL_GetQuizData { get { return BaseURL + "api/quiz/list/{0}/{1}"; } }
        public static string ServiceURL_GetQuizDataCurrent { get { return BaseURL + "api/quiz/current/{0}/{1}"; } }
        public static string ServiceURL_RetailerLogout { get { return BaseURL + "api/retailer/logout"; } }
    }
}
