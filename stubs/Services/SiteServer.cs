// Stand-in for the product's site: the static files of the running app's web folder, small media
// files under /media/, and the catalogue's SOAP endpoint Info/Media.svc (contract IMedia,
// XmlSerializer format), every answer computed from catalogue.xml.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using UIFace.MediaData;

namespace Services
{
    public class SiteServer : SoapServer
    {
        const string Ns = "http://tempuri.org/";
        static readonly ConcurrentDictionary<string, XmlSerializer> Serializers = new ConcurrentDictionary<string, XmlSerializer>();
        readonly string _web;
        readonly List<XElement> _media;
        int _token;

        public SiteServer(int port, string webFolder)
            : base(new Uri("http://127.0.0.1:" + FreePort(port) + "/"))
        {
            _web = webFolder;
            var file = Path.Combine(Path.GetDirectoryName(typeof(SiteServer).Assembly.Location), "catalogue.xml");
            _media = XDocument.Load(file).Root.Elements("Media").ToList();
        }

        public Uri BaseAddress
        {
            get { return Root; }
        }

        protected override void Handle(HttpListenerContext c)
        {
            var path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath);
            if (c.Request.HttpMethod == "POST" && path == "/Info/Media.svc")
            {
                Soap(c.Request, c.Response);
                return;
            }
            // Static files go out with no Content-Type, unlike IIS, which sets one from the file
            // extension, and a missing file gets a bare 404 with an empty body rather than an
            // error page.
            var file = Path.Combine(_web, path.TrimStart('/'));
            // Any path under /media/ is answered with text, not a media file: the path plus a
            // newline, repeated 100 to 199 times according to the sum of its character codes
            // modulo 100. No file on disk is read.
            if (path.StartsWith("/media/"))
                Send(c.Response, Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat(path + "\n", 100 + path.Sum(ch => ch) % 100))));
            else if (File.Exists(file))
                Send(c.Response, File.ReadAllBytes(file));
            else
                Send(c.Response, new byte[0], null, 404);
        }

        void Soap(HttpListenerRequest request, HttpListenerResponse response)
        {
            var op = ReadOperation(request);
            var name = op.Name.LocalName;
            Func<string, string> arg = n => (string)op.Element(op.Name.Namespace + n);
            Func<string, int> number = n => int.Parse(arg(n));
            Func<Guid> id = () => Guid.Parse(arg("mediaId"));
            object result;
            Type type = typeof(MediaInfo);
            switch (name)
            {
                case "QueryMediaList":
                    type = typeof(MediaList);
                    result = new MediaList { Items = Page(List(number("category"), ulong.Parse(arg("typeMask")), arg("nameFilter")).Select(Item), number("pageSize"), number("pageNo")) };
                    break;
                case "QueryDetail":
                    type = typeof(MediaItem);
                    result = Find(number("category"), id()).Select(Item).FirstOrDefault();
                    break;
                case "QueryPartList":
                    type = typeof(PartList);
                    result = new PartList { Items = Page(Find(number("category"), id()).Elements("Part").Select(p => new PartItem { Index = (string)p.Attribute("Index"), Title = (string)p.Attribute("Title") }), number("pageSize"), number("pageNo")) };
                    break;
                case "ThisMedia":
                case "NextMedia":
                case "PrevMedia":
                    result = Part(Find(number("category"), id()).FirstOrDefault(), arg("index"), name == "NextMedia" ? 1 : name == "PrevMedia" ? -1 : 0);
                    break;
                case "SplitUrl":
                    type = typeof(ObservableCollection<MediaUrl>);
                    result = new ObservableCollection<MediaUrl> { Split(arg("url"), arg("label")) };
                    break;
                default:
                    Fault(response, "s:Client", "Unknown operation " + name);
                    return;
            }
            var serializer = Serializers.GetOrAdd(name, n => new XmlSerializer(type, null, new Type[0], new XmlRootAttribute(n + "Result") { Namespace = Ns }, Ns));
            Reply(response, w =>
            {
                w.WriteStartElement(name + "Response", Ns);
                if (result != null)
                    serializer.Serialize(w, result);
            });
        }

        IEnumerable<XElement> List(int category, ulong typeMask, string name)
        {
            return _media.Where(m => category == (int)MediaCategory.搜索结果
                                     || (category == (int)MediaCategory.分组 ? ((ulong)m.Attribute("TypeMask") & typeMask) != 0 : (int)m.Attribute("Category") == category))
                         .Where(m => string.IsNullOrEmpty(name) || ((string)m.Attribute("Title")).Contains(name));
        }

        IEnumerable<XElement> Find(int category, Guid id)
        {
            return _media.Where(m => (int)m.Attribute("Category") == category && (Guid)m.Attribute("Id") == id);
        }

        static ObservableCollection<MediaItem> Page(IEnumerable<MediaItem> items, int size, int number)
        {
            return new ObservableCollection<MediaItem>(size > 0 ? items.Skip(size * number).Take(size) : items);
        }

        static MediaItem Item(XElement m)
        {
            return new MediaItem
            {
                Category = (int)m.Attribute("Category"),
                MediaId = (Guid)m.Attribute("Id"),
                Title = (string)m.Attribute("Title"),
                PartsXml = m.Element("Part") == null ? null : new PartItem[0]
            };
        }

        MediaInfo Part(XElement m, string index, int step)
        {
            if (m == null)
                return null;
            var parts = m.Elements("Part").ToList();
            var i = string.IsNullOrEmpty(index) ? 0 : parts.FindIndex(p => (string)p.Attribute("Index") == index);
            if (parts.Count == 0 ? step != 0 : i < 0 || (i += step) < 0 || i >= parts.Count)
                return null;
            var part = parts.Count == 0 ? null : parts[i];
            var current = part == null ? "@" : (string)part.Attribute("Index");
            return new MediaInfo
            {
                Category = (int)m.Attribute("Category"),
                MediaId = (Guid)m.Attribute("Id"),
                TypeMask = (ulong)m.Attribute("TypeMask"),
                Title = (string)(part ?? m).Attribute("Title"),
                Current = current,
                PrevTitle = i > 0 ? (string)parts[i - 1].Attribute("Title") : null,
                NextTitle = i + 1 < parts.Count ? (string)parts[i + 1].Attribute("Title") : null,
                Urls = new ObservableCollection<MediaUrl>(m.Elements("Url").Select(u =>
                {
                    var url = Split(string.Format((string)u.Attribute("Source"), part == null ? "" : current), (string)u.Attribute("Label"));
                    url.Provider = (string)u.Attribute("Provider");
                    url.Quality = (int)u.Attribute("Quality");
                    url.PlayType = (string)u.Attribute("PlayType");
                    return url;
                }))
            };
        }

        MediaUrl Split(string source, string label)
        {
            var token = Interlocked.Increment(ref _token);
            return new MediaUrl
            {
                Source = source,
                Label = label,
                Urls = new ObservableCollection<string>(source.Split('|').Select(a => new Uri(BaseAddress, a) + "?t=" + token))
            };
        }
    }
}
