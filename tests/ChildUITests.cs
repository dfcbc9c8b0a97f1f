using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Hosting;
using System.Windows.Input;
using Action.Helper;
using Xunit;

// ChildUI's jobs as the user and the shell's script drive it through the plug-in host.
public class ChildUITests
{
    /// <summary>
    /// Series id passed in SessionStart and SessionPosition events and expected back in
    /// StartSession calls.
    /// </summary>
    const string Bear = "5eed0000-0000-4000-8000-000000000001";

    /// <summary>
    /// Waiting for text of the new tab keeps the next action from landing on the previous tab's
    /// list.
    /// </summary>
    static void Tab(ChildApp app, int tab, string shown)
    {
        app.Plugin.Select("HeaderBar", tab);
        app.UntilShown(shown);
    }

    /// <summary>The shell starts a session on part 2 of the series, as it would on its own.</summary>
    static void PlayBear(ChildApp app)
    {
        // SessionStart carries the same five arguments a StartSession call does. The test then
        // waits for the Play call and for the player bar's PrevButton before going on.
        app.Host("SessionStart", "3", Bear, "2", "0", "0");
        app.UntilCall("Play(");
        app.Until(() => app.Tree().Contains("Button #PrevButton"));
    }

    [Fact]
    public void GroupTabsSubTypesAndSearchListTheCatalogue()
    {
        using (var app = new ChildApp())
        {
            Tab(app, 1, "亲子儿歌会");
            Assert.Contains("小熊故事", app.Tree());
            // Choosing the first subtype must filter out the story title while keeping the song
            // show.
            app.Plugin.Select("TypeBar", 0);
            app.Until(() => !app.Tree().Contains("小熊故事"));
            Assert.Contains("宝宝儿歌秀", app.Tree());

            app.Plugin.Type("BoxNameFilter", "小熊");
            app.Plugin.Click("DoSearch");
            app.UntilShown("小熊历险记");
            // Search results belong to no tab, so the header bar shows no selection until an empty
            // search brings back the tab 0 list.
            Assert.Contains("HeaderBar #HeaderBar selected=-1", app.Tree());
            app.Plugin.Type("BoxNameFilter", "历险");
            app.Plugin.Click("DoSearch");
            app.Until(() => !app.Tree().Contains("小熊故事"));
            // The filter box keeps the last text typed after the search runs.
            Assert.Contains("text=\"历险\"", app.Tree());
            app.Plugin.Type("BoxNameFilter", "");
            app.Plugin.Click("DoSearch");
            app.UntilShown("ListBox #MediaList");
            Assert.Contains("HeaderBar #HeaderBar selected=0", app.Tree());
        }
    }

    [Fact]
    public void SelectingAMediaPlaysItWithTheSplashUntilThePlayerStarts()
    {
        using (var app = new ChildApp())
        {
            var loading = new List<bool>();
            // Records every IsLoading value on the UI thread. A first recorded true and a final
            // false show that the splash spanned the load.
            app.Plugin.Invoke(() => MediaControl.Instance.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "IsLoading")
                    loading.Add(MediaControl.Instance.IsLoading);
            });
            Tab(app, 2, "小熊历险记");
            app.Plugin.Click("Title");
            app.UntilCall("Play(");
            app.Until(() => loading.LastOrDefault() == false);
            Assert.True(loading.First());
            // The session starts with an empty part string and zero for both trailing numbers.
            Assert.Contains("StartSession(2, \"5eed0000-0000-4000-8000-000000000003\", \"\", 0, 0)", app.Calls());
            // Both part addresses go in one quoted, space-separated string, each with a t query of
            // digits. The regex matches them without fixing the port or the number.
            Assert.Matches("Play\\(\"flv\", \"\"http://[^\"]+/media/film-1.flv\\?t=\\d+\" \"http://[^\"]+/media/film-2.flv\\?t=\\d+\"\", 0, 0\\)", string.Join("\n", app.Calls()));
            Tab(app, 0, "TextBlock #Title \"小熊历险记\"");
        }
    }

    [Fact]
    public void DownloadFromTheListStartsAJobAndShowsA20SecondNotice()
    {
        using (var app = new ChildApp())
        {
            Tab(app, 2, "小熊历险记");
            app.Plugin.Click("Download");
            // The notice appears, one second passes, the tab switches, and 16 more seconds pass,
            // about 17 in all, so the notice must still show. The ten-second UntilShown then lets
            // it collapse around the 20-second mark.
            app.UntilShown("InfoPromptText \"乐沃儿童影音开始为您下载《小熊历险记》,");
            // The user turns to the recent plays a moment later, once the job is there.
            Thread.Sleep(1000);
            Tab(app, 0, "TextBlock #Status \"");
            Thread.Sleep(16000);
            Assert.DoesNotContain("InfoPrompt [collapsed]", app.Tree());
            app.UntilShown("InfoPrompt [collapsed]");
        }
    }

    [Fact]
    public void PlayOverMovesOnThenStopsAndRefreshSendsFreshAddresses()
    {
        using (var app = new ChildApp())
        {
            // A refresh while the media still loads sends nothing; the load plays fresh addresses.
            ((Host.HostFace)System.Runtime.InteropServices.Automation.AutomationFactory.GetObject("Host.Face")).Raise("SessionStart", "3", Bear, "2", "0", "0");
            app.Host("RefreshUrl");
            PlayBear(app);
            Assert.DoesNotContain(app.Calls(), c => c.StartsWith("Log(") || c.StartsWith("UpdateMediaUrl("));
            // Once playing, a refresh must send UpdateMediaUrl with both part 2 addresses.
            app.Host("RefreshUrl");
            app.UntilCall("UpdateMediaUrl(\"\"http");
            Assert.Matches("UpdateMediaUrl\\(\"\"http://[^\"]+/media/bear2-1.flv\\?t=\\d+\" \"http://[^\"]+/media/bear2-2.flv\\?t=\\d+\"\"\\)", string.Join("\n", app.Calls()));
            // The first PlayOver moves the session to part 3 and plays its address without
            // stopping; the second ends the session.
            app.Host("PlayOver", "0");
            app.UntilCall("SessionMove(\"3\")");
            app.Until(() => app.Calls().Any(c => c.Contains("bear3-1.flv")));
            Assert.DoesNotContain("StopSession()", app.Calls());
            app.Host("PlayOver", "0");
            app.UntilCall("StopSession()");
        }
    }

    [Fact]
    public void ThePlayerBarAndKeysReachTheShell()
    {
        using (var app = new ChildApp())
        {
            PlayBear(app);
            app.Plugin.Click("PauseCheck");
            app.Plugin.Click("Progress");
            app.Plugin.Click("MuteCheck");
            var volume = (RangeBase)app.Plugin.Find("VolumeSlider")[0];
            app.Plugin.Invoke(() => volume.Value = 30);
            app.Plugin.Click("FullCheck");
            app.Host("IsPlaying", "true");
            app.Plugin.Key(Key.Escape);
            app.Plugin.Key(Key.Enter);
            app.Until(() => app.Calls().Count(c => c.StartsWith("FullScreen =")) == 3);
            // SkipWhile drops the calls before the first Pause, and the SetContentRect calls are
            // filtered out. What is left are the bar's commands in order, with Escape turning full
            // screen off and Enter turning it back on.
            Assert.Equal(new[] { "Pause = True", "Seek(300, 600)", "IsMute = True", "Volume = 30", "FullScreen = True", "FullScreen = False", "FullScreen = True" },
                app.Calls().SkipWhile(c => !c.StartsWith("Pause")).Where(c => !c.StartsWith("SetContentRect")).ToArray());

            // A Progress event from the shell updates the shown position.
            app.Host("Progress", "30", "60");
            app.UntilShown("value=30/600");
            // Switching provider replays as mp4, with -1, -1 as the trailing numbers.
            app.Plugin.Select("Providers", 1);
            app.UntilCall("Play(\"mp4\"");
            Assert.EndsWith("-1, -1)", app.Calls().Last(c => c.StartsWith("Play(\"mp4\"")));
            // PrevButton sends Stop, moves to part 1 and plays its address; NextButton must then
            // produce exactly one move back to part 2.
            app.Plugin.Click("PrevButton");
            app.UntilCall("SessionMove(\"1\")");
            app.Until(() => app.Calls().Any(c => c.Contains("bear1-1.flv")));
            Assert.Contains("Stop()", app.Calls());
            app.Plugin.Click("NextButton");
            app.Until(() => app.Calls().Count(c => c == "SessionMove(\"2\")") == 1);
            app.Plugin.Click("StopButton");
            app.UntilCall("StopSession()");
        }
    }

    [Fact]
    public void RecentPlaysShowDownloadStatusAndResumeWhereTheSessionWas()
    {
        using (var app = new ChildApp())
        {
            Tab(app, 1, "小熊故事");
            app.Plugin.Click("Download");
            Thread.Sleep(1000);
            Tab(app, 0, "TextBlock #Title \"小熊故事\"");
            app.UntilShown("TextBlock #Status \"下载完成\"");
            PlayBear(app);
            // Position 95 of 600 is reported for part 2, then playing stops. Selecting the recent
            // item must restart the session with that same part and those same numbers.
            app.Host("SessionPosition", "3", Bear, "2", "95", "600");
            app.Host("IsPlaying", "false");
            app.Plugin.Select("MediaList", 0);
            app.UntilCall("StartSession(3, \"" + Bear + "\", \"2\", 95, 600)");
        }
    }

    [Fact]
    public void DetailShowsInfoAndPartsAndItsButtonsWork()
    {
        using (var app = new ChildApp())
        {
            Tab(app, 2, "小熊历险记");
            // Detail from the list opens the info tab control on its second tab.
            app.Plugin.Click("Detail");
            app.UntilShown("TabControl #信息框 selected=1");
            app.Plugin.Click("Close");
            Tab(app, 1, "宝宝儿歌秀");
            // Index arguments pick among several matching elements: the second Detail, the first
            // part's Download and the second PartPlay.
            app.Plugin.Click("Detail", 1);
            app.UntilShown("2013-01-12");
            app.Plugin.Click("Download", 0);
            app.UntilShown("《宝宝儿歌秀》20130105节目,");
            app.Plugin.Click("Subscribe");
            app.UntilShown("《宝宝儿歌秀》,");
            app.Plugin.Click("PartPlay", 1);
            app.UntilCall("StartSession(1, \"5eed0000-0000-4000-8000-000000000002\", \"20130112\", 0, 0)");

            app.Plugin.Click("Close");
            Assert.Empty(app.Plugin.Find("信息框"));

            // From the recent plays; a click outside closes it.
            Tab(app, 0, "TextBlock #Title \"宝宝儿歌秀\"");
            app.Plugin.Click("Detail");
            app.Until(() => app.Plugin.Find("信息框").Count == 1);
            app.Plugin.Click("PlayPane");
            Assert.Empty(app.Plugin.Find("信息框"));
        }
    }

    [Fact]
    public void SettingsAreShownSavedAndAppliedAndCancelKeepsThem()
    {
        using (var app = new ChildApp())
        {
            // While the shell reports playing, ConfigButton opens nothing.
            app.Host("IsPlaying", "true");
            app.Plugin.Click("ConfigButton");
            Assert.Empty(app.Plugin.Find("时间控制"));
            app.Host("IsPlaying", "false");
            app.Plugin.Click("ConfigButton");
            // The two time boxes start at 8 and 21.
            Assert.Equal("8 21", string.Join(" ", app.Plugin.Query(() => app.Plugin.Find("开始").Concat(app.Plugin.Find("结束")).Select(b => ((System.Windows.Controls.TextBox)b).Text))));
            // Enables both tabs with a zero start and end. Confirming while playing must then stop
            // the session and write the weekend file.
            foreach (var tab in new[] { 0, 1 })
            {
                app.Plugin.Select("时间控制", tab);
                app.Plugin.Click("启用");
                app.Plugin.Type("开始", "0");
                app.Plugin.Type("结束", "0");
            }
            app.Host("IsPlaying", "true");
            app.Plugin.Click("OKButton");
            app.UntilCall("StopSession()");
            Assert.Contains("<结束>0</结束>", File.ReadAllText(Path.Combine(app.Folder, "User", "播放时间周末.xml")));

            app.Host("IsPlaying", "false");
            app.Plugin.Click("ConfigButton");
            Assert.Contains("checked=True", app.Tree());
            app.Plugin.Type("结束", "23");
            // Cancel after typing 23 leaves the saved weekday file at 0.
            app.Plugin.Click("CancelButton");
            Assert.Contains("<结束>0</结束>", File.ReadAllText(Path.Combine(app.Folder, "User", "播放时间平时.xml")));
        }
    }

    [Fact]
    public void StorageRefusesAFolderWithoutADriveAndTheNextDownloadUsesAGoodOne()
    {
        using (var app = new ChildApp())
        {
            app.Plugin.Click("StorageButton");
            var closed = 0;
            // Walks up from the OK button to its ChildWindow to count Closed events. One close is
            // expected across the refused and the accepted attempts.
            app.Plugin.Invoke(() =>
            {
                FrameworkElement dialog = app.Plugin.Find("OKButton")[0];
                while (!(dialog is ChildWindow))
                    dialog = (FrameworkElement)dialog.Parent;
                ((ChildWindow)dialog).Closed += (s, e) => closed++;
            });
            app.Plugin.Click("IsSpecial");
            app.Plugin.Type("SpecialFolder", "Video");
            app.Plugin.Click("OKButton");
            // The refusal is recorded as a message, and the dialog stays open.
            Assert.Equal(new[] { "message: 指定的文件夹不正确，请重新输入！" }, Plugin.TakeRecords());
            app.Plugin.Type("SpecialFolder", "C:\\Kids");
            app.Plugin.Click("OKButton");
            Assert.Empty(app.Plugin.Find("SpecialFolder"));
            Assert.Equal(1, closed);
            Tab(app, 2, "小熊历险记");
            app.Plugin.Click("Download");
            // The transfer server keeps drives under Folder/Drives, so C:\Kids becomes
            // Drives/C/Kids, where the download must put a file.
            app.Until(() => Directory.Exists(Path.Combine(app.Folder, "Drives", "C", "Kids")) && Directory.GetFiles(Path.Combine(app.Folder, "Drives", "C", "Kids")).Length > 0);
        }
    }

    [Fact]
    public void AboutShowsTheVersionAndMachineIdAndCopiesIt()
    {
        using (var app = new ChildApp())
        {
            // The shown license text must equal this machine id, trimmed.
            var id = File.ReadAllText("/etc/machine-id").Trim();
            app.Plugin.Click("TitleButton");
            Assert.Contains("TextBlock #Version \"2.0.7\"", app.Tree());
            Assert.Contains("TextBlock #License \"" + id + "\"", app.Tree());
            app.Plugin.Click("Copy");
            Assert.Equal(new[] { "clipboard: " + id }, Plugin.TakeRecords());
            app.Plugin.Click("CancelButton");
            Assert.Empty(app.Plugin.Find("Version"));
            // While playing, TitleButton opens nothing.
            app.Host("IsPlaying", "true");
            app.Plugin.Click("TitleButton");
            Assert.Empty(app.Plugin.Find("Version"));
        }
    }

    [Fact]
    public void TheWindowsChromeAnswersHitTestsAndSendsCommands()
    {
        using (var app = new ChildApp())
        {
            // Waiting for the content rectangle first means layout is final before the hit tests.
            app.UntilCall("SetContentRect(512, 30, 1010, 730)");
            // Points in order: inside, the top strip, the left, right, top and bottom edges, the
            // four corners, and a point on the left pane that gives the same code as the first.
            var points = new[] { "700 300", "100 20", "3 300", "1020 300", "300 3", "300 765", "3 3", "1020 3", "3 765", "1020 765", "30 100" };
            Assert.Equal(new[] { 1, 2, 10, 11, 12, 15, 13, 14, 16, 17, 1 }, points.Select(p => (int)app.Plugin.Call("Main.HitTest", p.Split(' '))));
            foreach (var button in new[] { "CloseButton", "MaxButton", "MinButton", "RestoreButton" })
                app.Plugin.Click(button);
            // Each chrome button sends one SysCommand, in click order.
            Assert.Equal(new[] { "SysCommand(61536)", "SysCommand(61488)", "SysCommand(61472)", "SysCommand(61728)" }, app.Calls().Where(c => c.StartsWith("SysCommand")));
        }
    }

    [Fact]
    public void TheDetectiveTabShowsMovesAndHidesItsPlugin()
    {
        // The prepare step writes an empty file named Xzt\xzt.dll under Root, so the detective
        // plugin is present when the app starts.
        using (var app = new ChildApp(f => File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(f, "Root")).FullName, "Xzt\\xzt.dll"), "")))
        {
            // The plugin is moved to 14, 54, 512, 730 and shown. Opening About hides it, Cancel
            // shows it again, and switching to tab 1 hides it.
            app.UntilCall("PluginMove(\"侦探\", 14, 54, 512, 730)");
            Assert.Contains("PluginShow(\"侦探\", True)", app.Calls());
            app.Plugin.Click("TitleButton");
            Assert.Equal("PluginShow(\"侦探\", False)", app.Calls().Last(c => c.StartsWith("PluginShow")));
            app.Plugin.Click("CancelButton");
            Assert.Equal("PluginShow(\"侦探\", True)", app.Calls().Last(c => c.StartsWith("PluginShow")));
            Tab(app, 1, "小熊故事");
            Assert.Equal("PluginShow(\"侦探\", False)", app.Calls().Last(c => c.StartsWith("PluginShow")));
        }
    }

    [Fact]
    public void AnAddressGivenInOpenUrlPlays()
    {
        using (var app = new ChildApp())
        {
            app.Plugin.Click("OpenUrlButton");
            app.Plugin.Type("Url", "http://127.0.0.1/kids/song.flv");
            app.Plugin.Click("OKButton");
            // The given address is played with the hcfile type.
            app.UntilCall("Play(\"hcfile\", \"\"http://127.0.0.1/kids/song.flv\"\"");
        }
    }

    [Fact]
    public void AnUnhandledErrorInAHandlerReachesTheShellsLog()
    {
        using (var app = new ChildApp())
        {
            // An invalid address in DropPlay throws in the handler, and the error must reach the
            // shell as a Log call.
            app.Host("DropPlay", "nope");
            app.UntilCall("Log(\"Invalid URI");
        }
    }
}
