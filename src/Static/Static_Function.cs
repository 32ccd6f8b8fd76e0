namespace Static
{
    /// <summary>
    /// Helpers shared by the scenes.
    /// </summary>
    public static class Static_Function
    {
        /// <summary>
        /// Cuts the text to maxLength characters; null stays null.
        /// </summary>
        public static string TruncateLongString(string str, int maxLength)
        {
            if (string.IsNullOrEmpty(str) || str.Length <= maxLength)
                return str;
            return str.Substring(0, maxLength);
        }
    }
}
