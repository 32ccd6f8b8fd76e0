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
        [JsonIgnore] public DateTime Now { get { return DateTime.SpecifyKind(DateTime.Now + ClockOffset, DateTimeKind.Unspecified); } }

        /// <summary>Game types the draws run for (the client's game type IDs).</summary>
        public static readonly int[] GameTypeIDs = Enumerable.Range(1, 23).Concat(new[] { 34, 40, 41, 42 }).ToArray();

        public static ServerState Load(string path = null)
        {
            path = path ?? Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            return JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(path));
        }

        /// <summary>Draw slot n of a day starts at midnight + n intervals; its ID names the game type, day and slot.</summary>
        public int DrawID(int gameTypeID, DateTime drawTime)
        {
            int slot = (int)(drawTime.TimeOfDay.TotalSeconds / DrawIntervalSeconds);
            return gameTypeID * 1000000 + (drawTime.DayOfYear % 1000) * 1000 + slot;
        }

        /// <summary>The day's draws of a game type so far and the next ten.</summary>
        public IEnumerable<(int id, DateTime time)> DayDraws(int gameTypeID, DateTime day)
        {
            var start = day.Date;
            var last = day.Date == Now.Date ? Now.AddSeconds(DrawIntervalSeconds * 10) : start.AddDays(1);
            for (var t = start.AddSeconds(DrawIntervalSeconds); t <= last && t < start.AddDays(1).AddSeconds(1); t = t.AddSeconds(DrawIntervalSeconds))
                yield return (DrawID(gameTypeID, t), t);
        }

        public Retailer RetailerBySession(string token, int retailerID)
        {
            if (token == null || !Sessions.TryGetValue(token, out var id) || id != retailerID) return null;
            return Retailers.FirstOrDefault(r => r.ID == id);
        }
    }
}
