using System;
using System.ComponentModel;
using System.Windows;
using UIBase.LocalModel;
using UIFace;
using UIFace.Helper;
using UIFace.MediaData;

namespace UIBase.Model
{
    /// <summary>
    /// What the player does for the pages: plays and downloads media, keeps the recent plays and
    /// takes the shell's events that nothing else handles. The instance is the application resource
    /// "Center".
    /// </summary>
    public class Center : INotifyPropertyChanged
    {
        private bool _isPlaying;
        private string _storage;

        public static Center Instance
        {
            get { return Application.Current.Resources["Center"] as Center; }
        }

        public Center()
        {
            Watchings = new Watchings();
        }

        public Watchings Watchings { get; private set; }

        /// <summary>
        /// Listens to the shell and reads what was kept; the shell's service must have started.
        /// </summary>
        public void Init()
        {
            var face = HostFaceService.Current;
            face.OnIsPlayingChanged += OnIsPlayingChanged;
            face.OnSessionPosition += OnSessionPosition;
            face.OnSessionStop += OnSessionStop;
            face.OnPlayUri += OnPlayUri;
            Watchings.Load();
            _storage = StorageAllocSetting.Load().Read();
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
        }

        public bool FullScreen
        {
            get { return HostFaceService.Current.FullScreen; }
            set { HostFaceService.Current.FullScreen = value; }
        }

        public void Play(MediaItem media)
        {
            Play(media, null);
        }

        public void Play(MediaItem media, string part)
        {
            Watchings.Record(media, part, false).ResumePlay();
        }

        public void Subscribe(MediaItem media)
        {
            Subscribe(media, null);
        }

        public void Subscribe(MediaItem media, string part)
        {
            Watchings.Record(media, part, true);
            ServiceCreator.CreateTransfer().Download(media, part, _storage);
        }

        public void ChangeStorageAlloc(string folder)
        {
            _storage = folder;
        }

        private void OnIsPlayingChanged(bool playing)
        {
            _isPlaying = playing;
            RaisePropertyChanged("IsPlaying");
        }

        private void OnSessionPosition(int category, Guid mediaId, string index, long start, long full)
        {
            Watchings.Remember(category, mediaId, index, start, full);
        }

        private void OnSessionStop()
        {
            Watchings.Save();
        }

        /// <summary>
        /// A file dropped on the window (or an address given) plays as Local media.
        /// </summary>
        public void OnPlayUri(Uri uri)
        {
            HostFaceService.Current.StartSession((long)MediaCategory.Local, Guid.Empty, uri.AbsoluteUri, 0, 0);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
