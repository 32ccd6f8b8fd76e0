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

    protected Harness()
    {
        app = GameServerApp.Build(Server, 0);
        app.StartAsync().Wait();
        Environment.SetEnvironmentVariable("GAME_SERVICE_URL", app.Urls.First() + "/");
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Environment.SetEnvironmentVariable("GAME_LOG", Environment.GetEnvironmentVariable("TEST_LOG") ?? "off");
        Player.Reset();
        PlayerPrefs.Reload();
        SceneTable.Register();
    }

    public void Dispose()
    {
        app.StopAsync().Wait();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }

    protected static void Load(string scene) { SceneManager.Load(scene); }

    protected static void Until(Func<bool> condition, string what)
    {
        Assert.True(Player.RunUntil(condition), "timed out waiting for " + what);
    }

    /// <summary>Runs frames for the given seconds of engine time.</summary>
    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f) Player.Step(0.05f);
    }

    protected static string Screen() { return Commands.Screen(); }
}
