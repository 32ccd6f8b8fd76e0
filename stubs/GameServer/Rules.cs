// Stand-in game server: how results are drawn and bets are paid, from the games' result lists.
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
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

        /// <summary>Pick-3 pays by play type as its result table gives: straight 900; box, front, back
        /// and split pair and any by the table's items, box and any at the table's multipliers, pairs 90.</summary>
        private static int Pick3(int chance, string item, string result)
        {
            var row = Pick3Table.Value[int.Parse(result)];
            switch (chance)
            {
                case 1: return item == result ? 900 : 0;
                case 2: return row.Result_2.Split(',').Contains(item) ? row.WinMultiply_2 : 0;
                case 3: return item == row.Result_3 ? 90 : 0;
                case 4: return item == row.Result_4 ? 90 : 0;
                case 5: return item == row.Result_5 ? 90 : 0;
                default: return row.Result_6.Split(',').Contains(item) ? row.WinMultiply_6 : 0;
            }
        }

        /// <summary>The Pick-3 result table, a row for each straight result 000 to 999: box wins on the
        /// result's digits in any order (900, 282 or 141 for one, three or six orders); any wins on an
        /// item that holds two of the result's digits in any order (30, 11 or 4 for a result of one,
        /// two or three different digits).</summary>
        public static readonly Lazy<List<Pick3Result_Response.Pick3Result>> Pick3Table = new Lazy<List<Pick3Result_Response.Pick3Result>>(() =>
        {
            var items = Enumerable.Range(0, 1000).Select(n => n.ToString("000")).ToList();
            return items.Select(r =>
            {
                var box = items.Where(i => Shared(i, r) == 3).ToList();
                int kinds = r.Distinct().Count();
                return new Pick3Result_Response.Pick3Result
                {
                    Result = r, Result_2 = string.Join(",", box), WinMultiply_2 = box.Count == 1 ? 900 : box.Count == 3 ? 282 : 141,
                    Result_3 = r.Substring(0, 2), Result_4 = r.Substring(1, 2), Result_5 = "" + r[0] + r[2],
                    Result_6 = string.Join(",", items.Where(i => Shared(i, r) >= 2)), WinMultiply_6 = kinds == 1 ? 30 : kinds == 2 ? 11 : 4
                };
            }).ToList();
        });

        /// <summary>How many of the result's digits the item holds, in any order.</summary>
        private static int Shared(string item, string result)
        {
            var rest = result.ToList();
            return item.Count(c => rest.Remove(c));
        }

        public static string GameName(int gameTypeID) { return ((GameType)gameTypeID).ToString().Replace('_', ' '); }

        /// <summary>Draws are named A to J in turn.</summary>
        public static string DrawName(int drawID) { return ((char)('A' + drawID % 10)).ToString(); }
    }
}
