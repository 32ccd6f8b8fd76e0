namespace Static
{
    /// <summary>
    /// Names of the branded client's files.
    /// </summary>
    public static class Static_BrandVariable
    {
        public static string ApkName = "LotteryTerminal.apk";
        public static string UpdaterName = "Updater.exe";
    }
}
