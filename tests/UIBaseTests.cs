/*
 * Runs ChildUI through ChildApp, which hosts it the way the host does. Each test disposes its app
 * with using. It covers play history kept across two runs in one folder, download status refresh,
 * allowed play hours, the storage folder setting, MediaCollection reloads and playing a dropped
 * file. Work on app objects goes through Invoke or Query, and Until polls a condition.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using UIBase.LocalModel;
using UIBase.Model;
using UIFace;
using UIFace.MediaData;
using Xunit;

// UIBase's jobs, through its own code in ChildUI as the host starts it, with the shell's and the
// services' stand-ins.
public class UIBaseTests
{
    [Fact]
    public void PlaysAreKeptAcrossARestartAndPickTheFirstTab()
    {
        var folder = Directory.CreateTempSubdirectory("child").FullName;
        try
        {
            // The setup action writes an empty file at Root/Xzt\xzt.dll in the folder. With it
            // present, the first run's HeaderBar starts at index 3.
            using (var app = new ChildApp(f => File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(f, "Root")).FullName, "Xzt\\xzt.dll"), ""), folder))
            {
                Assert.Contains("HeaderBar #HeaderBar selected=3", app.Tree());
                Assert.Equal(new[] { "最近播放", "启蒙", "动画", "小侦探" }, app.Plugin.Query(() => ChildUI.Pages.所有列表.Instance.顶级标签.Select(h => h.Label).ToArray()));
                app.Plugin.Select("HeaderBar", 2);
                app.UntilShown("小熊历险记");
                app.Plugin.Click("Title");
                // Clicking the title must reach a Play call, which is what puts it into the
                // history.
                app.UntilCall("Play(");
            }
            using (var app = new ChildApp(null, folder))
            {
                // The second run in the same folder starts on tab 0, where the title from the
                // first run is listed.
                Assert.Contains("HeaderBar #HeaderBar selected=0", app.Tree());
                app.UntilShown("TextBlock #Title \"小熊历险记\"");
                app.Plugin.Click("Delete");
                app.Until(() => !app.Tree().Contains("小熊历险记"));
                // Delete also removes the title from User/Watchings.xml.
                Assert.DoesNotContain("小熊历险记", File.ReadAllText(Path.Combine(folder, "User", "Watchings.xml")));
            }
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void DownloadStatusIsRefreshedOnlyWhileMoving()
    {
        using (var app = new ChildApp())
        {
            var bear = new MediaItem { Category = 3, MediaId = new Guid("5eed0000-0000-4000-8000-000000000001"), Title = "小熊故事" };
            // Subscribing part 2 creates a download entry in Watchings.
            app.Plugin.Invoke(() => Center.Instance.Subscribe(bear, "2"));
            var watching = app.Plugin.Query(() => Center.Instance.Watchings.Single(w => w.IsDownload && w.DownPart == "2"));
            Func<string> status = () => app.Plugin.Query(() => watching.Status);
            // RefreshStatus is repeated until the entry gets a status.
            app.Until(() =>
            {
                app.Plugin.Invoke(() => Center.Instance.Watchings.RefreshStatus());
                return status() != null;
            });
            // RefreshDownloading is repeated until the download reports done.
            app.Until(() =>
            {
                app.Plugin.Invoke(() => Center.Instance.Watchings.RefreshDownloading());
                return status() == "下载完成";
            });
            // Once done it is not asked again: its job gone, the text stays.
            app.Plugin.Invoke(() => UIFace.Helper.ServiceCreator.Delete(UIFace.Helper.ServiceCreator.CreateTransfer(), new DownItem { Category = 3, Id = bear.MediaId }));
            app.Plugin.Invoke(() => Center.Instance.Watchings.RefreshDownloading());
            System.Threading.Thread.Sleep(500);
            Assert.Equal("下载完成", status());
            // RefreshStatus does ask again and clears the status.
            app.Until(() =>
            {
                app.Plugin.Invoke(() => Center.Instance.Watchings.RefreshStatus());
                return status() == null;
            });
        }
    }

    [Fact]
    public void PlaybackStopsOutsideTheDayTypesAllowedTime()
    {
        using (var app = new ChildApp())
        {
            app.Plugin.Invoke(() =>
            {
                // Each day type gets a window: 8 to 21 for 日期.平时 and 10 to 12 for 日期.周末.
                播放时间设置.保存设置(日期.平时, new 播放时间设置 { 启用 = true, 开始 = 8, 结束 = 21 });
                播放时间设置.保存设置(日期.周末, new 播放时间设置 { 启用 = true, 开始 = 10, 结束 = 12 });
            });
            app.Host("IsPlaying", "true");
            foreach (var at in new[] { new DateTime(2026, 12, 9, 20, 0, 0), new DateTime(2026, 12, 12, 11, 0, 0) })
            {
                // 20:00 and 11:00 lie inside their windows, so no StopSession is sent.
                PlayManager.Instance.检查(at);
                app.Plugin.WaitIdle();
                Assert.DoesNotContain("StopSession()", app.Calls());
            }
            foreach (var at in new[] { new DateTime(2026, 12, 9, 22, 0, 0), new DateTime(2026, 12, 12, 9, 0, 0) })
            {
                // Calls are cleared and playing is set again so that each outside hour, 22:00 and
                // 9:00, must send its own StopSession.
                app.Calls().Clear();
                app.Host("IsPlaying", "true");
                PlayManager.Instance.检查(at);
                app.UntilCall("StopSession()");
            }
        }
    }

    [Fact]
    public void StorageFolderIsReadBackSpecialOrNot()
    {
        using (var app = new ChildApp())
        {
            // By default the folder is the app folder's Data joined with "/Download\".
            Assert.Equal(Path.Combine(app.Folder, "Data") + "/Download\\", app.Plugin.Query(() => StorageAllocSetting.Load().Read()));
            app.Plugin.Invoke(() => StorageAllocSetting.SaveSetting(new StorageAllocSetting { IsSpecial = true, SpecialFolder = "D:\\Kids\\" }));
            // With IsSpecial set, the special folder is returned as given.
            Assert.Equal("D:\\Kids\\", app.Plugin.Query(() => StorageAllocSetting.Load().Read()));
        }
    }

    [Fact]
    public void MediaCollectionReloadsOnAChangeButNotWhileLocked()
    {
        using (var app = new ChildApp())
        {
            var list = app.Plugin.Query(() => new MediaCollection { Category = MediaCategory.Series });
            Func<string> titles = () => app.Plugin.Query(() => string.Join(",", list.Select(m => m.Title)));
            // The first load runs by itself after Category is set.
            app.Until(() => titles() == "小熊故事");
            app.Plugin.Invoke(() =>
            {
                list.LockLoad();
                list.Category = MediaCategory.分组;
                list.TypeMask = 0x4;
            });
            // While locked, the new category and mask do not reload the titles.
            System.Threading.Thread.Sleep(500);
            Assert.Equal("小熊故事", titles());
            app.Plugin.Invoke(list.UnlockLoad);
            // Unlocking reloads with the pending category and mask.
            app.Until(() => titles() == "小猪动画");
            app.Plugin.Invoke(() => list.NameFilter = "熊");
            // Changing the name filter alone triggers a reload, here to an empty list.
            app.Until(() => titles() == "");
        }
    }

    [Fact]
    public void ADroppedFilePlaysAsLocalMedia()
    {
        using (var app = new ChildApp())
        {
            app.Host("DropPlay", "file:///videos/%E5%84%BF%E6%AD%8C.flv");
            // The file URI is percent-decoded into a path and played as hcfile.
            app.UntilCall("Play(\"hcfile\", \"\"/videos/儿歌.flv\"\"");
            // The session starts with category 0, an empty Guid and the raw URI as its index.
            Assert.Contains("StartSession(0, \"00000000-0000-0000-0000-000000000000\", \"file:///videos/%E5%84%BF%E6%AD%8C.flv\", 0, 0)", app.Calls());
        }
    }
}
