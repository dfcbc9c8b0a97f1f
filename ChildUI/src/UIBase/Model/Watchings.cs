/*
 * Record keeps one Watching per category and media id, moving or adding it at the front and saving
 * at once. Remember changes only the in-memory resume point, which is written by the next Save;
 * Center calls Save when the shell's session stops. Each Watching saves its identity, resume point
 * and download part. Moving and Status exist only at run time and are filled by the transfer
 * service's QueryStatus.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using UIBase.LocalModel;
using UIFace;
using UIFace.Helper;
using UIFace.MediaData;

namespace UIBase.Model
{
    /// <summary>
    /// The recent plays and downloads, newest first, kept in the shell's user folder.
    /// </summary>
    public class Watchings : ObservableCollection<Watching>
    {
        private const string FileName = "Watchings.xml";

        public bool IsEmpty
        {
            get { return Count == 0; }
        }

        internal void Load()
        {
            // Clearing first makes a repeated Load replace the list rather than append to it. A
            // missing file leaves the list empty.
            Clear();
            var kept = Store.Load<Watching[]>(FileName);
            if (kept != null)
                foreach (var w in kept)
                    Add(w);
        }

        internal void Save()
        {
            // The list is saved as an array, the same type Load reads back.
            Store.Save(FileName, this.ToArray());
        }

        private Watching Find(int category, Guid mediaId)
        {
            // Category is compared as an int because the shell's position callback gives an int.
            // The first match wins.
            return this.FirstOrDefault(d => (int)d.Category == category && d.MediaId == mediaId);
        }

        /// <summary>
        /// The media comes first in the list, with the part played or downloaded.
        /// </summary>
        internal Watching Record(MediaItem media, string part, bool download)
        {
            var w = Find(media.Category, media.MediaId);
            if (w != null)
                Remove(w);
            else
                w = new Watching { Category = (MediaCategory)media.Category, MediaId = media.MediaId };
            w.Title = media.Title;
            // A download leaves the resume point alone, and a play leaves IsDownload set, so one
            // entry can hold both. For example, downloading a media played to Position 500 keeps
            // that position. Playing it again resets Position and Full to 0.
            if (download)
            {
                w.IsDownload = true;
                w.DownPart = part;
            }
            else
            {
                w.Index = part;
                w.Position = 0;
                w.Full = 0;
            }
            Insert(0, w);
            Save();
            return w;
        }

        /// <summary>
        /// Where the shell's session is, so a later play resumes there.
        /// </summary>
        internal void Remember(int category, Guid mediaId, string index, long position, long full)
        {
            var w = Find(category, mediaId);
            // No entry is created here, so only media that were already recorded get a resume
            // point.
            if (w == null)
                return;
            w.Index = index;
            w.Position = position;
            w.Full = full;
        }

        public void RefreshStatus()
        {
            // Every download is asked, moving or not. Each answer arrives separately and sets only
            // its own entry's Status.
            foreach (var w in this.Where(d => d.IsDownload).ToArray())
                w.QueryStatus();
        }

        /// <summary>
        /// Only the downloads still moving are asked again.
        /// </summary>
        public void RefreshDownloading()
        {
            foreach (var w in this.Where(d => d.IsDownload && d.Moving).ToArray())
                w.QueryStatus();
        }

        public void Delete(Watching watching)
        {
            Remove(watching);
            Save();
            // Only downloads are dropped from the transfer service. The entry is removed and saved
            // in every case.
            if (watching.IsDownload)
                ServiceCreator.CreateTransfer().Delete(new DownItem { Category = (int)watching.Category, Id = watching.MediaId });
        }
    }

    public class Watching : INotifyPropertyChanged
    {
        private string _status;

        public MediaCategory Category { get; set; }
        public Guid MediaId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// The part last played, and where in it.
        /// </summary>
        public string Index { get; set; }
        public long Position { get; set; }
        public long Full { get; set; }
        public bool IsDownload { get; set; }
        public string DownPart { get; set; }

        /// <summary>
        /// Runtime state stays out of Watchings.xml. After Load, Moving is false and Status is null
        /// until QueryStatus runs.
        /// </summary>
        [XmlIgnore]
        public bool Moving { get; private set; }

        [XmlIgnore]
        public string Status
        {
            get { return _status; }
            private set
            {
                _status = value;
                // Only Status raises PropertyChanged. A change to Position, for example from
                // Remember, sends no notice.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Status"));
            }
        }

        [XmlIgnore]
        public MediaItem MediaItem
        {
            // Each read builds a new MediaItem that carries just the category, id and title.
            get { return new MediaItem { Category = (int)Category, MediaId = MediaId, Title = Title }; }
        }

        public void ResumePlay()
        {
            // A null Index is sent as an empty string. After Record for a play, Position and Full
            // go out as 0.
            HostFaceService.Current.StartSession((long)Category, MediaId, Index ?? string.Empty, Position, Full);
        }

        internal async void QueryStatus()
        {
            var result = await ServiceCreator.CreateTransfer().QueryStatus((int)Category, MediaId, DownPart);
            // A null result sets Moving false, so RefreshDownloading stops asking for this entry,
            // and it sets Status to null.
            Moving = result != null && result.ContinueCheck;
            Status = result == null ? null : result.Detail;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
