using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Hosting;
using Host;
using Services;
using Xunit;

/// <summary>ChildUI started as the plug-in host starts it: its site, the download service and the
/// shell's stand-in over a new folder (which the prepare step may fill first).</summary>
sealed class ChildApp : IDisposable
{
    public readonly string Folder;
    public readonly Plugin Plugin;
    readonly bool _own;
    readonly SiteServer _site;
    readonly TransferServer _transfer;
    readonly List<string> _calls = new List<string>();

    public ChildApp(Action<string> prepare = null, string folder = null)
    {
        _own = folder == null;
        Folder = folder ?? Directory.CreateTempSubdirectory("child").FullName;
        Shell.Folder = Folder;
        if (prepare != null)
            prepare(Folder);
        Directory.SetCurrentDirectory(Folder);
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(root.FullName, "All.sln")))
            root = root.Parent;
        _site = new SiteServer(0, Path.Combine(root.FullName, "ChildUI", "web"));
        _site.Start();
        _transfer = new TransferServer(_site.BaseAddress, Path.Combine(Folder, "Drives")) { Throttle = TimeSpan.FromSeconds(0.5) };
        _transfer.Start();
        Shell.TakeCalls();
        Plugin.TakeRecords();
        Plugin = Plugin.Start(Plugin.Creator(typeof(ChildUI.App).Assembly), new Uri(_site.BaseAddress, "ClientBin/ChildUI.xap"),
            new Dictionary<string, string> { { "WebRoot", _site.BaseAddress.ToString() } }, new Size(1024, 768));
        Until(() => Plugin.Find("HeaderBar").Count == 1 && Plugin.Query(() => ((UIBase.Control.HeaderBar)Plugin.Find("HeaderBar")[0]).SelectedIndex >= 0));
    }

    public string Tree()
    {
        return Plugin.Tree();
    }

    /// <summary>Every call the shell got so far.</summary>
    public List<string> Calls()
    {
        _calls.AddRange(Shell.TakeCalls());
        return _calls;
    }

    /// <summary>Waits for what the user sees or the shell gets; fails after 10 s.</summary>
    public void Until(Func<bool> condition)
    {
        var end = DateTime.Now.AddSeconds(10);
        while (!condition() && DateTime.Now < end)
            Thread.Sleep(50);
        Assert.True(condition(), Tree() + string.Join("\n", Calls()));
    }

    /// <summary>The shell raises an event, as the host's "host EVENT ARGS" command.</summary>
    public void Host(string name, params string[] args)
    {
        ((HostFace)System.Runtime.InteropServices.Automation.AutomationFactory.GetObject("Host.Face")).Raise(name, args);
        Plugin.WaitIdle();
    }

    public void UntilShown(string text)
    {
        Until(() => Tree().Contains(text));
    }

    public void UntilCall(string call)
    {
        Until(() => Calls().Any(c => c.StartsWith(call)));
    }

    public void Dispose()
    {
        Plugin.Quit();
        _transfer.Dispose();
        _site.Dispose();
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        if (_own)
            Directory.Delete(Folder, true);
    }
}
