using System;
using System.IO;
using System.Linq;
using GameServer;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: the stand-in server in-process on a free loopback port, a fresh data folder, and the
/// engine reset; scenes come from the host's scene table and frames run on a fixed step.
/// </summary>
public abstract class Harness : IDisposable
{
    protected readonly ServerState Server = ServerState.Load();
    private readonly WebApplication app;
    private readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>The static state the program starts with (each of its objects made anew per test).</summary>
    private static readonly (System.Reflection.FieldInfo, object)[] FirstValues =
        new[] { typeof(Static.Static_RuntimeVariable), typeof(Static.Static_ComplexVariable), typeof(Static.Static_PrinterVariable), typeof(Static.Static_FixedVariable) }
        .SelectMany(t => t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected Harness()
    {
        app = GameServerApp.Build(Server, 0);
        app.StartAsync().Wait();
        Environment.SetEnvironmentVariable("GAME_SERVICE_URL", app.Urls.First() + "/");
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Environment.SetEnvironmentVariable("GAME_LOG", Environment.GetEnvironmentVariable("TEST_LOG") == null ? "off" : "on");
        if (Environment.GetEnvironmentVariable("TEST_LOG") != null) Console.SetError(new StreamWriter(Environment.GetEnvironmentVariable("TEST_LOG"), true) { AutoFlush = true });
        Environment.SetEnvironmentVariable("GAME_PRINTER_OUT", Path.Combine(dataDir, "printer-out.txt"));
        Player.Reset();
        // A fresh run: the program's state starts over.
        foreach (var (field, value) in FirstValues)
            field.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
        SceneTable.Register();
        // The server's draw clock follows the engine's, so a draw cycle takes no wall time.
        // It starts just after a draw, so a test opens a game with the whole betting time ahead.
        var now = DateTime.Now;
        var start = now.Date.AddSeconds(Math.Floor(now.TimeOfDay.TotalSeconds / Server.DrawIntervalSeconds) * Server.DrawIntervalSeconds + 1);
        Server.Clock = () => start + TimeSpan.FromSeconds(Time.time);
    }

    /// <summary>What the printer stand-in has printed so far.</summary>
    protected string Printed()
    {
        var path = Environment.GetEnvironmentVariable("GAME_PRINTER_OUT");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    /// <summary>Signs the seeded retailer in through the login scene.</summary>
    protected static void SignIn()
    {
        Load(Static.Static_FixedVariable.SceneName_Login);
        Player.Step(0.05f);
        Until(() => !Static.Static_RuntimeVariable.LockUserInput, "the version check");
        Commands.Set("LoginScript/TextEmail", "R1001");
        Commands.Set("LoginScript/TextPassword", "pass1234");
        UnityEngine.Object.FindObjectOfType<LoginScript>().LoginValidate();
        Until(() => SceneManager.GetActiveScene().name == Static.Static_FixedVariable.SceneName_GM_20D, "the first game scene");
        Until(() => Static.Static_RuntimeVariable.CustomerList.Count > 0, "the customer list");
    }

    /// <summary>Signs in and opens a game type's scene, waiting for its draw details.</summary>
    protected static Assets.scripts.Games.GameController OpenGame(Static.GameType type)
    {
        SignIn();
        Commands.Game(type.ToString());
        Until(() => SceneManager.GetActiveScene().name == Static.Static_FixedVariable.SceneNameByGameTypeID((int)type), "the game scene");
        var before = Static.Static_RuntimeVariable.Draw_Data;   // the scene's own draw, not one the last scene asked for
        Until(() => Static.Static_RuntimeVariable.Draw_Data != before && Static.Static_RuntimeVariable.Draw_Data.GameTypeID == (int)type, "the draw details");
        Player.Step(0.05f);
        return UnityEngine.Object.FindObjectOfType<Assets.scripts.Games.GameController>();
    }

    public void Dispose()
    {
        app.StopAsync().Wait();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }

    protected static void Load(string scene) { SceneManager.Load(scene); }

    protected static void Until(Func<bool> condition, string what)
    {
        Assert.True(Player.RunUntil(condition, 0.05f, 6000), "timed out waiting for " + what);
    }

    /// <summary>Runs frames for the given seconds of engine time.</summary>
    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f) Player.Step(0.05f);
    }

    protected static string Screen() { return Commands.Screen(); }
}
