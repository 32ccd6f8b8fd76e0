// Stand-in game server: its in-memory state, seeded from seed.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Retailer
    {
        public int ID;
        public string Code, Password, UserName;
        public decimal Balance;
        public bool AutoBet, AutoClaim, IsPrintTicket, IsPrintCancel, IsPrintClaim, ShowAllDraw, ShowJackpot;
        public int VersionID;
    }

    public class Customer
    {
        public int ID, RetailerID;
        public string CustName, MobileNo;
        public bool IsVerified, IsActive;
    }

    public class Ticket
    {
        public int TicketID, RetailerID, GameTypeID, GameID;
        public string Barcode, MobileNo;
        public DateTime DrawTime, TicketTime, ClaimTime;
        public decimal Total, WinPoint;
        public bool Claimed, Cancelled;
        public List<JObject> Details = new List<JObject>();
    }

    /// <summary>A change of a retailer's balance.</summary>
    public class LedgerEntry
    {
        public int RetailerID;
        public Ticket Ticket;
        public decimal PrevBal, AddPoint, MinusPoint, NewBal;
        public DateTime DnT;
        public string TicketAdjType;
    }

    public class ServerState
    {
        public string AccessCode;
        public int VersionID;
        public bool ForceUpdate;
        public int DrawIntervalSeconds = 120;
        public List<JObject> CommonSettings = new List<JObject>();
        public List<Retailer> Retailers = new List<Retailer>();
        public List<Customer> Customers = new List<Customer>();

        /// <summary>Signed-in sessions: auth token to retailer ID.</summary>
        [JsonIgnore] public readonly Dictionary<string, int> Sessions = new Dictionary<string, int>();
        /// <summary>Shift of the server clock, so a test can move time on.</summary>
        [JsonIgnore] public TimeSpan ClockOffset = TimeSpan.Zero;
        /// <summary>The server clock; a test sets it to follow the client's engine time.</summary>
        [JsonIgnore] public Func<DateTime> Clock = () => DateTime.Now;
        [JsonIgnore] public DateTime Now { get { return DateTime.SpecifyKind(Clock() + ClockOffset, DateTimeKind.Unspecified); } }
        [JsonIgnore] public readonly List<Ticket> Tickets = new List<Ticket>();
        [JsonIgnore] public readonly List<LedgerEntry> Ledger = new List<LedgerEntry>();

        /// <summary>Changes the balance for a ticket and records it in the ledger.</summary>
        public void Book(Retailer r, Ticket t, decimal amount, string type)
        {
            var entry = new LedgerEntry { RetailerID = r.ID, Ticket = t, PrevBal = r.Balance, DnT = Now, TicketAdjType = type };
            r.Balance += amount;
            if (amount >= 0) entry.AddPoint = amount; else entry.MinusPoint = -amount;
            entry.NewBal = r.Balance;
            Ledger.Add(entry);
        }
        /// <summary>Drawn results by draw ID.</summary>
        [JsonIgnore] public readonly Dictionary<int, string> Results = new Dictionary<int, string>();
        [JsonIgnore] public readonly Random Rng = new Random();

        /// <summary>Game types the draws run for (the client's game type IDs).</summary>
        public static readonly int[] GameTypeIDs = Enumerable.Range(1, 23).Concat(new[] { 34, 40, 41, 42 }).ToArray();

        public static ServerState Load(string path = null)
        {
            path = path ?? Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            return JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(path));
        }

        /// <summary>Game types lie this far apart in draw IDs: room for every slot of a year's days at any interval.</summary>
        public const int TypeStride = 40000000;

        /// <summary>Draw slot n of a day starts at midnight + n intervals; its ID names the game type, day and slot.</summary>
        public int DrawID(int gameTypeID, DateTime drawTime)
        {
            int slot = (int)(drawTime.TimeOfDay.TotalSeconds / DrawIntervalSeconds);
            return gameTypeID * TypeStride + drawTime.DayOfYear * SlotsPerDay + slot;
        }

        private int SlotsPerDay { get { return 86400 / DrawIntervalSeconds + 1; } }

        /// <summary>Manual spins so far: each is a draw of its own, numbered after a year's timed draws.</summary>
        [JsonIgnore] public int ManualSpins;

        public int ManualDrawID(int gameTypeID)
        {
            return gameTypeID * TypeStride + 367 * SlotsPerDay + ManualSpins++;
        }

        /// <summary>The day's draws of a game type so far and the next ten.</summary>
        public IEnumerable<(int id, DateTime time)> DayDraws(int gameTypeID, DateTime day)
        {
            var start = day.Date;
            var last = day.Date == Now.Date ? Now.AddSeconds(DrawIntervalSeconds * 10) : start.AddDays(1);
            for (var t = start.AddSeconds(DrawIntervalSeconds); t <= last && t < start.AddDays(1).AddSeconds(1); t = t.AddSeconds(DrawIntervalSeconds))
                yield return (DrawID(gameTypeID, t), t);
        }

        public DateTime DrawTimeOf(int drawID)
        {
            var slot = drawID % TypeStride % SlotsPerDay;
            var day = new DateTime(Now.Year, 1, 1).AddDays(drawID % TypeStride / SlotsPerDay - 1);
            return day.AddSeconds(slot * DrawIntervalSeconds);
        }

        /// <summary>The first draw of the game type still open for bets.</summary>
        public (int id, DateTime time) OpenDraw(int gameTypeID)
        {
            var t = Now.Date.AddSeconds(((int)(Now.TimeOfDay.TotalSeconds / DrawIntervalSeconds) + 1) * DrawIntervalSeconds);
            return (DrawID(gameTypeID, t), t);
        }

        /// <summary>The draw's result, drawn at random from the game's result list once the draw
        /// has closed; null while it is open.</summary>
        public string ResultOf(int drawID)
        {
            if (Results.TryGetValue(drawID, out var r)) return r;
            if (DrawTimeOf(drawID) > Now) return null;
            return Results[drawID] = Rules.Draw(drawID / TypeStride, Rng);
        }

        public Retailer RetailerBySession(string token, int retailerID)
        {
            if (token == null || !Sessions.TryGetValue(token, out var id) || id != retailerID) return null;
            return Retailers.FirstOrDefault(r => r.ID == id);
        }
    }
}
