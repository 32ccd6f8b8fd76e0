namespace Static
{
    /// <summary>
    /// Fixed names, keys, scene names and user messages of the client.
    /// </summary>
    public static class Static_FixedVariable
    {
        public static int AppVersionID = 12;
        public static int AppVersionIDServer { get; set; } = 0;
        public static bool AppVersionForceRequired { get; set; } = false;

        public static string Key_UserName = "UserName";
        public static string Key_Password = "Password";
        public static string Key_SystemID = "SystemID";

        public static string SceneName_Login = "Login";
        public static string SceneName_Updater = "Updater";
        public static string SceneName_GM_20D = "GM_20D";

        public static string Message_PleaseWait = "Please wait...";
        public static string Message_Saved = "Saved successfully";
        public static string Message_NewVersion = "New version available";

        public static string Error_Code_NetworkIssue = "Network issue";
        public static string Error_Code_RequiredInput = "Please fill all required fields";
        public static string Error_Code_UpdaterMissing = "Updater not found";
    }
}
