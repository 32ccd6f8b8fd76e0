/*
 * Keeps the client's fixed text in one place: the app version and the server's reported version,
 * key names, the names of the scenes to load and the messages shown to the user. The only logic,
 * SceneNameByGameTypeID, picks a game scene from a game type ID. Every member is public and
 * static, and the fields are neither const nor readonly, so any code can reassign one and every
 * later reader sees the new value.
 */
namespace Static
{
    /// <summary>
    /// Fixed names, keys, scene names and user messages of the client.
    /// </summary>
    public static class Static_FixedVariable
    {
        /// <summary>
        /// AppVersionID is the client's own number; AppVersionIDServer starts at 0 and
        /// AppVersionForceRequired at false until something sets them, so a comparison made before
        /// that sees 12 against 0.
        /// </summary>
        public static int AppVersionID = 12;
        public static int AppVersionIDServer { get; set; } = 0;
        public static bool AppVersionForceRequired { get; set; } = false;

        /// <summary>
        /// A value saved under one key name is not found under another, so renaming a key orphans
        /// what was saved before.
        /// </summary>
        public static string Key_UserName = "UserName";
        public static string Key_Password = "Password";
        public static string Key_SystemID = "SystemID";

        /// <summary>
        /// Scene names must match the scenes as built to load; SceneName_LogReport holds
        /// "PointLog", and SceneName_TicketDetails and scene_History both hold "TicketDetails".
        /// </summary>
        public static string SceneName_Login = "Login";
        public static string SceneName_Updater = "Updater";
        public static string SceneName_GM_20D = "GM_20D";
        public static string SceneName_GM_100D = "GM_100D";
        public static string SceneName_GM_P3 = "GM_P3";
        public static string SceneName_GameSelection = "GameSelection";
        public static string SceneName_TicketDetails = "TicketDetails";
        public static string SceneName_LogReport = "PointLog";
        public static string SceneName_Settings = "Settings";
        public static string scene_Reports = "Reports";
        public static string scene_Results = "Results";
        public static string scene_History = "TicketDetails";
        public static string scene_Password = "Password";

        /// <summary>
        /// The game scene of a game type: 20D, 100D and Pick-3 have their own, the others are
        /// named after the game type.
        /// </summary>
        public static string SceneNameByGameTypeID(int gameTypeID)
        {
            // Casting an int to GameType never fails, so any value reaches the switch; the three
            // game types with their own scenes are matched first.
            switch ((GameType)gameTypeID)
            {
                case GameType.G20D: return SceneName_GM_20D;
                case GameType.G100D: return SceneName_GM_100D;
                case GameType.GP3: return SceneName_GM_P3;
                // The fallback uses the enum's ToString: a named member gives its name, so
                // GameType.LCard yields "GM_LCard", while an int with no member gives its digits,
                // so 999 yields "GM_999".
                default: return "GM_" + (GameType)gameTypeID;
            }
        }

        public static string gstno = "GSTIN 00AAAAA0000A0Z0";
        public static string key_PrinterAddress = "PrinterAddress";
        public static string key_PrinterName = "PrinterName";

        public static string Message_PleaseWait = "Please wait...";
        public static string Message_Saved = "Saved successfully";
        public static string Message_NewVersion = "New version available";
        public static string Message_BetTimeOver = "Bet time is over";
        public static string Message_PlaceYourBetPlz = "Place your bets please";
        public static string Message_Miniumum10Pnt = "Minimum 10 points required";
        public static string Message_MobileRequired = "Customer mobile number required";
        public static string Message_LowBalance = "Insufficient balance";
        public static string Message_LimitLow = "Bet is below the minimum limit";
        public static string Message_LimitExceeded = "Bet limit exceeded";
        public static string Message_BetInProgress = "Bet in progress, please wait";
        public static string Message_BoardCleared = "Board cleared";
        public static string Message_BoardMultiplied = "Board doubled";
        public static string Message_BoardRepeated = "Board repeated";
        /// <summary>
        /// These two messages end in a colon or a full stop followed by a space, so text appended
        /// after them reads on as one sentence.
        /// </summary>
        public static string Message_TicketPostSucceded = "Ticket posted: ";
        public static string Message_TicketPostError = "Unable to post the ticket. ";
        public static string Message_NoMoreBet = "No more bets";
        public static string Message_ClaimNotFound = "Please enter a ticket number";
        public static string Message_CancelSuccedded = "Ticket cancelled";
        public static string Message_TicketCancelError = "Unable to cancel the ticket";
        public static string Message_TicketClaimError = "Unable to claim the ticket";
        public static string Message_TicketDetailsError = "Unable to load the ticket details";
        public static string Message_SingleItemAllowed = "Only one item may be played";
        public static string Message_PrinterNotSelected = "Printer not selected";
        public static string Message_PasswordBlank = "Please fill in all password fields";
        public static string Message_PasswordNotMatch = "The new passwords do not match";
        public static string Message_PasswordMinRequire = "The new password needs at least 5 characters";
        public static string Message_UnableToCollectReport = "Unable to collect the report";
        public static string Message_TicketDataLoad = "Unable to load the data";
        public static string Message_PointLogLoad = "Unable to load the point log";
        public static string Message_InputBarcode = "Please enter or scan the barcode";

        /// <summary>
        /// Despite the Error_Code_ prefix these hold message text, not codes.
        /// </summary>
        public static string Error_Code_NetworkIssue = "Network issue";
        public static string Error_Code_RequiredInput = "Please fill all required fields";
        public static string Error_Code_UpdaterMissing = "Updater not found";
        public static string Error_Code_InternalSystemError = "Internal system error";
        public static string Error_Code_UnableToGetDrawDetails = "Unable to get the draw details";
    }
}
