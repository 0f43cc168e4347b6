// Starts the game as a person does (the player program, its scene table and commands), in a save folder of
// the test's own, and hands back what it printed, what it logged and the save.
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class PlayerRun
{
    public string Output, Log;
    public readonly string DataFolder = Directory.CreateTempSubdirectory("game-test-").FullName;
    /// <summary>No server answers here unless a test names one.</summary>
    public string Server = "http://127.0.0.1:9";

    public PlayerRun Play(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        start.Environment["GAME_DATA"] = DataFolder;
        start.Environment["GAME_SERVER"] = Server;
        using Process p = Process.Start(start);
        var log = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", commands) + (commands.Length > 0 ? "\n" : ""));
        p.StandardInput.Close();
        Output = p.StandardOutput.ReadToEnd();
        Log = log.Result;
        Assert.True(p.WaitForExit(120000), "the player did not end");
        return this;
    }

    public UserData Save()
    {
        using var file = File.OpenRead(Path.Combine(DataFolder, SaveLoad.FileName));
        return (UserData)new XmlSerializer(typeof(UserData)).Deserialize(file);
    }
}
