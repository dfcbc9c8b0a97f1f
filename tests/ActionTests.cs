/*
 * Checks four controls and helpers on their own, each hosted in a bare application started by
 * Start. Every hosted test builds its UI inside the root factory, touches UI objects only through
 * Invoke and Query, which run on the plug-in's UI thread, and ends with Quit. The progress bar and
 * splash tests assert on bound values and visual state, and the click manager test on the order of
 * raised events. The converter test calls Convert directly, with no host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Hosting;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Action.Control;
using Action.Helper;
using UIFace;
using Xunit;

public class ActionTests
{
    /// <summary>A plain app with the host service, whose root the test builds on the UI thread.</summary>
    static Plugin Start(Func<UIElement> root)
    {
        return Plugin.Start(() =>
        {
            var app = new Application();
            app.ApplicationLifetimeObjects.Add(new HostFaceService());
            app.Startup += (s, e) => app.RootVisual = root();
            return app;
        }, new Uri("http://127.0.0.1:1/ClientBin/App.xap"), new Dictionary<string, string>(), new Size(400, 300));
    }

    [Fact]
    public void ProgressSeeksWhereClickedAndSizesTheReadyBar()
    {
        var control = new MediaControl();
        MediaProgress bar = null;
        var plugin = Start(() =>
        {
            // Length 200 over a 400 pixel bar gives 2 pixels per unit: Ready 50 must draw the
            // ready rectangle 100 wide, and a click at x 100 must set Played to 50.
            control.Length = 200;
            bar = new MediaProgress { DataContext = control, Width = 400 };
            // TwoWay, so a seek made on the bar writes back into control.Played, which the asserts
            // read.
            bar.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new Binding("Played") { Mode = BindingMode.TwoWay });
            bar.SetBinding(System.Windows.Controls.Primitives.RangeBase.MaximumProperty, new Binding("Length"));
            bar.SetBinding(MediaProgress.ReadyProperty, new Binding("Ready"));
            return new Grid { Children = { bar } };
        });
        plugin.Invoke(() => control.Ready = 50);
        var ready = (Rectangle)plugin.Find("ReadyRectangle")[0];
        Assert.Equal(100, plugin.Query(() => ready.Width));

        plugin.Invoke(() => plugin.ClickAt(bar, new Point(100, 9)));
        Assert.Equal(50, plugin.Query(() => control.Played));

        // A press on the thumb leaves the value to the drag.
        plugin.Invoke(() => plugin.ClickAt(bar, new Point(300, 9)));
        var thumb = plugin.Find("HorizontalThumb")[0];
        plugin.Invoke(() => plugin.ClickAt(thumb, new Point(2, 2)));
        Assert.Equal(150, plugin.Query(() => control.Played));

        // A thumb that marks the release handled still ends the drag: progress moves it again.
        plugin.Invoke(() => thumb.MouseLeftButtonUp += (s, e) => e.Handled = true);
        plugin.Invoke(() => plugin.ClickAt(thumb, new Point(2, 2)));
        plugin.Invoke(() => control.SetNewPlayed(20));
        Assert.Equal(20, plugin.Query(() => control.Played));
        plugin.Quit();
    }

    [Fact]
    public void SplashShowsAndSpinsOnlyWhileWorking()
    {
        WorkingSplash splash = null;
        var plugin = Start(() => splash = new WorkingSplash());
        var story = plugin.Query(() => (Storyboard)splash.Resources["WorkingStoryboard"]);
        Assert.Equal(Visibility.Collapsed, plugin.Query(() => splash.Visibility));
        plugin.Invoke(() => splash.Working = true);
        Assert.Equal(Visibility.Visible, plugin.Query(() => splash.Visibility));
        Assert.Equal(ClockState.Active, plugin.Query(() => story.GetCurrentState()));
        plugin.Invoke(() => splash.Working = false);
        Assert.Equal(Visibility.Collapsed, plugin.Query(() => splash.Visibility));
        Assert.Equal(ClockState.Stopped, plugin.Query(() => story.GetCurrentState()));
        plugin.Quit();
    }

    [Fact]
    public void ClickManagerTellsAClickFromADoubleClick()
    {
        Grid root = null;
        var plugin = Start(() => root = new Grid());
        var clicks = new List<string>();
        var manager = plugin.Query(() =>
        {
            // The interval is 150, and one HandleClick alone must end as a single Click; that
            // Click is awaited with WaitFor rather than asserted at once.
            var m = new MouseClickManager(root, 150);
            m.Click += (s, e) => clicks.Add("click");
            m.DoubleClick += (s, e) => clicks.Add("double");
            return m;
        });
        plugin.Invoke(() => manager.HandleClick(root, null));
        Assert.True(plugin.WaitFor(() => clicks.Count == 1));
        Assert.Equal("click", clicks[0]);

        plugin.Invoke(() =>
        {
            manager.HandleClick(root, null);
            manager.HandleClick(root, null);
        });
        // Sleeping well past the 150 interval lets any pending click fire, so the exact list
        // proves the two quick calls gave one DoubleClick and no extra Click.
        Thread.Sleep(400);
        plugin.WaitIdle();
        Assert.Equal(new[] { "click", "double" }, clicks);
        plugin.Quit();
    }

    [Fact]
    public void VisibleConverterCollapsesEmptyValuesAndInvertsWithAParameter()
    {
        var c = new VisibleConverter();
        Func<object, Visibility> v = o => (Visibility)c.Convert(o, typeof(Visibility), null, null);
        // Blank means null, false, zero, a whitespace string, an array whose strings are all
        // blank, or an empty list.
        foreach (var empty in new object[] { null, false, 0, " ", new[] { "", " " }, new List<int>() })
            Assert.Equal(Visibility.Collapsed, v(empty));
        foreach (var full in new object[] { true, 3, "a", new[] { "", "a" }, new List<int> { 1 }, 2.5 })
            Assert.Equal(Visibility.Visible, v(full));
        // Any non-null parameter inverts the result: null turns Visible and true turns Collapsed.
        Assert.Equal(Visibility.Visible, c.Convert(null, typeof(Visibility), "x", null));
        Assert.Equal(Visibility.Collapsed, c.Convert(true, typeof(Visibility), "x", null));
    }
}
