/*
 * Exercises the media and transfer clients built by ServiceCreator inside an app that hosts
 * HostFaceService, with a SiteServer serving the test output folder. Each client call runs on the
 * app's thread through Query, and the test waits up to 10 s for the returned Task. For downloads,
 * a TransferServer fetches from the same site into a fresh temporary folder. Paths under C:\Video\
 * end up under that folder's C/Video. Dispose quits the app, stops the site and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Hosting;
using Services;
using UIFace;
using UIFace.Helper;
using UIFace.MediaData;
using Xunit;

public class ServicesTests : IDisposable
{
    /// <summary>
    /// Fixed media ids from the site's data: Bear is a series of three parts, and Film is a single
    /// item in category 2.
    /// </summary>
    static readonly Guid Bear = new Guid("5eed0000-0000-4000-8000-000000000001");
    static readonly Guid Film = new Guid("5eed0000-0000-4000-8000-000000000003");
    readonly SiteServer _site = new SiteServer(0, AppContext.BaseDirectory);
    /// <summary>
    /// Download target; Dispose deletes it with everything in it.
    /// </summary>
    readonly string _drives = Directory.CreateTempSubdirectory().FullName;
    readonly Plugin _plugin;

    public ServicesTests()
    {
        _site.Start();
        _plugin = Plugin.Start(() =>
        {
            var app = new Application();
            app.ApplicationLifetimeObjects.Add(new HostFaceService());
            return app;
        }, new Uri(_site.BaseAddress, "ClientBin/App.xap"), new Dictionary<string, string> { { "WebRoot", _site.BaseAddress.ToString() } }, new Size(800, 600));
    }

    public void Dispose()
    {
        _plugin.Quit();
        _site.Dispose();
        Directory.Delete(_drives, true);
    }

    T Call<T>(Func<Task<T>> call)
    {
        // Query hands back the Task made on the app's thread, and the 10 s wait is asserted.
        var task = _plugin.Query(call);
        Assert.True(task.Wait(10000));
        return task.Result;
    }

    string[] List(MediaCategory category, ulong mask, string name, int size = 10, int page = 0)
    {
        // Only the titles are kept, in the order the service returns them.
        return Call(() => ServiceCreator.CreateMedia().QueryMediaList((int)category, mask, name, size, page)).Items.Select(m => m.Title).ToArray();
    }

    MediaInfo Media(string op, Guid id, string index, int category = 3)
    {
        var client = ServiceCreator.CreateMedia();
        // Any op other than "This" or "Next" means Prev.
        return Call(() => op == "This" ? client.ThisMedia(category, id, index) : op == "Next" ? client.NextMedia(category, id, index) : client.PrevMedia(category, id, index));
    }

    string Status(Guid id, string part, int category = 3)
    {
        // Detail is null once no job exists for the item.
        return Call(() => ServiceCreator.CreateTransfer().QueryStatus(category, id, part)).Detail;
    }

    void Download(Guid id, string part, int category = 3)
    {
        // Every download goes to C:\Video\; true means the job was accepted.
        Assert.True(Call(() => ServiceCreator.CreateTransfer().Download(new MediaItem { Category = category, MediaId = id, Title = "t" }, part, "C:\\Video\\")));
    }

    static void WaitFor(Func<bool> condition)
    {
        // Tries up to 100 times, 100 ms apart, for about 10 s, then asserts the condition once
        // more.
        for (var i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(100);
        Assert.True(condition());
    }

    [Fact]
    public void ListsByCategoryTypeMaskAndName()
    {
        Assert.Equal(new[] { "小熊故事" }, List(MediaCategory.Series, 0, ""));
        Assert.Equal(new[] { "小熊故事", "宝宝儿歌秀", "亲子儿歌会" }, List(MediaCategory.分组, 0x3, null));
        // With a page size of 2, page 1 holds only the third of the three titles.
        Assert.Equal(new[] { "亲子儿歌会" }, List(MediaCategory.分组, 0x3, null, 2, 1));
        // Mask 0xC together with the name filter leaves one title.
        Assert.Equal(new[] { "小猪动画" }, List(MediaCategory.分组, 0xC, "猪"));
        var found = Call(() => ServiceCreator.CreateMedia().QueryMediaList((int)MediaCategory.搜索结果, 0, "小熊", 10, 0)).Items;
        Assert.Equal(new[] { "小熊故事", "小熊历险记" }, found.Select(m => m.Title));
        Assert.NotNull(found[0].Parts);
        // Search results carry Parts for the first title and null for the second.
        Assert.Null(found[1].Parts);
    }

    [Fact]
    public void DetailAndParts()
    {
        var client = ServiceCreator.CreateMedia();
        var media = Call(() => client.QueryMediaDetail(3, Bear));
        Assert.Equal("小熊故事", media.Title);
        // Detail comes with an empty Parts; QueryPartList fills that same object's Parts in place.
        Assert.Empty(media.Parts);
        Call(() => client.QueryPartList(media, 10, 0));
        Assert.Equal(new[] { "1", "2", "3" }, media.Parts.Select(p => p.Index));
        Assert.Equal(Bear, media.Parts[2].MediaId);
        // An unknown id gives null rather than an error.
        Assert.Null(Call(() => client.QueryMediaDetail(3, Guid.NewGuid())));
    }

    [Fact]
    public void ThisNextPrevAtSeriesEndsAndSplit()
    {
        var first = Media("This", Bear, "");
        Assert.Equal("1", first.Current);
        Assert.Null(first.PrevTitle);
        Assert.Equal("小熊故事 第2集", first.NextTitle);
        Assert.Equal(new[] { "优酷", "土豆" }, first.Urls.Select(u => u.Provider));
        // The first provider's URL points into the site's media folder with a t query value.
        Assert.StartsWith(_site.BaseAddress + "media/bear1-1.flv?t=", first.Urls[0].Urls[0]);
        Assert.Null(Media("Prev", Bear, "1"));
        // There is no Prev before part 1 and no Next after part 3.
        Assert.Null(Media("Next", Bear, "3"));
        var last = Media("Next", Bear, "2");
        Assert.Equal("3", last.Current);
        Assert.Null(last.NextTitle);
        Assert.Equal("2", Media("Prev", Bear, "3").Current);
        var film = Media("This", Film, null, 2);
        // A single item with a null index reports its Current as "@" and has no neighbours.
        Assert.Equal("@", film.Current);
        Assert.Null(film.NextTitle);
        Assert.Null(Media("Next", Film, "@", 2));

        var url = first.Urls[1];
        var split = Call(() => ServiceCreator.CreateMedia().SplitUrl(url.Source, url.Label)).Single();
        Assert.Equal("高清", split.Label);
        Assert.Single(split.Urls);
        Assert.NotEqual(url.Urls[0], split.Urls[0]);
        // The split URL keeps the path but differs in its query.
        Assert.Equal(new Uri(url.Urls[0]).AbsolutePath, new Uri(split.Urls[0]).AbsolutePath);
    }

    [Fact]
    public void DownloadsInTurnAndPlaysDownloadedParts()
    {
        // Throttle slows the transfer enough for its intermediate statuses to be seen.
        using (var transfer = new TransferServer(_site.BaseAddress, _drives) { Throttle = TimeSpan.FromMilliseconds(600) })
        {
            transfer.Start();
            Download(Bear, "1");
            Download(Film, null, 2);
            // The film is queued behind the Bear part, so it reports its waiting status at once.
            Assert.Equal("等待更新", Status(Film, null, 2));
            WaitFor(() => Status(Bear, "1").StartsWith("正下载第1集, 已完成"));
            WaitFor(() => Status(Film, null, 2) == "下载完成");
            Assert.Equal("下载完成", Status(Bear, "1"));
            // C:\Video\ lands under the temporary folder's C/Video.
            Assert.True(File.Exists(Path.Combine(_drives, "C/Video/film-2.flv")));
            Assert.Equal(2, Call(() => ServiceCreator.CreateTransfer().QueryDownList()).Length);

            var transferClient = ServiceCreator.CreateTransfer();
            var local = Call(() => transferClient.ThisMedia(3, Bear, "1"));
            // Downloaded parts play as hcfile from their local path.
            Assert.Equal("hcfile", local.Urls.Single().PlayType);
            Assert.Equal(Path.Combine(_drives, "C/Video/bear1-1.flv"), local.Urls[0].Urls[0]);
            Assert.Null(local.NextTitle);
            // Parts not downloaded are not served locally, and Next skips nothing to reach them.
            Assert.Null(Call(() => transferClient.ThisMedia(3, Bear, "2")));
            Assert.Null(Call(() => transferClient.NextMedia(3, Bear, "1")));
        }
    }

    [Fact]
    public void PausesResumesAndRemoves()
    {
        using (var transfer = new TransferServer(_site.BaseAddress, _drives) { Throttle = TimeSpan.FromMilliseconds(500) })
        {
            transfer.Start();
            // A null part downloads the whole series.
            Download(Bear, null);
            var item = new DownItem { Category = 3, Id = Bear };
            WaitFor(() => Status(Bear, null).StartsWith("正下载第2集"));
            _plugin.Query(() => { ServiceCreator.CreateTransfer().Pause(item); return 0; });
            // Pausing while part 2 downloads leaves part 3 unavailable locally.
            WaitFor(() => Status(Bear, null) == "暂停");
            Assert.Null(Call(() => ServiceCreator.CreateTransfer().ThisMedia(3, Bear, "3")));
            _plugin.Query(() => { ServiceCreator.CreateTransfer().Resume(item); return 0; });
            WaitFor(() => Status(Bear, null) == "下载完成");
            // After Resume finishes, Next after part 1 is part 2 from the local copy.
            Assert.Equal("小熊故事 第2集", Call(() => ServiceCreator.CreateTransfer().NextMedia(3, Bear, "1")).Title);
            _plugin.Query(() => { ServiceCreator.CreateTransfer().Delete(item); return 0; });
            WaitFor(() => Status(Bear, null) == null);
            Assert.Empty(Directory.GetFiles(Path.Combine(_drives, "C/Video")));
            // Delete removes the status, the files and the list entry.
            Assert.Empty(Call(() => ServiceCreator.CreateTransfer().QueryDownList()));
        }
    }

    [Fact]
    public void ServicesNotRunning()
    {
        // With no TransferServer running, the list comes back null.
        Assert.Null(Call(() => ServiceCreator.CreateTransfer().QueryDownList()));
        // Port 9 on the loopback address is the source here, and the download ends in the failed
        // status.
        using (var transfer = new TransferServer(new Uri("http://127.0.0.1:9/"), _drives))
        {
            transfer.Start();
            Download(Bear, "1");
            WaitFor(() => Status(Bear, "1") == "下载失败");
        }
    }
}
