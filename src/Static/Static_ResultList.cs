using System;
using System.Collections.Generic;
using System.Linq;

namespace Static
{
    /// <summary>
    /// The items each game draws from, in the order they stand on the wheel or board.
    /// </summary>
    public static class Static_ResultList
    {
        private static readonly string[] Suits = { "C", "D", "H", "S" };

        private static List<string> Cards(params string[] ranks)
        {
            return ranks.SelectMany(r => Suits.Select(s => r + s)).ToList();
        }

        private static List<string> Numbers(int from, int to, string format = "0")
        {
            return Enumerable.Range(from, to - from + 1).Select(n => n.ToString(format)).ToList();
        }

        public static List<string> ResultList_12 = Cards("J", "Q", "K");
        public static List<string> ResultList_12Twist = Cards("J", "Q", "K");
        public static List<string> ResultList_16 = Cards("J", "Q", "K", "A");
        public static List<string> ResultList_24 = Cards("9", "T", "J", "Q", "K", "A");
        public static List<string> ResultList_52 = Cards("2", "3", "4", "5", "6", "7", "8", "9", "T", "J", "Q", "K", "A");
        public static List<string> ResultList_LC10 = Numbers(0, 9);
        public static List<string> ResultList_LC12 = Numbers(1, 12);
        public static List<string> ResultList_LCHR = Numbers(1, 12);

        /// <summary>
        /// Lucky card: the card alone, and the result, which is the card with the side it falls
        /// on ("_A" andar, "_B" bahar).
        /// </summary>
        public static List<string> ResultList_LCARD_Only = Cards("2", "3", "4", "5", "6", "7", "8", "9", "T", "J", "Q", "K", "A");
        public static List<string> ResultList_LCARD = ResultList_LCARD_Only.SelectMany(c => new[] { c + "_A", c + "_B" }).ToList();

        /// <summary>
        /// Roulette wheels in pocket order.
        /// </summary>
        public static List<string> ResultList_AR = new List<string> { "0", "28", "9", "26", "30", "11", "7", "20", "32", "17", "5", "22", "34", "15", "3", "24", "36", "13", "1", "00", "27", "10", "25", "29", "12", "8", "19", "31", "18", "6", "21", "33", "16", "4", "23", "35", "14", "2" };
        public static List<string> ResultList_ER = new List<string> { "0", "32", "15", "19", "4", "21", "2", "25", "17", "34", "6", "27", "13", "36", "11", "30", "8", "23", "10", "5", "24", "16", "33", "1", "20", "14", "31", "9", "22", "18", "29", "7", "28", "12", "35", "3", "26" };
        public static List<string> ResultList_MR = Numbers(0, 12);

        private static readonly List<string> Digits = Numbers(0, 9);

        /// <summary>
        /// The series of the 20D (twenty) and 100D (ten) boards: an item "SSNN" is number NN of
        /// series SS, and a draw gives each series a number.
        /// </summary>
        public static int SeriesCount(GameType gameType)
        {
            return gameType == GameType.G20D ? 20 : 10;
        }

        /// <summary>
        /// The board items of a game type and chance: chance 1 is the last digit, 2 the last two
        /// and 3 all three of a three-digit game. Empty for a game played on typed boards.
        /// </summary>
        public static List<string> ResultListByGameType(GameType gameType, int chance = 1)
        {
            switch (gameType)
            {
                case GameType.G1D:
                case GameType.Spin2WinTwist:
                case GameType.G220:
                    return Digits;
                case GameType.Andar_Bahar: return new List<string> { "A", "B" };
                case GameType.Triple_Chance:
                case GameType.TripleTwist:
                    return chance == 3 ? Numbers(0, 999, "000") : chance == 2 ? Numbers(0, 99, "00") : Digits;
                case GameType.DoubleTwist: return chance == 2 ? Numbers(0, 99, "00") : Digits;
                case GameType.Amerikan_Roulette: return ResultList_AR;
                case GameType.European_Roulette:
                case GameType.RouletteSpin:
                    return ResultList_ER;
                case GameType.Mini_Roulette: return ResultList_MR;
                case GameType.Card_Joker: return ResultList_12;
                case GameType.Card_12Twist: return ResultList_12Twist;
                case GameType.Card_16:
                case GameType.Card16Twist:
                    return ResultList_16;
                case GameType.Card_24: return ResultList_24;
                case GameType.Card52: return ResultList_52;
                case GameType.LC10: return ResultList_LC10;
                case GameType.LC12: return ResultList_LC12;
                case GameType.LCHorse: return ResultList_LCHR;
                case GameType.LCard: return ResultList_LCARD_Only;
                case GameType.Card120: return Numbers(1, 120);
                default: return new List<string>();
            }
        }

        /// <summary>
        /// The wheel angle that shows the item: its place on the wheel times the pocket width.
        /// Inner rings of the digit wheels (Double, Triple) carry the ten digits. An item the
        /// wheel does not carry gives 0.
        /// </summary>
        public static int GetWheelAngle(GameType gameType, string item, WheelPosition position)
        {
            var wheel = position == WheelPosition.Single ? ResultListByGameType(gameType) : Digits;
            int index = wheel.IndexOf(item);
            if (index < 0) return 0;
            return index * 360 / wheel.Count;
        }
    }
}
