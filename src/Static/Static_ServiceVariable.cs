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
                var url = Environment.GetEnvironmentVariable("GAME_SERVICE_URL");
                if (string.IsNullOrEmpty(url)) url = "http://localhost:5080/";
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        public static string AccessCode = "LT-TERMINAL-01";
        public static int ServiceRequestTimeout = 30;
        public static string ServiceRequestContentHeader = "Content-Type";
        public static string ServiceRequestContentType = "application/json";

        public static string DownloadURL_APK { get { return BaseURL + "download/"; } }

        public static string ServiceURL_UpdateCheck { get { return BaseURL + "api/app/version/{0}"; } }
        public static string ServiceURL_SettKeyValList { get { return BaseURL + "api/settings/common"; } }
        public static string ServiceURL_GetTodaysAllDraw { get { return BaseURL + "api/draw/all/{0}"; } }
        public static string ServiceURL_RetailerLogin { get { return BaseURL + "api/retailer/login"; } }
        public static string ServiceURL_RetailerVersionIDUpdate { get { return BaseURL + "api/retailer/version/{0}"; } }
        public static string ServiceURL_GetCustomer { get { return BaseURL + "api/customer/list"; } }
    }
}
