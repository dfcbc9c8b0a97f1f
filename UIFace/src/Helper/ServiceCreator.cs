/*
 * Builds WCF clients for the media, chain and transfer services and wraps their event-based async
 * calls as Tasks. Each wrapper creates a QueryInfo, sets OnCallOk to turn the completed event args
 * into a result, subscribes QueryInfo.OnCompleted to the matching Completed event, starts the call
 * and returns QueryInfo.Task. Transfer calls name a media item by the "category|id#index" string
 * from FormatMediaUri. Some of their replies arrive as JSON text, which DataContractJsonSerializer
 * reads into MediaInfo, StatusDetail or DownItem[]. Media calls return typed objects that are
 * passed through as they are.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;

using UIFace.ChainSvc;
using UIFace.MediaData;
using UIFace.TransferSvc;

namespace UIFace.Helper
{
    public static class ServiceCreator
    {
        /// <summary>
        /// One binding is shared by every client built here, so its two-minute send timeout applies
        /// to every service call made through them.
        /// </summary>
        private static readonly BasicHttpBinding Binding = new BasicHttpBinding {SendTimeout = new TimeSpan(0,2,0)};

        private static EndpointAddress CreateEndpoint(string path)
        {
            // The path is appended with no separator, so WebRoot must already end where a relative
            // path like "Info/Media.svc" can follow.
            var uri = HostFaceService.WebRoot + path;
            // The address header carries the current MachineId and is sent with every message to
            // this endpoint, so each request to the media and chain services names the calling
            // machine.
            return new EndpointAddress(new Uri(uri),
                AddressHeader.CreateAddressHeader("machine", "http://media.example", HostFaceService.Current.MachineId));
        }

        public static MediaClient CreateMedia()
        {
            return new MediaClient(Binding, ServiceCreator.CreateEndpoint("Info/Media.svc"));
        }

        public static TransferSoapClient CreateTransfer()
        {
            // Unlike the other clients, the transfer client uses a fixed local address and no
            // machine header.
            const string uri = "http://127.0.0.1:9321/Transfer.asmx";
            return new TransferSoapClient(Binding, new EndpointAddress(uri));
        }

        public static ChainClient CreateChainInfo()
        {
            return new ChainClient(Binding, ServiceCreator.CreateEndpoint("Info/Chain.svc"));
        }

        /// <summary>
        /// Shape of the JSON detail text that GetStatus returns while a download is running, where
        /// Current names the episode or date and Progress the amount done.
        /// </summary>
        [DataContract]
        private class StatusDetail
        {
            [DataMember]
            public string Current { get; set; }
            [DataMember]
            public string Progress { get; set; }

            /// <summary>
            /// Picks a status text from the media category, filling in Current and Progress. It
            /// returns null for a movie with no progress, or for any category not listed, so the
            /// caller falls back to its generic text.
            /// </summary>
            public string ToString(int category)
            {
                switch ((MediaCategory)category)
                {
                    case MediaCategory.Movie:
                        // Movies test with IsNullOrEmpty while the other categories use
                        // IsNullOrWhiteSpace, so a movie whose Progress is only blank still gets a
                        // text.
                        if (!String.IsNullOrEmpty(Progress))
                            return "已下载" + Progress;
                        break;
                    case MediaCategory.Series:
                    case MediaCategory.Cartoon:
                        if (!string.IsNullOrWhiteSpace(Progress))
                            return string.Format("正下载第{0}集, 已完成{1}", Current, Progress);
                        // With no progress yet, the text only names the episode in Current,
                        // meaning that episode is queued.
                        return string.Format("即将下载第{0}集", Current);
                    case MediaCategory.Arts:
                        if (!string.IsNullOrWhiteSpace(Progress))
                            return string.Format("正下载{0}日节目：{1}", Current, Progress);
                        return string.Format("即将下载{0}日节目", Current);
                }
                return null;
            }
        }

        /// <summary>
        /// ContinueCheck tells the caller whether the status is worth querying again, and Detail is
        /// the text to show, which may be null.
        /// </summary>
        public class StatusResult
        {
            public bool ContinueCheck;
            public string Detail;
        }

        /// <summary>
        /// Returns null for null or empty text. Text that is not valid JSON makes ReadObject throw,
        /// and a JSON value of another type yields null through the as cast.
        /// </summary>
        private static MediaInfo ParseMediaInfo(string t)
        {
            if (String.IsNullOrEmpty(t))
                return null;
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(t)))
            {
                var json = new DataContractJsonSerializer(typeof(MediaInfo));
                return json.ReadObject(stream) as MediaInfo;
            }
        }

        public static string FormatMediaUri(int category, Guid mediaId, string index)
        {
            // For example, category 2 with index "3" gives "2|<guid>#3". A null index gives
            // "2|<guid>#", keeping the trailing '#'.
            return string.Format("{0}|{1}#{2}", category, mediaId, index ?? string.Empty);
        }

        public static Task<bool> Download(this TransferSoapClient client, MediaItem media, string part, string folder)
        {
            // The result is true once the call completes through OnCallOk, and the service's own
            // reply is not read.
            var info = new QueryInfo<bool, DownloadCompletedEventArgs> {OnCallOk = (self, args) => self.Result = true};
            client.DownloadCompleted += info.OnCompleted;
            client.DownloadAsync(media.MakeMediaInfo(part), media.Title, folder, info);
            return info.Task;
        }
        public static void Pause(this TransferSoapClient clt, DownItem down)
        {
            // Pause, Resume and Delete act on the whole item, so they pass an empty index and the
            // key ends in '#'.
            var mediaUri = FormatMediaUri(down.Category, down.Id, String.Empty);
            clt.PauseAsync(mediaUri);
        }
        public static void Resume(this TransferSoapClient clt, DownItem down)
        {
            var mediaUri = FormatMediaUri(down.Category, down.Id, String.Empty);
            clt.ResumeAsync(mediaUri);
        }
        public static void Delete(this TransferSoapClient clt, DownItem down)
        {
            var mediaUri = FormatMediaUri(down.Category, down.Id, String.Empty);
            clt.RemoveAsync(mediaUri);
        }

        #region 下载中视频操作

        public static Task<MediaInfo> ThisMedia(this TransferSoapClient client, int category, Guid mediaId, string index)
        {
            var mediaUri = FormatMediaUri(category, mediaId, index);
            // The transfer service returns MediaInfo as JSON text, so it is parsed here. An empty
            // reply yields a null result.
            var info = new QueryInfo<MediaInfo, TransferSvc.ThisMediaCompletedEventArgs> {OnCallOk = (self, args) => self.Result = ParseMediaInfo(args.Result)};
            client.ThisMediaCompleted += info.OnCompleted;
            client.ThisMediaAsync(mediaUri, info);
            return info.Task;
        }
        public static Task<MediaInfo> NextMedia(this TransferSoapClient client, int category, Guid mediaId, string index)
        {
            var mediaUri = FormatMediaUri(category, mediaId, index);
            var info = new QueryInfo<MediaInfo, TransferSvc.NextMediaCompletedEventArgs> {OnCallOk = (self, args) => self.Result = ParseMediaInfo(args.Result)};
            client.NextMediaCompleted += info.OnCompleted;
            client.NextMediaAsync(mediaUri, info);
            return info.Task;
        }
        public static Task<MediaInfo> PrevMedia(this TransferSoapClient client, int category, Guid mediaId, string index)
        {
            var mediaUri = FormatMediaUri(category, mediaId, index);
            var info = new QueryInfo<MediaInfo, TransferSvc.PrevMediaCompletedEventArgs> {OnCallOk = (self, args) => self.Result = ParseMediaInfo(args.Result)};
            client.PrevMediaCompleted += info.OnCompleted;
            client.PrevMediaAsync(mediaUri, info);
            return info.Task;
        }

        public static Task<StatusResult> QueryStatus(this TransferSoapClient client, int category, Guid mediaId, string part)
        {
            // Builds the same "category|id#part" key as FormatMediaUri, with a null part giving an
            // empty index.
            var mediaUri = string.Format("{0}|{1}#{2}", category, mediaId, part??string.Empty);
            var info = new QueryInfo<StatusResult, GetStatusCompletedEventArgs>
            {
                OnCallOk = (self, args) =>
                {
                    // A new StatusResult starts with ContinueCheck false and Detail null, so any
                    // status value not listed below means stop polling and show nothing.
                    self.Result = new StatusResult();
                    switch ((MediaStatus)args.Result)
                    {
                        // Error and Invalid stop polling and leave Detail null, so no text is
                        // shown.
                        case MediaStatus.Error:
                        case MediaStatus.Invalid:
                            self.Result.ContinueCheck = false;
                            self.Result.Detail = null;
                            break;
                        case MediaStatus.Success:
                            self.Result.ContinueCheck = false;
                            self.Result.Detail = "下载完成";
                            break;
                        case MediaStatus.Failed:
                            self.Result.ContinueCheck = false;
                            self.Result.Detail = "下载失败";
                            break;
                        // Pending and Paused keep polling because the download may still move on.
                        case MediaStatus.Pending:
                            self.Result.ContinueCheck = true;
                            self.Result.Detail = "等待更新";
                            break;
                        case MediaStatus.Paused:
                            self.Result.ContinueCheck = true;
                            self.Result.Detail = "暂停";
                            break;
                        case MediaStatus.Downloading:
                            self.Result.ContinueCheck = true;
                            var dataContractJsonSerializer = new DataContractJsonSerializer(typeof(StatusDetail));
                            // Only the Downloading state carries detail JSON. It is parsed with
                            // the category passed to QueryStatus, so a Series detail
                            // {Current:"5",Progress:"40%"} yields the episode-5 progress text.
                            if (!String.IsNullOrWhiteSpace(args.detail))
                            {
                                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(args.detail)))
                                {
                                    var detail = dataContractJsonSerializer.ReadObject(stream) as StatusDetail;
                                    if (detail != null)
                                        self.Result.Detail = detail.ToString(category);
                                }
                            }
                            // If the detail was missing, would not cast, or ToString gave null for
                            // the category, the generic downloading text is used instead.
                            if (string.IsNullOrWhiteSpace(self.Result.Detail))
                                self.Result.Detail = "正在下载";
                            break;
                    }
                }
            };
            client.GetStatusCompleted += info.OnCompleted;
            client.GetStatusAsync(mediaUri);
            return info.Task;
        }

        public static Task<DownItem[]> QueryDownList(this TransferSoapClient clt)
        {
            var info = new QueryInfo<DownItem[], QueryListCompletedEventArgs>
            {
                OnCallOk = (self, args) =>
                {
                    // The list arrives as a JSON array of DownItem and is read with a serializer
                    // built for DownItem[].
                    var text = args.Result;
                    var json = new DataContractJsonSerializer(typeof(DownItem[]));
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                        self.Result = json.ReadObject(stream) as DownItem[];
                }
            };
            clt.QueryListCompleted += info.OnCompleted;
            clt.QueryListAsync();
            return info.Task;
        }
        #endregion

        public static Task<MediaItem> QueryMediaDetail(this MediaClient client, int category, Guid id)
        {
            // The media service returns typed objects, so here and in the other MediaClient
            // wrappers the reply is passed through unchanged.
            var info = new QueryInfo<MediaItem, QueryDetailCompletedEventArgs> {OnCallOk = (self, args) => self.Result = args.Result};
            client.QueryDetailCompleted += info.OnCompleted;
            client.QueryDetailAsync(category, id, info);
            return info.Task;
        }
        public static Task<MediaList> QueryMediaList(this MediaClient client, int category, ulong typeMask, string nameFilter, int pageSize, int pageNo)
        {
            var info = new QueryInfo<MediaList, QueryMediaListCompletedEventArgs> {OnCallOk = (self, args) => self.Result = args.Result};
            client.QueryMediaListCompleted += info.OnCompleted;
            client.QueryMediaListAsync(category, typeMask, nameFilter, pageSize, pageNo, info);
            return info.Task;
        }
        public static Task<PartList> QueryPartList(this MediaClient client, MediaItem media, int pageSize, int pageNo)
        {
            var info = new QueryInfo<PartList, QueryPartListCompletedEventArgs>
            {
                OnCallOk = (self, args) =>
                {
                    // A null list is returned as null. A non-null list first runs UpdateState with
                    // the requested media before the task completes.
                    self.Result = args.Result;
                    if (self.Result != null)
                        self.Result.UpdateState(media);
                }
            };
            client.QueryPartListCompleted += info.OnCompleted;
            client.QueryPartListAsync(media.Category, media.MediaId, pageSize, pageNo);
            return info.Task;
        }

        public static Task<MediaInfo> ThisMedia(this MediaClient client, int category, Guid mediaId, string index)
        {
            // Same role as the transfer-client ThisMedia, but this service takes category, id and
            // index as separate arguments and returns a typed MediaInfo rather than JSON.
            var info = new QueryInfo<MediaInfo, MediaData.ThisMediaCompletedEventArgs> {OnCallOk = (self, args) => self.Result = args.Result};
            client.ThisMediaCompleted += info.OnCompleted;
            client.ThisMediaAsync(category, mediaId, index);
            return info.Task;
        }
        public static Task<MediaInfo> NextMedia(this MediaClient client, int category, Guid mediaId, string index)
        {
            var info = new QueryInfo<MediaInfo, MediaData.NextMediaCompletedEventArgs> {OnCallOk = (self, args) => self.Result = args.Result};
            client.NextMediaCompleted += info.OnCompleted;
            client.NextMediaAsync(category, mediaId, index);
            return info.Task;
        }
        public static Task<MediaInfo> PrevMedia(this MediaClient client, int category, Guid mediaId, string index)
        {
            var info = new QueryInfo<MediaInfo, MediaData.PrevMediaCompletedEventArgs> {OnCallOk = (self, args) => self.Result = args.Result};
            client.PrevMediaCompleted += info.OnCompleted;
            client.PrevMediaAsync(category, mediaId, index);
            return info.Task;
        }

        public static Task<MediaUrl[]> SplitUrl(this MediaClient clt, string url, string label)
        {
            // A null reply becomes an empty array, so callers can enumerate the result without a
            // null check. A non-null reply is turned into an array with ToArray.
            var info = new QueryInfo<MediaUrl[], SplitUrlCompletedEventArgs> {OnCallOk = (self, args) => self.Result = args.Result == null ? new MediaUrl[0] : args.Result.ToArray()};
            clt.SplitUrlCompleted += info.OnCompleted;
            clt.SplitUrlAsync(url, label);
            return info.Task;
        }
    }
}
