/*
 * Runs PromptUI in a Plugin over a SiteServer that serves the repository's PromptUI/web folder,
 * then drives it through MainPage script methods, clicks and direct page calls. Every assertion
 * reads what the app sent to the shell, drained with Shell.TakeCalls or polled with Until. Start
 * always runs Stop first, and Dispose runs it too, so at most one app is alive and none keeps a
 * running auto-hide timer. Start drains the startup calls, so each test sees only the calls it
 * causes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Hosting;
using Host;
using PromptUI;
using Services;
using Xunit;

// PromptUI started as the plug-in host starts it, over its site's web folder, driven by the shell's
// script calls; what it tells the shell is read from the Prompt.Face stand-in's call log.
public class PromptTests : IDisposable
{
    /// <summary>
    /// Appended inside each XAML root tag so that the default, x:, sys: and local: prefixes
    /// resolve; local points at the PromptUI assembly.
    /// </summary>
    const string Ns = " xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'"
                      + " xmlns:sys='clr-namespace:System;assembly=mscorlib' xmlns:local='clr-namespace:PromptUI;assembly=PromptUI'";
    /// <summary>
    /// BaseAddress is both the origin of the xap and the WebRoot init parameter given to the app.
    /// </summary>
    readonly SiteServer _site;
    /// <summary>
    /// Null while no app runs; Start sets it and Stop clears it.
    /// </summary>
    Plugin _plugin;

    public PromptTests()
    {
        // Walks up from the output folder to the first folder that holds All.sln, which is taken
        // as the repository root.
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(root.FullName, "All.sln")))
            root = root.Parent;
        _site = new SiteServer(0, Path.Combine(root.FullName, "PromptUI", "web"));
        _site.Start();
    }

    public void Dispose()
    {
        // The app quits before the site it loads from is disposed.
        Stop();
        _site.Dispose();
    }

    /// <summary>
    /// Timed(1) gives a Grid whose resources hold a sys:Int32 keyed Eclapse with the value 1; the
    /// timer test shows 1 closing the prompt after about a second and 0 never closing it.
    /// </summary>
    static string Timed(int seconds)
    {
        return "<Grid" + Ns + "><Grid.Resources><sys:Int32 x:Key='Eclapse'>" + seconds + "</sys:Int32></Grid.Resources></Grid>";
    }

    /// <summary>Quits the app, first turning its auto-hide off so its timer can't reach the next app.</summary>
    void Stop()
    {
        // Lets Start and Dispose call this when nothing is running.
        if (_plugin == null)
            return;
        _plugin.Call("MainPage.Show", Timed(0));
        _plugin.Quit();
        // Cleared so a later Stop, such as the one in Dispose, does nothing.
        _plugin = null;
    }

    /// <summary>Starts PromptUI; with no early calls, waits until both theme dictionaries are merged.</summary>
    Plugin Start(Action<PromptMainPage> early = null)
    {
        // Only one app may live at a time because the app statics are shared.
        Stop();
        var create = Plugin.Creator(typeof(App).Assembly);
        _plugin = Plugin.Start(() =>
        {
            var app = create();
            // The early action runs on Startup with the root visual as the page, before the theme
            // merge that the wait below looks for.
            if (early != null)
                app.Startup += (s, e) => early((PromptMainPage)app.RootVisual);
            return app;
        }, new Uri(_site.BaseAddress, "ClientBin/PromptUI.xap"), new Dictionary<string, string> { { "WebRoot", _site.BaseAddress.ToString() } }, new Size(1024, 768));
        // When early calls are given, the caller waits for their effects itself, as the first test
        // does with Until.
        if (early == null)
            Assert.True(_plugin.WaitFor(() => Application.Current.Resources.MergedDictionaries.Count == 2));
        // Drops whatever the app reported during startup.
        Shell.TakeCalls();
        return _plugin;
    }

    /// <summary>The shell's calls until the count-th one starting with call has come (10 s at most).</summary>
    List<string> Until(string call, int count = 1, int milliseconds = 10000)
    {
        var calls = new List<string>();
        var end = Environment.TickCount64 + milliseconds;
        // Polls every 20 ms. For example, Until("Prompt.Show", 2) stops once two Show calls have
        // gathered or the deadline passes. A timeout is not asserted here; it shows up as a failed
        // check in the caller.
        while (calls.Count(c => c.StartsWith(call)) < count && Environment.TickCount64 < end)
        {
            Thread.Sleep(20);
            calls.AddRange(Shell.TakeCalls());
        }
        // After the awaited call, WaitIdle and one more drain also pick up the calls the app makes
        // right after it.
        _plugin.WaitIdle();
        return calls.Concat(Shell.TakeCalls()).ToList();
    }

    string Text(string name)
    {
        // Takes the first element found under the name and reads it as a TextBlock on the app's
        // thread through Query.
        var e = _plugin.Find(name)[0];
        return _plugin.Query(() => ((TextBlock)e).Text);
    }

    string Load()
    {
        _plugin.Call("MainPage.Load", "/Prompt/Sample.xaml");
        // Loading downloads the file from the site, so this waits for its Prompt.Show and returns
        // the last call seen.
        return Until("Prompt.Show").Last();
    }

    [Fact]
    public void ThemesMergeBeforeAnythingShowsAndCallsMeanwhileRunAfter()
    {
        // Stays -1 if the early action never runs.
        var merged = -1;
        var p = Start(page =>
        {
            // Startup sees 0 merged dictionaries, yet the Load and the Show queued here must still
            // work. The Show binds through StaticResource Date, which needs the themes, and the
            // check below for no Prompt.Log shows it parsed.
            merged = Application.Current.Resources.MergedDictionaries.Count;
            page.Load("/Prompt/Sample.xaml");
            page.Show("<TextBlock" + Ns + " x:Name='early' Text='{Binding Source=2012-03-04, Converter={StaticResource Date}}' />");
        });
        var calls = Until("Prompt.Show", 2);
        Assert.Equal(0, merged);
        Assert.Equal(2, calls.Count(c => c.StartsWith("Prompt.Show")));
        Assert.DoesNotContain(calls, c => c.StartsWith("Prompt.Log"));
        // Sample.xaml's _next button is present, so the loaded prompt is the one on screen.
        Assert.Single(p.Find("_next"));
    }

    [Fact]
    public void PrepareAddParamAndSetPendCountReachBindings()
    {
        var p = Start();
        // Ann is added before Prepare and Tom after it; the expected text is Tom.
        p.Call("MainPage.AddParam", "user", "Ann");
        p.Call("MainPage.Prepare");
        p.Call("MainPage.AddParam", "user", "Tom");
        p.Call("MainPage.AddParam", "mode", "a");
        p.Call("MainPage.SetPendCount", "3");
        // Each AddParam value becomes a StaticResource keyed by its name. The ValueMap maps mode a
        // to Alpha, and mainInfo carries the PendingCount set above.
        p.Call("MainPage.Show", "<StackPanel" + Ns + "><StackPanel.Resources><local:ValueMap x:Key='map' Value='{StaticResource mode}'><local:ValueMap.Map>"
               + "<sys:String x:Key='a'>Alpha</sys:String></local:ValueMap.Map></local:ValueMap></StackPanel.Resources>"
               + "<TextBlock x:Name='user' Text='{StaticResource user}' /><TextBlock x:Name='mode' Text='{Binding Description, Source={StaticResource map}}' />"
               + "<TextBlock x:Name='count' Text='{Binding PendingCount, Source={StaticResource mainInfo}}'"
               + " Visibility='{Binding PendingCount, Source={StaticResource mainInfo}, Converter={StaticResource Visibility}}' /></StackPanel>");
        Assert.Equal(new[] { "Tom", "Alpha", "3" }, new[] { Text("user"), Text("mode"), Text("count") });
        // With a count of 0 the Visibility converter collapses the TextBlock, and Find is expected
        // to return nothing for it.
        p.Call("MainPage.SetPendCount", "0");
        Assert.Empty(p.Find("count"));
    }

    [Fact]
    public void ShowsLoadedOrGivenPromptsAtTheirMeasuredSizeWithin400By500()
    {
        var p = Start();
        var shown = Load();
        var size = p.Query(() => p.App.RootVisual.DesiredSize);
        Assert.True(size.Width > 0 && size.Width < 400 && size.Height > 0 && size.Height < 500);
        // The DesiredSize is formatted with the invariant culture, so a prompt of 312 by 240
        // reports Prompt.Show(312, 240).
        Assert.Equal(string.Format(CultureInfo.InvariantCulture, "Prompt.Show({0}, {1})", size.Width, size.Height), shown);
        Assert.Single(p.Find("Watch"));

        // A 900 by 700 Border is reported as 400 by 500, the largest size allowed.
        p.Call("MainPage.Show", "<Border" + Ns + " Width='900' Height='700' />");
        Assert.Equal(new[] { "Prompt.Show(400, 500)" }, Shell.TakeCalls());
    }

    [Fact]
    public void AButtonReportsTheChoicesAndCompletes()
    {
        var p = Start();
        Load();
        p.Click("_noMore");
        p.Click("Watch");
        // _noMore adds Remember. The Watch click then reports each option in turn: the AutoPlay
        // check box, the clicked button with an empty value, and finally Complete(True).
        Assert.Equal(new[] { "Prompt.Remember()", "Prompt.SetOption(\"AutoPlay\", \"True\")", "Prompt.SetOption(\"Watch\", \"\")", "Prompt.Complete(True)" }, Shell.TakeCalls());
        // Once completed, the prompt's elements are gone.
        Assert.Empty(p.Find("Watch"));

        // The page's own close button, from the page style named like the prompt's root.
        Load();
        // This click flips AutoPlay to False, and close button 0 completes with False.
        p.Click("AutoPlay");
        p.Click("_close", 0);
        Assert.Equal(new[] { "Prompt.SetOption(\"AutoPlay\", \"False\")", "Prompt.Complete(False)" }, Shell.TakeCalls());
    }

    [Fact]
    public void APromptsAndAnActionPanesButtonsAnswerTheSameWay()
    {
        var p = Start();
        Load();
        p.Click("_next");
        // _next completes with True, while close button 1 (the prompt's own) completes with False;
        // AutoPlay keeps its True in both cases.
        Assert.Equal(new[] { "Prompt.SetOption(\"AutoPlay\", \"True\")", "Prompt.Complete(True)" }, Shell.TakeCalls());
        Load();
        p.Click("_close", 1);
        Assert.Equal(new[] { "Prompt.SetOption(\"AutoPlay\", \"True\")", "Prompt.Complete(False)" }, Shell.TakeCalls());

        const string pane = "<StackPanel" + Ns + "><CheckBox x:Name='Again' /><local:ActionPane /></StackPanel>";
        foreach (var button in new[] { "OK", "_close" })
        {
            // Each button needs a fresh app because the pane is gone after it completes.
            p = Start();
            p.Call("MainPage.Show", pane);
            // Drains the Prompt.Show of the pane.
            Shell.TakeCalls();
            p.Click(button);
            // Both buttons report the Again check box first; only OK adds itself and completes
            // with True.
            Assert.Equal(new[] { "Prompt.SetOption(\"Again\", \"False\")" }.Concat(button == "OK" ? new[] { "Prompt.SetOption(\"OK\", \"\")", "Prompt.Complete(True)" } : new[] { "Prompt.Complete(False)" }),
                         Shell.TakeCalls());
        }
    }

    [Fact]
    public void ClosesByItselfAfterEclapseOr20SecondsButNeverWith0()
    {
        var p = Start();
        p.Call("MainPage.Show", Timed(0));
        // For 1.5 s after Timed(0) no Complete may come, so 0 disables the auto-close.
        Thread.Sleep(1500);
        p.Call("MainPage.Show", Timed(1));
        var watch = Stopwatch.StartNew();
        Assert.Equal(new[] { "Prompt.Show(0, 0)", "Prompt.Show(0, 0)", "Prompt.Complete(True)" }, Until("Prompt.Complete"));
        // Timed(1) must complete within 0.8 to 3 s of being shown.
        Assert.InRange(watch.ElapsedMilliseconds, 800, 3000);

        p = Start();
        // With no Eclapse resource nothing comes in 19 s, then Complete arrives within 3 s more,
        // which puts the default near 20 s.
        p.Call("MainPage.Show", "<Grid" + Ns + " />");
        Thread.Sleep(19000);
        Assert.Equal(new[] { "Prompt.Show(0, 0)" }, Shell.TakeCalls());
        Assert.Equal(new[] { "Prompt.Complete(True)" }, Until("Prompt.Complete", 1, 3000));
    }

    [Fact]
    public void APromptThatFailsToParseOrDownloadIsLoggedAndCompletes()
    {
        var p = Start();
        p.Call("MainPage.Show", "<Grid");
        // The parse failure is reported at once, so the calls are drained without waiting: one
        // Prompt.Log, then Complete(True).
        var calls = Shell.TakeCalls();
        Assert.Equal(2, calls.Count);
        Assert.StartsWith("Prompt.Log(", calls[0]);
        Assert.Equal("Prompt.Complete(True)", calls[1]);

        p.Call("MainPage.Load", "/Prompt/Missing.xaml");
        calls = Until("Prompt.Complete");
        Assert.Equal(2, calls.Count);
        // A missing file is logged with its 404 status, and the prompt still completes with True.
        Assert.Contains("404", calls[0]);
        Assert.Equal("Prompt.Complete(True)", calls[1]);
    }

    [Fact]
    public void TextTimerCountsDownFromMaxSecond()
    {
        var p = Start();
        // The TextTimer starts its element named Text at MaxSecond, here 2, then ticks 1 and 0
        // about a second apart.
        p.Call("MainPage.Show", "<local:TextTimer" + Ns + " MaxSecond='2' />");
        Assert.Equal("2", Text("Text"));
        Assert.True(p.WaitFor(() => Text("Text") == "1", 2000));
        Assert.True(p.WaitFor(() => Text("Text") == "0", 2000));
        Thread.Sleep(1200);
        // After a further 1.2 s the text has stayed at 0.
        Assert.Equal("0", Text("Text"));
    }

    [Fact]
    public void ValueMapAndConvertersGiveWhatTheirCommentsSay()
    {
        var visibility = new VisibilityConverter();
        Func<object, object, object> convert = (v, parameter) => visibility.Convert(v, typeof(Visibility), parameter, CultureInfo.InvariantCulture);
        var values = new object[] { "a", "", 5, 0, null, 1.5 };
        // Empty strings and 0 collapse; non-empty strings, null, 5 and 1.5 show.
        Assert.Equal(new object[] { Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible },
                     values.Select(v => convert(v, null)));
        // The parameter "not" inverts every result of the line above.
        Assert.Equal(new object[] { Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed },
                     values.Select(v => convert(v, "not")));
        // With the invariant culture the date prints month/day/year with 24-hour time.
        Assert.Equal("03/04/2012 05:06:07", new DateConverter().Convert("2012-03-04 05:06:07", typeof(string), null, CultureInfo.InvariantCulture));

        var map = new ValueMap { Value = "a" };
        map.Map.Add("a", "Alpha");
        Assert.Equal("Alpha", map.Description);
        map.Value = "b";
        // When the key is missing, Description falls back to Value.
        Assert.Equal("b", map.Description);
        map.Map = null;
        // With a null Map, Description still falls back to Value.
        Assert.Equal("b", map.Description);
    }
}
