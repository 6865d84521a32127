using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A player's session: the leaderboard stand-in on a free loopback port, a fresh prefs file, the
/// game started from Host/'s scenes and driven by its typed commands; what the game prints is kept.</summary>
public abstract class Session : IDisposable
{
    protected LeaderboardServer Server;
    protected readonly string Url;
    protected readonly StringWriter Output = new StringWriter();
    /// <summary>
    /// Kept so Dispose can hand the console back to the runner.
    /// </summary>
    readonly TextWriter console = Console.Out;

    protected Session()
    {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        PlayerPrefs.DeleteAll();
        var port = LeaderboardTests.FreePort();
        Server = new LeaderboardServer("127.0.0.1", port);
        Url = "http://127.0.0.1:" + port;
        Console.SetOut(Output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Server.Stop();
    }

    protected void Start(string scene = "Menu") { Program.Start(Url, scene); }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    protected void WaitFor(string scene) { LeaderboardTests.Until(() => Application.loadedLevelName == scene); }

    protected static GameObject Find(string name) { return Program.Find(name); }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    protected static bool Active(string name) { return Find(name).activeInHierarchy; }

    protected static bool Shown(string panel)
    {
        var slide = Find(panel).GetComponent<SlideAppearPanel>();
        // True as soon as the panel is sent toward its active position, before it arrives.
        return slide._panelSmothMovement.target == slide.PanelActivePosition;
    }

    protected static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }

    /// <summary>Another player's best time on a track, saved straight to the leaderboard server.</summary>
    protected void OtherPlayer(string guid, string nick, string track, string time)
    {
        var json = "{\"GameName\":\"ECS\",\"UniqueGuid\":\"" + guid + "\",\"Nick\":\"" + nick + "\",\"BestTimeOnTracks\":[{\"Track\":\"" + track + "\",\"BestTime\":\"" + time + "\"}]}";
        // Blocks on the post, and a non-success status throws, failing the test.
        new HttpClient().PostAsync(Url + "/SaveScore", new StringContent(json, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Counts printed lines containing the text, so a line counts once however often it holds it.
    /// </summary>
    protected void Count(int times, string printed) { Assert.Equal(times, Output.ToString().Split('\n').Count(l => l.Contains(printed))); }
}
