// Stand-in game server: how results are drawn and bets are paid, from the games' result lists.
using System;
using System.Linq;
using Static;

namespace GameServer
{
    public static class Rules
    {
        /// <summary>The number of a game's top chance: three digits, two digits or one item.</summary>
        private static int TopChance(GameType type)
        {
            return type == GameType.Triple_Chance || type == GameType.TripleTwist ? 3 : type == GameType.DoubleTwist ? 2 : 1;
        }

        /// <summary>A result at random from the game's list: a patti for G220, a card and its side
        /// for the lucky card game.</summary>
        public static string Draw(int gameTypeID, Random rng)
        {
            var type = (GameType)gameTypeID;
            if (IsSeries(type))   // a number for each series: "SSNN,SSNN,..."
                return string.Join(",", Enumerable.Range(0, Static_ResultList.SeriesCount(type)).Select(sr => sr.ToString("00") + rng.Next(100).ToString("00")));
            if (type == GameType.G220 || type == GameType.GP3) return rng.Next(1000).ToString("000");
            if (type == GameType.LCard) return Static_ResultList.ResultList_LCARD[rng.Next(Static_ResultList.ResultList_LCARD.Count)];
            var list = Static_ResultList.ResultListByGameType(type, TopChance(type));
            return list.Count == 0 ? rng.Next(10).ToString() : list[rng.Next(list.Count)];
        }

        /// <summary>A line wins as the client's board shows it (Static_Function.SearchWinningCards)
        /// and pays its points times the number of items of its chance.</summary>
        public static bool IsSeries(GameType type) { return type == GameType.G20D || type == GameType.G100D; }

        public static decimal Pay(int gameTypeID, int chance, string item, decimal point, string result)
        {
            var type = (GameType)gameTypeID;
            if (string.IsNullOrEmpty(result) || item == null) return 0;
            if (IsSeries(type)) return result.Split(',').Contains(item) ? point * 100 : 0;
            if (type == GameType.GP3) return point * Pick3(chance, item, result);
            bool win;
            switch (type)
            {
                case GameType.Triple_Chance:
                case GameType.TripleTwist:
                case GameType.DoubleTwist:
                    win = item.Length <= result.Length && result.EndsWith(item); break;
                case GameType.LCard: win = result.StartsWith(item + "_"); break;
                case GameType.G220: win = Static_Function.GetFigureFromPatti(result) == item; break;
                default: win = item == result; break;
            }
            if (!win) return 0;
            int count = Static_ResultList.ResultListByGameType(type, Math.Max(1, chance)).Count;
            return point * Math.Max(count, 2);
        }

        /// <summary>Pick-3 pays by play type: straight 900, box (any order) 150, front, back and
        /// split pair 90, any digit in its place 4.</summary>
        private static int Pick3(int chance, string item, string result)
        {
            switch (chance)
            {
                case 1: return item == result ? 900 : 0;
                case 2: return string.Concat(item.OrderBy(c => c)) == string.Concat(result.OrderBy(c => c)) ? 150 : 0;
                case 3: return item == result.Substring(0, 2) ? 90 : 0;
                case 4: return item == result.Substring(1, 2) ? 90 : 0;
                case 5: return item == "" + result[0] + result[2] ? 90 : 0;
                default: return item.Where((c, i) => i < result.Length && c == result[i]).Any() ? 4 : 0;
            }
        }

        public static string GameName(int gameTypeID) { return ((GameType)gameTypeID).ToString().Replace('_', ' '); }

        /// <summary>Draws are named A to J in turn.</summary>
        public static string DrawName(int drawID) { return ((char)('A' + drawID % 10)).ToString(); }
    }
}
