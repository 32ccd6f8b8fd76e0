// Stand-in for the game's server: one endpoint for each URL the client names, answering the JSON
// the client reads, computed from the requests and the in-memory state. It checks the access
// code, the auth token and the password, and says no when they are wrong.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class GameServerApp
    {
        public static void Main(string[] args)
        {
            var url = Environment.GetEnvironmentVariable("GAME_SERVICE_URL") ?? "http://localhost:5080/";
            var port = new Uri(url).Port;
            Build(ServerState.Load(), port).Run();
        }

        /// <summary>The server on 127.0.0.1:port (0 picks a free port).</summary>
        public static WebApplication Build(ServerState state, int port)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            var app = builder.Build();
            Map(app, state);
            return app;
        }

        private static async Task<JObject> Body(HttpContext ctx)
        {
            using var reader = new StreamReader(ctx.Request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
        }

        /// <summary>Whole amounts go out as whole numbers, as the server's database gives them.</summary>
        private class WholeDecimals : JsonConverter<decimal>
        {
            public override void WriteJson(JsonWriter writer, decimal value, JsonSerializer serializer)
            {
                if (value == decimal.Truncate(value)) writer.WriteValue((long)value); else writer.WriteValue(value);
            }
            public override decimal ReadJson(JsonReader reader, Type objectType, decimal existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                return Convert.ToDecimal(reader.Value);
            }
        }

        private static IResult Json(object o)
        {
            return Results.Text(JsonConvert.SerializeObject(o, new WholeDecimals()), "application/json");
        }

        private static IResult No(string message) { return Json(new { ID = 0, Status = false, Message = message }); }

        /// <summary>Runs the handler when the access code is right, else answers no.</summary>
        private static Func<HttpContext, Task<IResult>> Open(ServerState s, Func<JObject, HttpContext, IResult> handler)
        {
            return async ctx =>
            {
                var req = await Body(ctx);
                lock (s)
                {
                    if ((string)req["AccessCode"] != s.AccessCode) return No("Invalid access code");
                    return handler(req, ctx);
                }
            };
        }

        /// <summary>Runs the handler for the signed-in retailer the token names, else answers no.</summary>
        private static Func<HttpContext, Task<IResult>> Auth(ServerState s, Func<JObject, Retailer, HttpContext, IResult> handler)
        {
            return Open(s, (req, ctx) =>
            {
                var retailer = s.RetailerBySession((string)req["AuthToken"], (int?)req["RetailerID"] ?? 0);
                return retailer == null ? No("Session expired, please log in again") : handler(req, retailer, ctx);
            });
        }

        /// <summary>A draw's result; a series game's first series is Result and every series R_00 on.</summary>
        private static JObject OldResult(ServerState s, int drawID)
        {
            var all = (s.ResultOf(drawID) ?? "").Split(',');
            var o = new JObject { ["Result"] = all[0], ["Multiply"] = "N", ["DrawName"] = Rules.DrawName(drawID), ["DrawTime"] = s.DrawTimeOf(drawID) };
            if (all.Length > 1)   // a series game: a number a series, the rest of the twenty empty
                for (int i = 0; i < Math.Max(all.Length, 20); i++) o["R_" + i.ToString("00")] = i < all.Length ? all[i] : "";
            return o;
        }

        private static object TicketRow(Ticket t)
        {
            return new
            {
                t.TicketID, t.Barcode, t.GameID, GameName = Rules.GameName(t.GameTypeID), t.DrawTime, t.TicketTime, SalePoint = t.Total
            };
        }

        /// <summary>Posts one ticket for a draw: the draw must be open and the balance enough.</summary>
        private static Ticket Post(ServerState s, Retailer r, JObject req, int gameTypeID, int drawID)
        {
            var t = new Ticket
            {
                TicketID = s.Tickets.Count + 1, RetailerID = r.ID, GameTypeID = gameTypeID, GameID = drawID,
                DrawTime = s.DrawTimeOf(drawID), TicketTime = s.Now, Total = (decimal?)req["TotalAmount"] ?? 0,
                MobileNo = (string)req["MobileNo"], Details = ((JArray)req["Details"] ?? new JArray()).Cast<JObject>().ToList()
            };
            t.Barcode = (100000000 + t.TicketID * 7919 % 90000000).ToString() + t.TicketID.ToString("D4");
            s.Tickets.Add(t);
            s.Book(r, t, -t.Total, "Ticket Bet");
            return t;
        }

        /// <summary>Settles a closed draw's ticket: winnings are worked out, and paid at once when auto-claim is on.</summary>
        private static decimal Settle(ServerState s, Retailer r, Ticket t, bool autoClaim)
        {
            var result = s.ResultOf(t.GameID);
            t.WinPoint = t.Details.Sum(d => Rules.Pay(t.GameTypeID, (int?)d["ChanceID"] ?? 1, (string)d["Item"], (decimal?)d["Point"] ?? 0, result));
            if (autoClaim && !t.Claimed && !t.Cancelled && t.WinPoint > 0) Claim(s, r, t);
            return t.Cancelled ? 0 : t.WinPoint;
        }

        private static void Claim(ServerState s, Retailer r, Ticket t)
        {
            t.Claimed = true;
            t.ClaimTime = s.Now;
            s.Book(r, t, t.WinPoint, "Ticket Claim");
        }

        /// <summary>A draw's 28 quiz rounds run 30 seconds each and end at the draw. A round's
        /// questions, hints and options follow from the draw, series and round; its answer is
        /// declared when the round ends.</summary>
        private static object QuizRound(ServerState s, int drawID, int series, int serial)
        {
            var rng = new Random(drawID * 100 + series * 30 + serial);
            string Two() { return (char)('A' + rng.Next(2)) + rng.Next(10).ToString(); }
            string One() { return rng.Next(10).ToString(); }
            string Question() { return string.Concat(Enumerable.Range(0, 15).Select(i => i % 2 == 0 ? Two() : One())); }
            string Hint() { return Two() + One() + Two(); }
            var time = s.DrawTimeOf(drawID).AddSeconds(-30 * (29 - serial));
            var round = new JObject
            {
                ["SerialID"] = serial, ["QuizTime"] = time, ["Quiz_A"] = Question(), ["Quiz_B"] = Question(), ["PointRank"] = rng.Next(1, 11)
            };
            for (int i = 1; i <= 4; i++) round["Shape_" + i] = Hint();
            for (int i = 5; i <= 10; i++) round["HideVal_S" + i] = Hint();
            foreach (var side in new[] { "A", "B" })
                for (int i = 0; i < 10; i++) round[$"Option_{side}{i}"] = rng.Next(10, 100);
            int a = rng.Next(10), b = rng.Next(10);
            bool declared = time.AddSeconds(30) <= s.Now;
            round["IsResultDeclared"] = declared;
            if (declared) { round["CorrectOption_A"] = a; round["CorrectOption_B"] = b; round["Combination"] = $"{a}{b}"; }
            return round;
        }

        private static DateTime Day(HttpContext ctx, string name)
        {
            DateTime.TryParse((string)ctx.Request.RouteValues[name], out var day);
            return day.Date;
        }

        private static void Map(WebApplication app, ServerState s)
        {
            app.MapMethods("/api/app/version/{id}", new[] { "GET", "POST" }, Open(s, (req, ctx) =>
                Json(new { ID = s.VersionID, Status = s.ForceUpdate, Message = "Latest version" })));

            app.MapMethods("/api/settings/common", new[] { "GET", "POST" }, Open(s, (req, ctx) =>
                Json(new { ID = 0, Status = true, Message = "", datalist = s.CommonSettings })));

            app.MapMethods("/api/draw/all/{date}", new[] { "GET", "POST" }, Open(s, (req, ctx) =>
            {
                // A date before any draw (the client sends 1900-01-01) means today.
                DateTime.TryParse((string)ctx.Request.RouteValues["date"], out var day);
                if (day.Year < 2000) day = s.Now;
                var list = ServerState.GameTypeIDs.SelectMany(g => s.DayDraws(g, day)
                    .Select(d => new { GameID = d.id, GameTypeID = g, DrawTime = d.time })).ToList();
                return Json(new { ID = 0, Status = true, Message = "", Datalist = list });
            }));

            app.MapPost("/api/retailer/login", Open(s, (req, ctx) =>
            {
                var r = s.Retailers.FirstOrDefault(x => x.Code == (string)req["Code"]);
                if (r == null || r.Password != (string)req["Password"]) return No("Invalid retailer code or password");
                var token = Guid.NewGuid().ToString("N");
                s.Sessions[token] = r.ID;
                return Json(new
                {
                    r.ID, Status = true, Message = "Login successful", AuthToken = token, r.Code, r.UserName, r.Balance,
                    r.AutoBet, r.AutoClaim, r.IsPrintTicket, r.IsPrintCancel, r.IsPrintClaim, r.ShowAllDraw, r.ShowJackpot
                });
            }));

            app.MapMethods("/api/retailer/version/{id}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                if (!int.TryParse((string)ctx.Request.RouteValues["id"], out var version) || version < s.VersionID && s.ForceUpdate)
                    return No("Please update the application");
                r.VersionID = version;
                return Json(new { ID = version, Status = true, Message = "Version updated" });
            }));

            app.MapMethods("/api/game/details/{first}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                int type = (int?)req["GameTypeID"] ?? 0;
                var open = s.OpenDraw(type);
                var old = Enumerable.Range(1, 10).Select(k => OldResult(s, s.DrawID(type, open.time.AddSeconds(-k * s.DrawIntervalSeconds)))).ToList();
                return Json(new
                {
                    ID = 0, Status = true, Message = "", GameID = open.id, GameTypeID = type, GameName = Rules.GameName(type),
                    DrawName = Rules.DrawName(open.id), DrawTime = open.time, CurrentTime = s.Now, OldResultList = old
                });
            }));

            app.MapMethods("/api/game/p3result", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
                Json(new { ID = 0, Status = true, Message = "", datalist = Rules.Pick3Table.Value })));

            app.MapMethods("/api/game/result", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                int drawID = (int?)req["GameID"] ?? 0;
                var result = s.ResultOf(drawID);
                if (result == null) return No("Result not declared yet");
                var win = s.Tickets.Where(t => t.RetailerID == r.ID && t.GameID == drawID).ToList().Sum(t => Settle(s, r, t, r.AutoClaim));
                var answer = OldResult(s, drawID);
                var all = result.Split(',');
                for (int i = 1; i < all.Length; i++) answer["R_" + (i + 1).ToString("00")] = all[i];
                answer["ID"] = 0; answer["Status"] = true; answer["Message"] = ""; answer["GameID"] = drawID; answer["JackpotMultiply"] = "N";
                answer["Balance"] = r.Balance; answer["WinPoint"] = win;
                return Json(answer);
            }));

            app.MapPost("/api/ticket/post", Auth(s, (req, r, ctx) =>
            {
                int type = (int?)req["GameTypeID"] ?? 0, drawID = (int?)req["GameID"] ?? 0;
                decimal total = (decimal?)req["TotalAmount"] ?? 0;
                if (drawID / ServerState.TypeStride != type || s.DrawTimeOf(drawID) <= s.Now) return No("Draw is closed");
                if (total <= 0) return No("Nothing to post");
                if (total > r.Balance) return No("Insufficient balance");
                var t = Post(s, r, req, type, drawID);
                return Json(new { ID = t.TicketID, Status = true, Message = "Ticket posted", r.Balance, t.Barcode, t.TicketID, t.TicketTime });
            }));

            app.MapPost("/api/ticket/manualspin", Auth(s, (req, r, ctx) =>
            {
                int type = (int?)req["GameTypeID"] ?? 0;
                decimal total = (decimal?)req["TotalAmount"] ?? 0;
                if (total <= 0) return No("Nothing to post");
                if (total > r.Balance) return No("Insufficient balance");
                // A manual spin is its own draw, drawn at once.
                int drawID = s.ManualDrawID(type);
                var t = Post(s, r, req, type, drawID);
                t.DrawTime = s.Now;
                s.Results[drawID] = Rules.Draw(type, s.Rng);
                var win = Settle(s, r, t, true);
                return Json(new { ID = t.TicketID, Status = true, Message = "", GameID = drawID, Result = s.Results[drawID], JackpotMultiply = "N", r.Balance, WinPoint = win });
            }));

            app.MapPost("/api/ticket/postadvance", Auth(s, (req, r, ctx) =>
            {
                int type = (int?)req["GameTypeID"] ?? 0;
                var draws = ((JArray)req["GameIDLists"] ?? new JArray()).Select(d => (int?)d["ID"] ?? 0).ToList();
                decimal total = ((decimal?)req["TotalAmount"] ?? 0) * draws.Count;
                if (draws.Count == 0 || total <= 0) return No("Nothing to post");
                if (draws.Any(d => d / ServerState.TypeStride != type || s.DrawTimeOf(d) <= s.Now)) return No("Draw is closed");
                if (total > r.Balance) return No("Insufficient balance");
                var tickets = draws.Select(d => Post(s, r, req, type, d)).ToList();
                return Json(new
                {
                    ID = 0, Status = true, Message = "Tickets posted", r.Balance, Barcode = "", TicketID = 0, TicketTime = s.Now,
                    BarcodeList = tickets.Select(t => t.Barcode), TicketIDList = tickets.Select(t => t.TicketID)
                });
            }));

            app.MapMethods("/api/draw/advance", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                var list = ServerState.GameTypeIDs.SelectMany(g => Enumerable.Range(0, 30).Select(k =>
                {
                    var t = s.OpenDraw(g).time.AddSeconds(k * s.DrawIntervalSeconds);
                    return new { GameID = s.DrawID(g, t), GameTypeID = g, DrawTime = t };
                })).ToList();
                return Json(new { ID = 0, Status = true, Message = "", Datalist = list });
            }));

            app.MapMethods("/api/ticket/claim/{barcode}/{auto}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                var t = s.Tickets.FirstOrDefault(x => x.RetailerID == r.ID && x.Barcode == (string)ctx.Request.RouteValues["barcode"]);
                if (t == null) return No("Ticket not found");
                if (t.Cancelled) return No("Ticket is cancelled");
                if (t.Claimed) return No("Ticket already claimed");
                if (s.ResultOf(t.GameID) == null) return No("Result not declared yet");
                var win = Settle(s, r, t, false);
                if (win <= 0) return No("Better luck next time");
                Claim(s, r, t);
                return Json(new
                {
                    ID = t.TicketID, Status = true, Message = $"Claimed {(long)win} points", r.Balance, t.GameID, DrawName = Rules.GameName(t.GameTypeID),
                    t.DrawTime, PlayAmt = t.Total, ClaimAmt = (long)win, ClaimTime = s.Now
                });
            }));

            app.MapMethods("/api/ticket/cancel/{barcode}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                var t = s.Tickets.FirstOrDefault(x => x.RetailerID == r.ID && x.Barcode == (string)ctx.Request.RouteValues["barcode"]);
                if (t == null) return No("Ticket not found");
                if (t.Cancelled || t.Claimed) return No("Ticket cannot be cancelled");
                if (t.DrawTime <= s.Now) return No("Draw is closed, the ticket cannot be cancelled");
                t.Cancelled = true;
                s.Book(r, t, t.Total, "Ticket Cancel");
                return Json(new
                {
                    ID = t.TicketID, Status = true, Message = "Ticket cancelled", r.Balance, t.GameID, DrawName = Rules.GameName(t.GameTypeID),
                    t.DrawTime, PlayAmt = t.Total, CancelTime = s.Now
                });
            }));

            app.MapMethods("/api/ticket/info/{id}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                int.TryParse((string)ctx.Request.RouteValues["id"], out var id);
                var t = s.Tickets.FirstOrDefault(x => x.RetailerID == r.ID && x.TicketID == id);
                if (t == null) return No("Ticket not found");
                return Json(new { ID = 0, Status = true, Message = "", datalist = new[] { TicketRow(t) } });
            }));

            app.MapMethods("/api/ticket/details/{id}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                int.TryParse((string)ctx.Request.RouteValues["id"], out var id);
                var t = s.Tickets.FirstOrDefault(x => x.RetailerID == r.ID && x.TicketID == id);
                if (t == null) return No("Ticket not found");
                return Json(new { ID = 0, Status = true, Message = "", datalist = t.Details.Select(d => new
                {
                    Item = (string)d["Item"], Point = (decimal?)d["Point"] ?? 0, Qnty = (decimal?)d["Qnty"] ?? 0, ChanceID = (int?)d["ChanceID"] ?? 0,
                    PlayType = t.GameTypeID == (int)Static.GameType.GP3 ? ((Assets.scripts.enums.EnumCardTypeP3)((int?)d["ChanceID"] ?? 0)).ToString() : ""
                }) });
            }));

            app.MapPost("/api/retailer/password", Auth(s, (req, r, ctx) =>
            {
                if ((string)req["OldPassword"] != r.Password) return No("Old password is wrong");
                r.Password = (string)req["NewPassword"];
                return Json(new { ID = r.ID, Status = true, Message = "Password changed" });
            }));

            app.MapMethods("/api/retailer/settings/{ticket}/{cancel}/{claim}/{autoClaim}/{autoBet}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                bool Flag(string name) { return bool.TryParse((string)ctx.Request.RouteValues[name], out var v) && v; }
                r.IsPrintTicket = Flag("ticket");
                r.IsPrintCancel = Flag("cancel");
                r.IsPrintClaim = Flag("claim");
                r.AutoClaim = Flag("autoClaim");
                r.AutoBet = Flag("autoBet");
                r.ShowAllDraw = (bool?)req["ShowAllDraw"] ?? false;
                return Json(new { ID = r.ID, Status = true, Message = "Settings saved" });
            }));

            app.MapMethods("/api/ticket/claimall", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                var won = s.Tickets.Where(t => t.RetailerID == r.ID && !t.Claimed && !t.Cancelled && s.ResultOf(t.GameID) != null && Settle(s, r, t, false) > 0).ToList();
                won.ForEach(t => Claim(s, r, t));
                return Json(new { ID = 0, Status = true, Message = $"Claimed {won.Count} tickets, {(long)won.Sum(t => t.WinPoint)} points", r.Balance });
            }));

            app.MapMethods("/api/ticket/list/{day}/{unclaimed}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                var day = Day(ctx, "day");
                bool.TryParse((string)ctx.Request.RouteValues["unclaimed"], out var unclaimedOnly);
                var list = s.Tickets.Where(t => t.RetailerID == r.ID && t.TicketTime.Date == day && !(unclaimedOnly && t.Claimed)).ToList().Select(t =>
                {
                    var result = s.ResultOf(t.GameID);
                    var win = result == null ? 0 : Settle(s, r, t, false);
                    return new
                    {
                        t.TicketID, t.Barcode, t.GameID, GameName = Rules.GameName(t.GameTypeID), t.DrawTime, t.TicketTime, SalePoint = t.Total,
                        WinPoint = (long)win, ClaimPoint = t.Claimed ? (long)t.WinPoint : 0, DrawName = Rules.DrawName(t.GameID),
                        Result = t.Cancelled ? "Cancelled" : result ?? "", JackpotMultiply = "N"
                    };
                });
                return Json(new { ID = 0, Status = true, Message = "", datalist = list });
            }));

            app.MapMethods("/api/game/results/{day}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                int type = (int?)req["GameTypeID"] ?? 0;
                var list = s.DayDraws(type, Day(ctx, "day")).Where(d => d.time <= s.Now)
                    .Select(d => { var row = OldResult(s, d.id); row["GameID"] = d.id; row["JackpotMultiply"] = "N"; return row; });
                return Json(new { ID = 0, Status = true, Message = "", datalist = list });
            }));

            app.MapMethods("/api/report/pointlog/{day}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                var day = Day(ctx, "day");
                var list = s.Ledger.Where(e => e.RetailerID == r.ID && e.DnT.Date == day).Select(e => new
                {
                    e.Ticket.TicketID, e.Ticket.Barcode, e.Ticket.DrawTime, GameName = Rules.GameName(e.Ticket.GameTypeID),
                    e.PrevBal, e.AddPoint, e.MinusPoint, e.NewBal, e.DnT, e.TicketAdjType
                });
                return Json(new { ID = 0, Status = true, Message = "", datalist = list });
            }));

            app.MapMethods("/api/report/sale/{from}/{to}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                DateTime from = Day(ctx, "from"), to = Day(ctx, "to");
                var days = s.Ledger.Where(e => e.RetailerID == r.ID && e.DnT.Date >= from && e.DnT.Date <= to).GroupBy(e => e.DnT.Date).OrderBy(g => g.Key).Select(g =>
                {
                    var sale = g.Where(e => e.TicketAdjType == "Ticket Bet").Sum(e => e.MinusPoint) - g.Where(e => e.TicketAdjType == "Ticket Cancel").Sum(e => e.AddPoint);
                    var claim = g.Where(e => e.TicketAdjType == "Ticket Claim").Sum(e => e.AddPoint);
                    return new { Date = g.Key, SalePoint = sale, ClaimPoint = claim, EndsPoint = sale - claim, Commi = 0m, BONUS = 0m, NTP = sale - claim };
                });
                return Json(new { ID = 0, Status = true, Message = "", datalist = days });
            }));

            app.MapMethods("/api/quiz/current/{draw}/{series}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                int.TryParse((string)ctx.Request.RouteValues["draw"], out var draw);
                int.TryParse((string)ctx.Request.RouteValues["series"], out var series);
                var end = s.DrawTimeOf(draw);
                if (draw == 0 || s.Now >= end) return No("No quiz for this draw");
                int serial = Math.Clamp(28 - (int)Math.Ceiling((end - s.Now).TotalSeconds / 30) + 1, 1, 28);
                return Json(new { ID = 0, Status = true, Message = "", datalist = new[] { QuizRound(s, draw, series, serial) } });
            }));

            app.MapMethods("/api/quiz/list/{draw}/{series}", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                int.TryParse((string)ctx.Request.RouteValues["draw"], out var draw);
                int.TryParse((string)ctx.Request.RouteValues["series"], out var series);
                if (draw == 0) return No("No draw");
                return Json(new { ID = 0, Status = true, Message = "", datalist = Enumerable.Range(1, 28).Select(k => QuizRound(s, draw, series, k)) });
            }));

            app.MapMethods("/api/retailer/logout", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
            {
                s.Sessions.Remove((string)req["AuthToken"]);
                return Json(new { ID = 0, Status = true, Message = "Logged out" });
            }));

            app.MapMethods("/api/customer/list", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
                Json(new { ID = 0, Status = true, Message = "", datalist = s.Customers.Where(c => c.RetailerID == r.ID) })));
        }
    }
}
