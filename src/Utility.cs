/*
 * Provides regex validation helpers. CheckIsUrlFormat passes a loose URL pattern to CheckIsFormat,
 * which rejects null or blank input before matching.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class Utility
{
    public static bool CheckIsUrlFormat(string strValue)
    {
        // The pattern is unanchored, so any matching substring passes; "see a.b" matches via
        // "a.b".
        return CheckIsFormat(@"(http://)?([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?", strValue);
    }


    /// <summary>
    /// 根據規則來驗證指定字串是否符合給定的正規表示式 (Regex)
    /// </summary>
    /// <param name="strRegex">設定的正規表示式</param>
    /// <param name="strValue">要驗證的字串</param>
    /// <returns></returns>
    public static bool CheckIsFormat(string strRegex, string strValue)
    {
        if (strValue != null && strValue.Trim() != string.Empty)
            return new Regex(strRegex).IsMatch(strValue);

        return false;
    }
}
