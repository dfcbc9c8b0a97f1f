// Stand-in for the local download service on 127.0.0.1:9321/Transfer.asmx (contract TransferSoap,
// asmx style): download jobs run one at a time, fetching the addresses the site's ThisMedia gives
// into the job's folder (a Windows folder "C:\Video\" is drivesRoot/C/Video); it answers
// ThisMedia/NextMedia/PrevMedia from the downloaded parts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using UIFace.MediaData;
using UIFace.TransferSvc;

namespace Services
{
    public class TransferServer : SoapServer
    {
        const string Ns = "http://client.lewo/";
        const int Chunks = 5;
        static readonly HttpClient Http = new HttpClient();
        readonly Uri _site;
        readonly string _drives;
        readonly List<Job> _jobs = new List<Job>();
        volatile bool _stopped;

        class Part
        {
            public string Index, Title;
            public List<string> Files = new List<string>();
        }

        class Job
        {
            public string Uri, Key, Index, Folder, Detail;
            public MediaStatus State = MediaStatus.Pending;
            public List<Part> Parts = new List<Part>();
        }

        public TransferServer(Uri siteRoot, string drivesRoot, int port = 9321)
            : base(new Uri("http://127.0.0.1:" + port + "/Transfer.asmx"))
        {
            _site = new Uri(siteRoot, "Info/Media.svc");
            _drives = drivesRoot;
            Throttle = TimeSpan.FromSeconds(1);
        }

        /// <summary>The time one part's download is stretched over.</summary>
        public TimeSpan Throttle { get; set; }

        public override void Start()
        {
            base.Start();
            Task.Run(Work);
        }

        public override void Dispose()
        {
            _stopped = true;
            base.Dispose();
        }

        protected override void Handle(HttpListenerContext c)
        {
            var op = ReadOperation(c.Request);
            var name = op.Name.LocalName;
            var type = typeof(TransferSoap).Assembly.GetType("UIFace.TransferSvc." + name + "RequestBody");
            if (type == null || op.Name.NamespaceName != Ns)
            {
                Fault(c.Response, "s:Client", "Unknown operation " + name);
                return;
            }
            // The request body is read, and the reply written, with DataContractSerializer,
            // whereas ASMX services use XmlSerializer.
            var request = new DataContractSerializer(type, name, Ns).ReadObject(op.CreateReader());
            var field = type.GetField("mediaUri");
            object answer;
            lock (_jobs)
                answer = Answer(request, field == null ? null : (string)field.GetValue(request));
            Reply(c.Response, w => new DataContractSerializer(answer.GetType(), name + "Response", Ns).WriteObject(w, answer));
        }

        object Answer(object request, string uri)
        {
            var download = request as DownloadRequestBody;
            if (download != null)
                return new DownloadResponseBody { DownloadResult = Download(download.media, download.folder) };
            if (request is PauseRequestBody)
                Move(uri, MediaStatus.Paused, MediaStatus.Pending, MediaStatus.Downloading);
            if (request is ResumeRequestBody)
                Move(uri, MediaStatus.Pending, MediaStatus.Paused);
            if (request is RemoveRequestBody)
                Remove(uri);
            if (request is GetStatusRequestBody)
            {
                var key = Key(uri);
                var job = _jobs.LastOrDefault(j => j.Uri == uri) ?? _jobs.LastOrDefault(j => j.Key == key && (uri.EndsWith("#") || j.Index == ""));
                var state = job == null ? MediaStatus.Invalid : job.State;
                return new GetStatusResponseBody { GetStatusResult = (int)state, detail = state == MediaStatus.Downloading ? job.Detail : null };
            }
            if (request is ThisMediaRequestBody)
                return new ThisMediaResponseBody { ThisMediaResult = Local(uri, 0) };
            if (request is NextMediaRequestBody)
                return new NextMediaResponseBody { NextMediaResult = Local(uri, 1) };
            if (request is PrevMediaRequestBody)
                return new PrevMediaResponseBody { PrevMediaResult = Local(uri, -1) };
            if (request is QueryListRequestBody)
            {
                var items = _jobs.Select(j => j.Key).Distinct().Select(k => new DownItem { Category = int.Parse(k.Split('|')[0]), Id = Guid.Parse(k.Split('|')[1]) });
                return new QueryListResponseBody { QueryListResult = Json(items.ToArray()) };
            }
            if (request is IsUsableRequestBody)
                return new IsUsableResponseBody { IsUsableResult = true };
            return Activator.CreateInstance(request.GetType().Assembly.GetType(request.GetType().FullName.Replace("Request", "Response")));
        }

        static string Key(string uri)
        {
            return uri.Substring(0, uri.IndexOf('#'));
        }

        bool Download(MediaInfo media, string folder)
        {
            var uri = string.Format("{0}|{1}#{2}", media.Category, media.MediaId, media.Current);
            var job = _jobs.FirstOrDefault(j => j.Uri == uri);
            if (job == null)
            {
                var path = folder.Replace('\\', '/');
                var local = path.StartsWith("/") ? path : Path.Combine(_drives, path.Replace(":", ""));
                Directory.CreateDirectory(local);
                _jobs.Add(new Job { Uri = uri, Key = Key(uri), Index = media.Current ?? "", Folder = local });
            }
            else if (job.State == MediaStatus.Failed)
                job.State = MediaStatus.Pending;
            return true;
        }

        void Move(string uri, MediaStatus to, params MediaStatus[] from)
        {
            foreach (var j in _jobs.Where(j => (uri.EndsWith("#") ? j.Key == Key(uri) : j.Uri == uri) && from.Contains(j.State)))
                j.State = to;
        }

        void Remove(string uri)
        {
            foreach (var j in _jobs.Where(j => uri.EndsWith("#") ? j.Key == Key(uri) : j.Uri == uri).ToList())
            {
                j.State = MediaStatus.Invalid;
                _jobs.Remove(j);
                foreach (var f in j.Parts.SelectMany(p => p.Files))
                    File.Delete(f);
            }
        }

        string Local(string uri, int step)
        {
            var key = Key(uri);
            var index = uri.Substring(key.Length + 1);
            var parts = _jobs.Where(j => j.Key == key).SelectMany(j => j.Parts)
                             .GroupBy(p => p.Index).Select(g => g.First()).OrderBy(p => p.Index, StringComparer.Ordinal).ToList();
            var i = index == "" ? 0 : parts.FindIndex(p => p.Index == index);
            if (i < 0 || (i += step) < 0 || i >= parts.Count)
                return "";
            return Json(new MediaInfo
            {
                Category = int.Parse(key.Split('|')[0]),
                MediaId = Guid.Parse(key.Split('|')[1]),
                Title = parts[i].Title,
                Current = parts[i].Index,
                PrevTitle = i > 0 ? parts[i - 1].Title : null,
                NextTitle = i + 1 < parts.Count ? parts[i + 1].Title : null,
                Urls = new ObservableCollection<MediaUrl> { new MediaUrl { PlayType = "hcfile", Urls = new ObservableCollection<string>(parts[i].Files) } }
            });
        }

        static string Json<T>(T value)
        {
            var stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        async Task Work()
        {
            while (!_stopped)
            {
                Job job;
                lock (_jobs)
                {
                    job = _jobs.FirstOrDefault(j => j.State == MediaStatus.Pending);
                    if (job != null)
                        job.State = MediaStatus.Downloading;
                }
                if (job == null)
                {
                    await Task.Delay(50);
                    continue;
                }
                try
                {
                    await Fetch(job);
                    lock (_jobs)
                        if (job.State == MediaStatus.Downloading)
                            job.State = MediaStatus.Success;
                }
                catch (Exception)
                {
                    lock (_jobs)
                        if (job.State == MediaStatus.Downloading)
                            job.State = MediaStatus.Failed;
                }
            }
        }

        async Task Fetch(Job job)
        {
            IMedia site = new MediaClient(new BasicHttpBinding(), new EndpointAddress(_site));
            var key = job.Key.Split('|');
            var info = await Task.Factory.FromAsync(site.BeginThisMedia, site.EndThisMedia, int.Parse(key[0]), Guid.Parse(key[1]), job.Index, null);
            if (info == null)
                throw new InvalidOperationException("no such media");
            while (info != null)
            {
                if (!job.Parts.Any(p => p.Index == info.Current))
                    await FetchPart(job, info);
                info = job.Index == "" && info.NextTitle != null
                    ? await Task.Factory.FromAsync(site.BeginNextMedia, site.EndNextMedia, int.Parse(key[0]), Guid.Parse(key[1]), info.Current, null)
                    : null;
            }
        }

        async Task FetchPart(Job job, MediaInfo info)
        {
            var part = new Part { Index = info.Current, Title = info.Title };
            var addresses = info.Urls[0].Urls;
            var delay = TimeSpan.FromTicks(Throttle.Ticks / (addresses.Count * Chunks));
            var done = 0;
            job.Detail = "{\"Current\":\"" + info.Current + "\",\"Progress\":\"\"}";
            foreach (var address in addresses)
            {
                var data = await Http.GetByteArrayAsync(address);
                var file = Path.Combine(job.Folder, Path.GetFileName(new Uri(address).AbsolutePath));
                part.Files.Add(file);
                using (var stream = File.Create(file))
                    for (var i = 0; i < Chunks; i++)
                    {
                        await Task.Delay(delay);
                        lock (_jobs)
                            if (job.State != MediaStatus.Downloading)
                            {
                                if (job.State == MediaStatus.Invalid)
                                    part.Files.ForEach(File.Delete);
                                throw new OperationCanceledException();
                            }
                        stream.Write(data, i * data.Length / Chunks, (i + 1) * data.Length / Chunks - i * data.Length / Chunks);
                        job.Detail = "{\"Current\":\"" + info.Current + "\",\"Progress\":\"" + ++done * 100 / (addresses.Count * Chunks) + "%\"}";
                    }
            }
            lock (_jobs)
                job.Parts.Add(part);
        }
    }
}
