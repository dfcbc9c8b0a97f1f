using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using UIFace.Helper;

namespace UIFace.MediaData
{
    public enum MediaCategory
    {
        Local,
        Show,
        Movie,
        Series,
        Cartoon,
        Arts,
        搜索结果,
        分组
    }

    public enum MediaStatus
    {
        Error,
        Invalid,
        Success,
        Failed,
        Pending,
        Paused,
        Downloading
    }

    /// <summary>
    /// One job of the download service, as its QueryList JSON array lists it.
    /// </summary>
    [DataContract]
    public class DownItem
    {
        [DataMember]
        public int Category { get; set; }
        [DataMember]
        public Guid Id { get; set; }
    }

    [XmlInclude(typeof(PartItem))]
    [KnownType(typeof(PartItem))]
    public partial class MediaItem
    {
        /// <summary>
        /// The UI thread's context, captured by Init. Part lists are loaded from the catalogue on it,
        /// so their completions come back to it.
        /// </summary>
        private static SynchronizationContext _uiContext;

        private string _title;
        private PartCollection _parts;

        internal static SynchronizationContext UIContext
        {
            get { return _uiContext; }
        }

        /// <summary>
        /// Captures the current context as the UI thread's. HostFaceService calls it once per run,
        /// on the UI thread, before the shell is reached.
        /// </summary>
        public static void Init()
        {
            _uiContext = SynchronizationContext.Current;
        }

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string Title
        {
            get { return _title; }
            set
            {
                if (ReferenceEquals(_title, value))
                    return;
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// Null for a media without parts. The catalogue sends an empty list for one with parts;
        /// UnlockLoad fills it.
        /// </summary>
        [XmlIgnore]
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public PartCollection Parts
        {
            get { return _parts; }
            set
            {
                if (ReferenceEquals(_parts, value))
                    return;
                _parts = value;
                if (_parts != null)
                    _parts.Owner = this;
                RaisePropertyChanged("Parts");
            }
        }

        /// <summary>
        /// Parts as the catalogue's XML carries it. XmlSerializer gives a collection member an empty
        /// collection even when its element is absent, but leaves an array null, so the XML goes
        /// through this array and an absent Parts stays null.
        /// </summary>
        [XmlArray("Parts")]
        public PartItem[] PartsXml
        {
            get { return _parts == null ? null : _parts.ToArray(); }
            set
            {
                if (value == null)
                {
                    Parts = null;
                    return;
                }
                var parts = new PartCollection();
                foreach (var part in value)
                    parts.Add(part);
                Parts = parts;
            }
        }

        /// <summary>
        /// The media info the download service is handed for one part of this media.
        /// </summary>
        public MediaInfo MakeMediaInfo(string part)
        {
            return new MediaInfo
                   {
                       Category = Category,
                       MediaId = MediaId,
                       Title = Title,
                       Current = part
                   };
        }
    }

    [DataContract(Name = "PartItem", Namespace = "http://api.mediaservice.example/media/")]
    public class PartItem : MediaItem
    {
        private string _index;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string Index
        {
            get { return _index; }
            set
            {
                if (ReferenceEquals(_index, value))
                    return;
                _index = value;
                RaisePropertyChanged("Index");
            }
        }
    }

    /// <summary>
    /// The parts of one media; UnlockLoad loads them from the catalogue.
    /// </summary>
    public class PartCollection : ObservableCollection<PartItem>
    {
        private const int PageSize = 1000;

        internal MediaItem Owner { get; set; }

        public void UnlockLoad()
        {
            var context = MediaItem.UIContext;
            if (context != null && SynchronizationContext.Current != context)
            {
                context.Post(d => Load(), null);
                return;
            }
            Load();
        }

        private void Load()
        {
            if (Owner == null)
                return;
            // The reply is put into Owner.Parts by PartList.UpdateState.
            ServiceCreator.CreateMedia().QueryPartList(Owner, PageSize, 0);
        }
    }

    public partial class PartList
    {
        /// <summary>
        /// Puts this list's parts into media.Parts, each given the media's Category and MediaId.
        /// </summary>
        public void UpdateState(MediaItem media)
        {
            if (media.Parts == null)
                media.Parts = new PartCollection();
            media.Parts.Clear();
            if (Items == null)
                return;
            foreach (var part in Items.OfType<PartItem>())
            {
                part.Category = media.Category;
                part.MediaId = media.MediaId;
                media.Parts.Add(part);
            }
        }
    }

    public partial class MediaInfo
    {
        private string _current;
        private string _prevTitle;
        private string _nextTitle;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string Current
        {
            get { return _current; }
            set
            {
                if (ReferenceEquals(_current, value))
                    return;
                _current = value;
                RaisePropertyChanged("Current");
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string PrevTitle
        {
            get { return _prevTitle; }
            set
            {
                if (ReferenceEquals(_prevTitle, value))
                    return;
                _prevTitle = value;
                RaisePropertyChanged("PrevTitle");
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string NextTitle
        {
            get { return _nextTitle; }
            set
            {
                if (ReferenceEquals(_nextTitle, value))
                    return;
                _nextTitle = value;
                RaisePropertyChanged("NextTitle");
            }
        }
    }

    public partial class MediaUrl
    {
        private string _playType;
        private int _quality;
        private ObservableCollection<string> _urls;
        private string _provider;
        private string _source;

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string PlayType
        {
            get { return _playType; }
            set
            {
                if (ReferenceEquals(_playType, value))
                    return;
                _playType = value;
                RaisePropertyChanged("PlayType");
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public int Quality
        {
            get { return _quality; }
            set
            {
                if (_quality.Equals(value))
                    return;
                _quality = value;
                RaisePropertyChanged("Quality");
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public ObservableCollection<string> Urls
        {
            get { return _urls; }
            set
            {
                if (ReferenceEquals(_urls, value))
                    return;
                _urls = value;
                RaisePropertyChanged("Urls");
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string Provider
        {
            get { return _provider; }
            set
            {
                if (ReferenceEquals(_provider, value))
                    return;
                _provider = value;
                RaisePropertyChanged("Provider");
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string Source
        {
            get { return _source; }
            set
            {
                if (ReferenceEquals(_source, value))
                    return;
                _source = value;
                RaisePropertyChanged("Source");
            }
        }
    }
}
