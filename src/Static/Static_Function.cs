using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using UnityEngine;

namespace Static
{
    /// <summary>
    /// Helpers shared by the scenes.
    /// </summary>
    public static class Static_Function
    {
        /// <summary>
        /// How a row or column value changes its cards.
        /// </summary>
        public enum MathAction
        {
            Add,
            Substract,
            Fixed
        }

        /// <summary>
        /// Which cards of a row or column a change reaches.
        /// </summary>
        public enum OddEvenAll
        {
            Odd,
            Even,
            All
        }

        /// <summary>
        /// Cuts the text to maxLength characters; null stays null.
        /// </summary>
        public static string TruncateLongString(string str, int maxLength)
        {
            if (string.IsNullOrEmpty(str) || str.Length <= maxLength)
                return str;
            return str.Substring(0, maxLength);
        }

        /// <summary>
        /// A 1D item as it is shown and printed: the draw's name before the item.
        /// </summary>
        public static string Prefix1D(string item, string drawName)
        {
            return (drawName ?? string.Empty) + item;
        }

        /// <summary>
        /// A series item ("0412": series 04, number 12) as a slip shows it: "04-12".
        /// </summary>
        public static string G2DPrintItemChange(string item)
        {
            if (item == null || item.Length < 3)
                return item;
            return item.Substring(0, item.Length - 2) + "-" + item.Substring(item.Length - 2);
        }

        public static string G4DPrintItemChange(string item)
        {
            return G2DPrintItemChange(item);
        }

        /// <summary>
        /// A Pick-3 item with the name of its play type.
        /// </summary>
        public static string Pick3PrintItemChange(string item, int chanceID)
        {
            return item + " " + (Assets.scripts.enums.EnumCardTypeP3)chanceID;
        }

        /// <summary>
        /// The name of a series of the multi-series games, 0 to 19: "01" to "20".
        /// </summary>
        public static string SeriesNameByIndex(int index, GameType gameType)
        {
            return (index + 1).ToString("00");
        }

        /// <summary>
        /// The quiz shapes: codes "0" to "9" are shapes 0 to 9, "A0" to "B9" shapes 10 to 29.
        /// Any other code has no shape and throws.
        /// </summary>
        public static int ShapeImageIndexByShapeCode(string code)
        {
            if (code != null && code.Length == 1 && char.IsDigit(code[0]))
                return code[0] - '0';
            if (code != null && code.Length == 2 && (code[0] == 'A' || code[0] == 'B') && char.IsDigit(code[1]))
                return 10 + (code[0] - 'A') * 10 + (code[1] - '0');
            throw new ArgumentException("Unknown shape code: " + code);
        }

        /// <summary>
        /// The figure of a three-digit patti: the last digit of the sum of its digits. Anything
        /// that is not digits gives an empty figure.
        /// </summary>
        public static string GetFigureFromPatti(string patti)
        {
            if (string.IsNullOrEmpty(patti) || !patti.All(char.IsDigit))
                return string.Empty;
            return (patti.Sum(c => c - '0') % 10).ToString();
        }

        private static readonly string[] RouletteRed = { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };

        /// <summary>
        /// Green for zero, red or black by the wheel's pockets; on the mini wheel odd numbers are
        /// red. For a text on a dark panel (forText) black shows as white.
        /// </summary>
        public static Color RouletteColorByResult(string result, bool isMini = false, bool forText = false)
        {
            if (result == "0" || result == "00")
                return Color.green;
            bool red = isMini ? int.TryParse(result, out var n) && n % 2 == 1 : RouletteRed.Contains(result);
            if (red)
                return Color.red;
            return forText ? Color.white : Color.black;
        }

        private static readonly Color[] LC12Colors = { Color.red, Color.green, new Color(0f, 0.3f, 1f) };

        /// <summary>
        /// The lucky-chance 12 numbers run red, green, blue in turn.
        /// </summary>
        public static Color LC12ColorByResult(string result)
        {
            if (!int.TryParse(result, out var n) || n < 1)
                return Color.white;
            return LC12Colors[(n - 1) % LC12Colors.Length];
        }

        private static readonly string[] HorseNames = { "Thunder", "Blaze", "Storm", "Comet", "Shadow", "Spirit", "Rocket", "Flash", "Arrow", "Duke", "Ranger", "Star" };

        private static readonly Color[] HorseColors =
        {
            Color.red, Color.green, new Color(0f, 0.3f, 1f), Color.yellow, new Color(1f, 0.5f, 0f), new Color(0.6f, 0f, 0.8f),
            Color.white, Color.black, new Color(0f, 0.8f, 0.8f), new Color(1f, 0.4f, 0.7f), new Color(0.5f, 0.3f, 0.1f), new Color(0.5f, 0.5f, 0.5f)
        };

        /// <summary>
        /// The horse a code 1 to 12 names; any other code has no name.
        /// </summary>
        public static string GetHorseNameByResult(string result)
        {
            if (!int.TryParse(result, out var n) || n < 1 || n > HorseNames.Length)
                return string.Empty;
            return HorseNames[n - 1];
        }

        public static Color LCHorseColorByResult(string result)
        {
            if (!int.TryParse(result, out var n) || n < 1 || n > HorseColors.Length)
                return Color.white;
            return HorseColors[n - 1];
        }

        /// <summary>
        /// The cards a result wins: the card of the result itself; on the digit games also the
        /// cards of its last one or two digits; on the lucky card game the dealt card; on G220
        /// the patti's figure.
        /// </summary>
        public static List<PlayCards> SearchWinningCards(GameType gameType, List<PlayCards> cards, string result)
        {
            if (string.IsNullOrEmpty(result))
                return new List<PlayCards>();
            switch (gameType)
            {
                case GameType.Triple_Chance:
                case GameType.TripleTwist:
                case GameType.DoubleTwist:
                    return cards.Where(x => x.Item.Length <= result.Length && result.EndsWith(x.Item)).ToList();
                case GameType.LCard:
                    return cards.Where(x => result.Length > 2 && x.Item == result.Substring(0, result.Length - 2)).ToList();
                case GameType.G220:
                    return cards.Where(x => x.Item == GetFigureFromPatti(result)).ToList();
                default:
                    return cards.Where(x => x.Item == result).ToList();
            }
        }

        /// <summary>
        /// The family of a two-digit number: both digits and their cuts (digit + 5), in either
        /// order. "12" gives 12, 17, 62, 67, 21, 26, 71, 76.
        /// </summary>
        public static string[] FindFamilyItem(string item)
        {
            if (item == null || item.Length != 2 || !item.All(char.IsDigit))
                return new string[0];
            int a = item[0] - '0', b = item[1] - '0';
            int[] aa = { a, (a + 5) % 10 }, bb = { b, (b + 5) % 10 };
            return aa.SelectMany(x => bb.SelectMany(y => new[] { $"{x}{y}", $"{y}{x}" })).Distinct().ToArray();
        }
    }
}
