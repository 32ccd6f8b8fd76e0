// The start: plays Unity's part. It registers the scene table, loads the login scene, runs frames
// in real time and reads commands from standard input (see README.md).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Static;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

public static class Program
{
    public static void Main()
    {
        SceneTable.Register();
        SceneManager.Load(Static_FixedVariable.SceneName_Login);

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (!Player.QuitRequested)
        {
            while (clock.Elapsed.TotalSeconds >= waitUntil && lines.TryTake(out var line))
            {
                var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                try
                {
                    switch (parts[0])
                    {
                        case "screen": Console.Write(Commands.Screen()); break;
                        case "set": Commands.Set(parts[1], parts.Length > 2 ? parts[2] : ""); break;
                        case "call":
                            var result = Commands.Call(parts[1], parts.Length > 2 ? parts[2] : null);
                            if (result != null) Console.WriteLine($"=> {result}");
                            break;
                        case "key": Commands.Key(parts[1]); break;
                        case "click": Commands.Click(parts[1], parts.Length > 2 ? parts[2] : "left"); break;
                        case "game": Commands.Game(parts[1]); break;
                        case "wait": waitUntil = clock.Elapsed.TotalSeconds + double.Parse(parts[1], CultureInfo.InvariantCulture); break;
                        case "quit": UnityEngine.Application.Quit(); break;
                        default: Console.WriteLine($"unknown command: {parts[0]} (screen, set, call, click, game, key, wait, quit)"); break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine($"error: {(e.InnerException ?? e).Message}");
                }
                if (parts[0] == "key") break;   // the pressed key belongs to the next frame
            }
            if (lines.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil) break;
            var now = clock.Elapsed.TotalSeconds;
            Player.Step((float)(now - last));
            last = now;
            Thread.Sleep(15);
        }
        Console.WriteLine(Player.QuitRequested ? "application quit" : "input ended");
    }
}
