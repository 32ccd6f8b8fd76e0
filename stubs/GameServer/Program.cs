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

        private static IResult Json(object o)
        {
            return Results.Text(JsonConvert.SerializeObject(o), "application/json");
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

            app.MapMethods("/api/customer/list", new[] { "GET", "POST" }, Auth(s, (req, r, ctx) =>
                Json(new { ID = 0, Status = true, Message = "", datalist = s.Customers.Where(c => c.RetailerID == r.ID) })));
        }
    }
}
