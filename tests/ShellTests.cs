/*
 * Hosts HostFaceService in a bare app with no site and checks how it and the Shell exchange calls
 * and events. Start attaches a recorder to every event, so _seen keeps each event in the order it
 * fired. Calls run on the app's thread through Invoke or Query. Raise makes the shell-side
 * automation object fire events by name. AutomationFactory.IsAvailable is static, so Dispose sets
 * it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices.Automation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Hosting;
using Host;
using Services;
using UIFace;
using Xunit;

// HostFaceService against the shell's stand-in, started the way the plug-in host starts an app.
public class ShellTests : IDisposable
{
    static readonly Guid Id = new Guid("5eed0000-0000-4000-8000-000000000001");
    readonly string _folder = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Each event text is built from the event name and its arguments.
    /// </summary>
    readonly List<string> _seen = new List<string>();
    HostFaceService _face;
    Plugin _plugin;

    public ShellTests()
    {
        // Shell writes into the per-test folder, and earlier calls are drained.
        Shell.Folder = _folder;
        Shell.TakeCalls();
    }

    public void Dispose()
    {
        if (_plugin != null)
            _plugin.Quit();
        // Restored because the WithoutTheShell test turns it off for the whole process.
        AutomationFactory.IsAvailable = true;
        Directory.Delete(_folder, true);
    }

    void Start()
    {
        _face = new HostFaceService();
        _plugin = Plugin.Start(() =>
        {
            // The ContentControl root is what the WeiboAuth test checks afterwards.
            var app = new Application { RootVisual = new ContentControl() };
            app.ApplicationLifetimeObjects.Add(_face);
            return app;
        }, new Uri("http://127.0.0.1/ClientBin/App.xap"), new Dictionary<string, string>(), new Size(800, 600));
        _face.OnSessionStart += (c, id, i, s, f) => _seen.Add(string.Join(" ", "start", c, id, i, s, f));
        _face.OnSessionPosition += (c, id, i, s, f) => _seen.Add(string.Join(" ", "position", c, id, i, s, f));
        _face.OnSessionStop += () => _seen.Add("stop");
        _face.OnProgress += (played, ready) => _seen.Add(string.Join(" ", "progress", played, ready));
        _face.OnPlayOver += over => _seen.Add("over " + over);
        _face.OnUpdateMediaUrl += () => _seen.Add("refresh");
        _face.OnPlayUri += uri => _seen.Add("drop " + uri);
        _face.OnIsPlayingChanged += playing => _seen.Add("playing " + playing);
        _face.OnMediaLenghtChanged += length => _seen.Add("length " + length);
        _face.OnPlayerStart += caps => _seen.Add("player " + caps);
        _face.PropertyChanged += (s, e) => _seen.Add("changed " + e.PropertyName);
    }

    void Raise(string name, params string[] args)
    {
        ((HostFace)AutomationFactory.GetObject("Host.Face")).Raise(name, args);
        // WaitIdle lets the handlers run before _seen is read.
        _plugin.WaitIdle();
    }

    [Fact]
    public void TheShellsAnswersReachTheirEvents()
    {
        Start();
        _plugin.Invoke(() =>
        {
            _face.StartSession(3, Id, "2", 10, 100);
            _face.Play("flv", "\"http://127.0.0.1/media/1.flv\"", 10, 100);
            _face.Seek(12, 100);
            _face.FullScreen = true;
            _face.StopSession();
        });
        // Play yields the player capacity, the length and playing True; Seek gives progress 12 of
        // 100; StopSession gives stop and then playing False.
        Assert.Equal(new[] { "start 3 " + Id + " 2 10 100", "player PlayCapacityHasContinue", "length 100", "playing True", "progress 12 100", "changed FullScreen", "stop", "playing False" }, _seen);
        // Log accepts format arguments and returns true while the shell is there.
        Assert.True(_plugin.Query(() => _face.FullScreen && _face.Log("done {0}", 1)));
    }

    [Fact]
    public void EventsRaisedByHandReachTheirEvents()
    {
        Start();
        Raise("SessionStart", "4", Id.ToString(), "1", "0", "60");
        // Fields that fail to parse arrive as 0 and Guid.Empty.
        Raise("SessionPosition", "x", "not a guid", "3", "y", "60");
        Raise("SessionStop");
        Raise("Progress", "5", "30");
        Raise("PlayOver", "1");
        // "1" arrives as True and "0" as False.
        Raise("PlayOver", "0");
        Raise("RefreshUrl");
        Raise("DropPlay", "http://127.0.0.1/a.flv");
        Raise("IsPlaying", "true");
        Raise("MediaLength", "60");
        Raise("PlayerStart", "0");
        // An unknown name surfaces as a PropertyChanged carrying that name.
        Raise("Mood", "happy");
        Assert.Equal(new[]
        {
            "start 4 " + Id + " 1 0 60", "position 0 " + Guid.Empty + " 3 0 60", "stop", "progress 5 30", "over True", "over False",
            "refresh", "drop http://127.0.0.1/a.flv", "playing True", "length 60", "player None", "changed Mood"
        }, _seen);
    }

    [Fact]
    public async Task WeiboAuthReturnsTheShellsCode()
    {
        Start();
        var code = await _plugin.Query(() => _face.WeiboAuth("key")).WaitAsync(TimeSpan.FromSeconds(5));
        // The code must be 32 lowercase hex digits, returned within 5 s.
        Assert.Matches("^[0-9a-f]{32}$", code);
        // The root visual is enabled when the call returns.
        Assert.True(_plugin.Query(() => ((Control)Application.Current.RootVisual).IsEnabled));
    }

    [Fact]
    public void WithoutTheShellCallsDoNothing()
    {
        // With automation unavailable, every call is a no-op: no events, no shell calls, and Log
        // and FullScreen are false.
        AutomationFactory.IsAvailable = false;
        Start();
        _plugin.Invoke(() =>
        {
            _face.FullScreen = true;
            _face.Play("flv", "x", 0, 100);
            _face.StartSession(3, Id, "1", 0, 100);
        });
        Assert.False(_plugin.Query(() => _face.Log("hello") || _face.FullScreen));
        Assert.Empty(_seen);
        Assert.Empty(Shell.TakeCalls());
        // HttpClient returns an empty string here.
        Assert.Equal("", new UIFace.Helper.HttpClient { Url = new Uri("http://127.0.0.1/") }.GetResponse());
    }

    [Fact]
    public void HttpClientGetsTheSitesResponse()
    {
        File.WriteAllText(Path.Combine(_folder, "hello.txt"), "hello");
        using (var site = new SiteServer(0, _folder))
        {
            site.Start();
            var get = new UIFace.Helper.HttpClient { Url = new Uri(site.BaseAddress, "hello.txt") };
            var post = new UIFace.Helper.HttpClient { Url = new Uri(site.BaseAddress, "hello.txt"), Method = "POST", RequestBody = "body" };
            post.AddHeader("Content-Type", "text/xml");
            Assert.Equal("hello", get.GetResponse());
            // GET and POST to the same static file both return its text.
            Assert.Equal("hello", post.GetResponse());
        }
    }
}
