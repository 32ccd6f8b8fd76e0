/*
 * Holds printer connection-state and error codes, their text and severity lookups, and the printer
 * settings shared as static properties. Each lookup compares the given code against the static int
 * fields in turn and returns on the first match. Codes 0 to 7 are connection states for Bluetooth,
 * Wi-Fi and USB, while 1000 to 1010 and 9999 are error codes.
 */
namespace Static
{
    public static class Static_PrinterVariable
    {
        /// <summary>
        /// These are mutable statics rather than constants, so the lookups compare against whatever
        /// values they hold at call time.
        /// </summary>
        public static int BT_STATE_DISCONNECTED = 0;
        public static int BT_STATE_LISTEN = 1;
        public static int BT_STATE_CONNECTING = 2;
        public static int BT_STATE_CONNECTED = 3;
        
        public static int WIFI_STATE_CONNECTED = 4;
        public static int WIFI_STATE_DISCONNECTED = 5;
        
        public static int USB_STATE_CONNECTED = 6;
        public static int USB_STATE_DISCONNECTED = 7;
        
        public static int BT_NOT_AVALIBLE = 1000;
        public static int BT_UNABLE_CONNECT_TO_DEVICE = 1001;
        public static int BT_CONNECTION_LOST = 1002;
        public static int CONTEXT_ERROR = 1003;
        public static int WIFI_SEND_FAILED = 1004;
        public static int WIFI_CONNECT_ERROR = 1005;
        public static int USB_NOT_FIND_DEVICE = 1006;
        public static int USB_NO_PERMISSION = 1007;
        public static int BT_NO_PERMISSION = 1008;
        public static int DEVICE_NOT_CONNECTED = 1009;
        public static int IMAGE_NOT_FONUD = 1010;
        public static int NULL_POINTER_EXCEPTION = 9999;

        
        /// <summary>
        /// The numbers do not follow declaration order. Wifi is 0, so
        /// default(PrinterCommunicationMode) is Wifi, while CommunicationMode starts at Bluetooth.
        /// </summary>
        public enum PrinterCommunicationMode
        {
            Bluetooth = 1,
            Wifi = 0,
            USB = 2
        }
        
        public static PrinterCommunicationMode CommunicationMode { get; set; } =
            PrinterCommunicationMode.Bluetooth;

        public static bool IsConnected { get; set; } = false;
       
        public static bool FiftyEightMM_Paper { get; set; } =  true;

        public static bool HasError { get; set; } = false;
        

        /// <summary>
        /// Only the three disconnected states give Danger. Every other code, including connecting
        /// states and error codes, gives Success: 5 maps to Danger, but 1002 maps to Success.
        /// </summary>
        public static Assets.scripts.Utility.ErrorSeverity SeverityByCode(int code)
        {
            if (code == BT_STATE_DISCONNECTED || code == WIFI_STATE_DISCONNECTED || code == USB_STATE_DISCONNECTED)
            {
                return Assets.scripts.Utility.ErrorSeverity.Danger;
            }
            return Assets.scripts.Utility.ErrorSeverity.Success;
        }
        
        /// <summary>
        /// Covers state codes 0 to 7. Any other code, such as an error code like 1004, yields an
        /// empty string.
        /// </summary>
        public static string StatusByCode(int statusCode)
        {
            string printerStatus = "";
            if (statusCode == BT_STATE_DISCONNECTED)
            {
                printerStatus = "Bluetooth disconnected";
            }
            else if (statusCode == BT_STATE_LISTEN)
            {
                printerStatus = "Bluetooth is listening";
            }
            else if (statusCode == BT_STATE_CONNECTING)
            {
                printerStatus = "Bluetooth connecting";
            }
            else if (statusCode == BT_STATE_CONNECTED)
            {
                printerStatus = "Bluetooth connected";
            }else if ( statusCode == WIFI_STATE_CONNECTED) {
                printerStatus = "wifi connected";
            } else if ( statusCode == WIFI_STATE_DISCONNECTED) {
                printerStatus = "wifi disconnected";
            } else if ( statusCode == USB_STATE_CONNECTED) {
                printerStatus = "usb connected";
            } else if ( statusCode == USB_STATE_DISCONNECTED) {
                printerStatus = "usb disconnected";
            }

            return printerStatus;
        }

        /// <summary>
        /// Checks error codes 1000 to 1010 and then 9999. Anything else, including a state code
        /// such as 3, yields an empty string.
        /// </summary>
        public static string ErrorByCode(int errorCode)
        {
            if (errorCode == BT_NOT_AVALIBLE)
            {
                return "Bluetooth is not available on this device";
            }

            if (errorCode == BT_UNABLE_CONNECT_TO_DEVICE)
            {
                return "Unable to connect to Bluetooth";
            }

            if (errorCode == BT_CONNECTION_LOST)
            {
                return "Unable to connect Bluetooth or Bluetooth disconnect";
            }

            if (errorCode == CONTEXT_ERROR)
            {
                return "Context error";
            }

            if (errorCode == WIFI_SEND_FAILED)
            {
                return "WIFI failed to send data";
            }

            if (errorCode == WIFI_CONNECT_ERROR)
            {
                return "WIFI connection failed";
            }

            if (errorCode == USB_NOT_FIND_DEVICE)
            {
                return "USB connection failed";
            }

            if (errorCode == USB_NO_PERMISSION)
            {
                return "USB does not have permission";
            }

            if (errorCode == BT_NO_PERMISSION)
            {
                return "Bluetooth has no permissions";
            }

            if (errorCode == DEVICE_NOT_CONNECTED)
            {
                return "Device not connected";
            }

            if (errorCode == IMAGE_NOT_FONUD)
            {
                return "Image not found";
            }

            if (errorCode == NULL_POINTER_EXCEPTION)
            {
                return "null pointer exception";
            }

            return "";
        }

    }
}
