namespace Static
{
    /// <summary>
    /// Names of the branded client: its name on slips, its logo and its files.
    /// </summary>
    public static class Static_BrandVariable
    {
        public static string BrandName = "Lottery Terminal";
        public static string PrintLogoLocation = "logo.png";
        public static string ApkName = "LotteryTerminal.apk";
        public static string UpdaterName = "Updater.exe";
    }
}
