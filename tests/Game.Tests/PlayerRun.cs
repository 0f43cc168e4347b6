// Starts the game as a person does (the player program, its scene table and commands), in a save folder of
// the test's own, and hands back what it printed, what it logged and the save.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class PlayerRun
{
    public string Output, Log;
    public readonly string DataFolder = Directory.CreateTempSubdirectory("game-test-").FullName;
    /// <summary>No server answers here unless a test names one.</summary>
    public string Server = "http://127.0.0.1:9";
    public string Device = "test-device";
    /// <summary>The seed of the game's random draws, where a test needs a repeatable run.</summary>
    public string Seed;

    public PlayerRun Play(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        start.Environment["GAME_DATA"] = DataFolder;
        start.Environment["GAME_SERVER"] = Server;
        start.Environment["GAME_DEVICE"] = Device;
        if (Seed != null) start.Environment["GAME_SEED"] = Seed;
        using Process p = Process.Start(start);
        var log = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", commands) + (commands.Length > 0 ? "\n" : ""));
        p.StandardInput.Close();
        Output = p.StandardOutput.ReadToEnd();
        Log = log.Result;
        Assert.True(p.WaitForExit(120000), "the player did not end");
        return this;
    }

    /// <summary>The save the game left, read as the game reads it.</summary>
    public UserData Save()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
        var save = new SaveLoad();
        save.Load_data();
        return save.Get_Data();
    }

    /// <summary>A save made before the start, as an earlier run would have left it.</summary>
    public PlayerRun WithSave(Action<UserData> edit)
    {
        Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
        var save = new SaveLoad();
        save.Load_data();
        edit(save.Get_Data());
        save.Save_Data();
        return this;
    }

    /// <summary>A save whose guided run is done, so the game starts at the main menu.</summary>
    public PlayerRun TutorialDone() { return WithSave(d => d.tuto_data[0].istuto = true); }
}

/// <summary>The game's server stand-in: the one that GAME_SERVER names (.ci/run starts it), else one started here on a free port.</summary>
public static class ServerStandIn
{
    static readonly Lazy<string> url = new Lazy<string>(() =>
    {
        string given = Environment.GetEnvironmentVariable("GAME_SERVER");
        if (!string.IsNullOrEmpty(given)) return given.TrimEnd('/') + "/";
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Server.dll") + " " + port) { RedirectStandardOutput = true });
        server.StandardOutput.ReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        return "http://127.0.0.1:" + port + "/";
    });
    public static string Url { get { return url.Value; } }
}
