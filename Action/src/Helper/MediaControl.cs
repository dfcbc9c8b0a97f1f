/*
 * Keeps the state of the playing media for data binding and passes user actions on to the host
 * player service in HostFaceService.Current. Init subscribes to that service's events. A session
 * start, or a next or previous request, clears the current media and looks up media info through a
 * transfer service, then through a media loader if the first lookup has no addresses. Play stores
 * the result, and setting CurrentUrl sends the quoted address list to the host. Progress, length
 * and buffered values come back into Played, Length and Ready, while pause, full screen, mute and
 * volume are pushed out to the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MediaUI.Annotations;
using UIFace;
using UIFace.Helper;
using UIFace.Media;
using UIFace.MediaData;
using UIFace.TransferSvc;

namespace Action.Helper
{
    /// <summary>
    /// 正在播放的媒体控制
    /// 注：不集成到MediaPlayer，因为有很多跨线程的播放媒体请求
    /// </summary>
    public class MediaControl : INotifyPropertyChanged
    {
        /// <summary>
        /// 当前实例
        /// </summary>
        public static MediaControl Instance
        {
            get
            {
                // The instance is taken from the application resources; the as cast gives null
                // when that resource is not a MediaControl.
                return Application.Current.Resources["MediaControlInst"] as MediaControl;
            }
        }
        /// <summary>
        /// Starts as the shared EmptyMedia, whose Urls collection is not null, so Providers and
        /// CanSwitch can read Urls before any media is loaded.
        /// </summary>
        private MediaInfo _currentMedia = EmptyMedia;
        private MediaUrl _currentUrl;
        /// <summary>
        /// While false, progress reports from the host are dropped and setting Played does not
        /// seek, so a position being dragged is not overwritten.
        /// </summary>
        private bool _updateMedia = true;
        /// <summary>
        /// Starts at 1 rather than 0, so Ready and Seek have a positive length before the host
        /// reports the real one.
        /// </summary>
        private double _length = 1d;
        /// <summary>
        /// Start position and full length for the next CurrentUrl assignment only; the setter
        /// resets both to -1 once they have been sent.
        /// </summary>
        private long _startPos, _fullLength;
        private bool _isLoading, _withProgress, _isPause, _fullScreen;
        private double _played, _ready;
        private static readonly MediaInfo EmptyMedia = new MediaInfo
                                                       {
                                                           Urls = new ObservableCollection<MediaUrl>()
                                                       };
        public MediaControl()
        {
            _currentMedia = EmptyMedia;
        }

        /// <summary>
        /// 初始化，主要需要监听UIFace服务
        /// </summary>
        public void Init()
        {
            if (null == HostFaceService.Current)
                return;
            var face = HostFaceService.Current;
            face.PropertyChanged += HostFace_OnPropertyChanged;
            // played goes through SetNewPlayed, which ignores it while updates are stopped; ready
            // goes through the Ready setter, which ignores values above Length.
            face.OnProgress += (played, ready) =>
                               {
                                   SetNewPlayed(played);
                                   Ready = ready;
                               };
            // The Length setter ignores values below 0.1, so a zero or negative report keeps the
            // previous length.
            face.OnMediaLenghtChanged += l => Length = l;
            face.OnPlayerStart += face_OnPlayerStart;
            face.OnPlayOver += face_OnPlayOver;
            face.OnSessionStart += face_OnSessionStart;
            face.OnUpdateMediaUrl += face_OnUpdateMediaUrl;
        }
        /// <summary>
        /// 服务请求刷新当前媒体
        /// </summary>
        private async void face_OnUpdateMediaUrl()
        {
            // While loading there is no current address; the load under way plays fresh ones.
            if (null == _currentUrl)
                return;
            // First tries to split the current source again to get fresh addresses, without
            // reloading the whole media info.
            string urls = null;
            if (!string.IsNullOrEmpty(CurrentUrl.Source))
            {
                var loader = ServiceCreator.CreateMedia();
                var orig = await ServiceCreator.SplitUrl(loader, CurrentUrl.Source, CurrentUrl.Label);
                // An empty split result leaves urls null, which leads to the full refresh below.
                if (orig.Length > 0)
                {
                    var first = orig[0];
                    // Each address is quoted and joined with spaces, e.g. a and b become "a" "b",
                    // the same format used when CurrentUrl is set.
                    urls = string.Join(" ", first.Urls.Select(d => string.Format("\"{0}\"", d)));
                }
            }

            // Full refresh: the media info is looked up again with the same category, id and index
            // as the current media.
            if (string.IsNullOrEmpty(urls))
            {
                // 进行完整刷新
                var res = await GetMediaInfo(_currentMedia.Category, _currentMedia.MediaId, _currentMedia.Current);
                // The conditional has lower precedence than ??, so the fallback to the first
                // source is only reached when res and res.Urls are both non-null.
                var result = null == res || null == res.Urls ? null : res.Urls
                                // 尽量不转换切换源
                                .FirstOrDefault(d => d.Provider == _currentUrl.Provider && d.Quality == _currentUrl.Quality)
                            // 没有就获取第一个源
                             ?? res.Urls.FirstOrDefault();
                // 没有媒体地址信息，则退出。
                if (null == result)
                    return;
                urls = string.Join(" ", result.Urls.Select(d => string.Format("\"{0}\"", d)));
            }

            // Only the addresses are sent to the host; _currentUrl and _currentMedia keep their
            // old objects and no PropertyChanged is raised.
            HostFaceService.Current.UpdateMediaUrl(urls);
        }
        /// <summary>
        /// 当前媒体
        /// </summary>
        public MediaInfo Current
        {
            get
            {
                return _currentMedia;
            }
        }
        public MediaUrl CurrentUrl
        {
            get
            {
                return _currentUrl;
            }
            set
            {
                // Choosing the source that is already playing does nothing, so it is not
                // restarted.
                if (ReferenceEquals(_currentUrl, value))
                    return;
                _currentUrl = value;
                RaisePropertyChanged("CurrentUrl");
                // IsLoading is raised only when it turns from false to true.
                if (!_isLoading)
                {
                    _isLoading = true;
                    RaisePropertyChanged("IsLoading");
                }
                // 将地址连接成为字符串
                var urls = string.Join(" ", value.Urls.Select(d => string.Format("\"{0}\"", d)));
                // Uses the start position and length that Play stored just before this setter ran;
                // a later source switch by the user sends -1 for both.
                HostFaceService.Current.Play(value.PlayType, urls, _startPos, _fullLength);
                _startPos = -1;
                _fullLength = -1;
            }
        }

        /// <summary>
        /// The list of alternative sources for the current media; selecting one of them into
        /// CurrentUrl switches the source.
        /// </summary>
        public IEnumerable<MediaUrl> Providers
        {
            get
            {
                if (null == _currentMedia)
                    return null;
                return _currentMedia.Urls;
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
        }

        /// <summary>
        /// Raises every property that is computed from _currentMedia, so bindings to CanNext,
        /// CanPrev and CanSwitch refresh after the media changes.
        /// </summary>
        private void NotifyMediaPropertyChanged()
        {
            RaisePropertyChanged("Current");
            RaisePropertyChanged("Providers");
            RaisePropertyChanged("CurrentUrl");
            RaisePropertyChanged("CanNext");
            RaisePropertyChanged("CanPrev");
            RaisePropertyChanged("CanSwitch");
        }

        private void Play(MediaInfo m, long start = 0, long full = 0)
        {
            // A null media or one with no addresses ends the session and the loading instead of
            // playing.
            if (null == m || null == m.Urls || m.Urls.Count == 0)
            {
                _isLoading = false;
                RaisePropertyChanged("IsLoading");
                HostFaceService.Current.StopSession();
                return;
            }
            // _startPos and _fullLength must be set before CurrentUrl below, because its setter
            // reads them when it sends the play request.
            _currentMedia = m;
            _startPos = start;
            _fullLength = full;

            // The first source is always chosen; setting CurrentUrl is what starts playback on the
            // host.
            CurrentUrl = _currentMedia.Urls[0];
            NotifyMediaPropertyChanged();
        }

        private async Task<MediaInfo> GetMediaInfo(int category, Guid mediaId, string index)
        {
            MediaInfo m;
            switch ((MediaCategory)category)
            {
                // A local item is built from the parsed index alone, with one "hcfile" source and
                // null previous and next titles, so CanPrev and CanNext are false for it.
                case MediaCategory.Local:
                    var item = LocalMediaDetail.Parse(index);
                    var url = new MediaUrl
                              {
                                  PlayType = "hcfile",
                                  Quality = 0,
                                  Urls = new ObservableCollection<string>(item.Urls)
                              };
                    m = new MediaInfo
                        {
                            Urls = new ObservableCollection<MediaUrl> { url },
                            Category = category,
                            MediaId = mediaId,
                            Current = index,
                            Title = item.Name,
                            PrevTitle = null,
                            NextTitle = null
                        };
                    break;
                default:
                    var transfer = ServiceCreator.CreateTransfer();
                    // The transfer service is asked first; if it returns no addresses, the media
                    // loader is asked, with a null index replaced by an empty string.
                    m = await ServiceCreator.ThisMedia(transfer, category, mediaId, index);
                    if (null == m || null == m.Urls
                        || m.Urls.Count == 0)
                    {
                        var loader = ServiceCreator.CreateMedia();
                        m = await ServiceCreator.ThisMedia(loader, category, mediaId, index ?? string.Empty);
                    }
                    break;
            }
            return m;
        }

        private async void face_OnSessionStart(int category, Guid mediaId, string index, long start, long full)
        {
            // Same clearing as StartLoading: bindings see empty media and the loading state while
            // the lookup runs.
            _currentMedia = EmptyMedia;
            _currentUrl = null;
            NotifyMediaPropertyChanged();
            _isLoading = true;
            RaisePropertyChanged("IsLoading");
            var result = await GetMediaInfo(category, mediaId, index);
            // 设置当前音视频的地址
            if (null != result && string.IsNullOrEmpty(index) && !string.IsNullOrEmpty(result.Current) && result.Current != "@")
            {
                HostFaceService.Current.SessionMove(result.Current);
            }
            // A null result or one without addresses makes Play end the session and clear the
            // loading state.
            Play(result, start, full);
        }

        private void face_OnPlayerStart(PlayerCapacity caps)
        {
            // Progress is shown only when the player reports the PlayCapacityHasContinue flag.
            WithProgress = (caps & PlayerCapacity.PlayCapacityHasContinue) != 0;
            // 通知服务端，当前选择的播放源
            // 由于服务端只处理当前播放的，
            // 因此在此处一定是与服务端相互通知的，无需继续通知服务端
            // 如果服务端直接播放一个内容，则客户端一定得到相应的通知。
            // 最后一定是与服务的保持一致的。
            // ==--==-- 会产生多线程问题 --==--==
            Application.Current.RootVisual.Dispatcher.BeginInvoke(() =>
            {
                // IsLoading is cleared on the UI dispatcher, since bindings are updated from that
                // thread.
                _isLoading = false;
                RaisePropertyChanged("IsLoading");
            });
        }

        // 播放完成，进行下一个
        private void face_OnPlayOver(bool isAbort)
        {
            // 终止的情况下，不需要继续播放处理。
            if (isAbort) return;
            // 下一个可用的情况下，进行下一个
            if (CanNext)
            {
                // false: the player has already finished, so there is nothing to stop before the
                // next item loads.
                DoNext(false);
                return;
            }
            // 否则停止———如果onplayerend的时候才通知setupdatamedia
            // 恢复针对本地的播放进行设备继续播放
            HostFaceService.Current.StopSession();
        }

        private void HostFace_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // FullScreen and Pause are cached and raised under this class's own names only when
            // they change; any other name is forwarded as is, which is how IsMute and Volume
            // bindings refresh.
            switch (e.PropertyName)
            {
                case "FullScreen":
                    bool full = HostFaceService.Current.FullScreen;
                    if (full == _fullScreen)
                        break;
                    _fullScreen = full;
                    RaisePropertyChanged("FullScreen");
                    break;
                case "Pause":
                    bool pause = HostFaceService.Current.Pause;
                    // When IsPause set the host's Pause itself, the echoed change already matches
                    // _isPause and is not raised a second time.
                    if (pause == _isPause)
                        break;
                    _isPause = pause;
                    RaisePropertyChanged("IsPause");
                    break;
                default:
                    RaisePropertyChanged(e.PropertyName);
                    break;
            }
        }

        public bool WithProgress
        {
            get { return _withProgress; }
            set
            {
                _withProgress = value;
                RaisePropertyChanged("WithProgress");
            }
        }
        public bool IsPause
        {
            get
            {
                return _isPause;
            }
            set
            {
                _isPause = value;
                HostFaceService.Current.Pause = value;
                RaisePropertyChanged("IsPause");
            }
        }
        public bool CanPause { get { return true; } }
        /// <summary>
        /// 可以播放上一个媒体
        /// </summary>
        public bool CanPrev
        {
            get
            {
                return null != _currentMedia && _currentMedia.PrevTitle != null;
            }
        }
        /// <summary>
        /// 可以播放下一个媒体
        /// </summary>
        public bool CanNext
        {
            get
            {
                return null != _currentMedia && _currentMedia.NextTitle != null;
            }
        }
        /// <summary>
        /// 可以切换其它的媒体
        /// </summary>
        public bool CanSwitch
        {
            get
            {
                // True only when there is more than one source to switch between.
                return null != _currentMedia
                    && _currentMedia.Urls.Count > 1;
            }
        }
        /// <summary>
        /// 播放下一个
        /// </summary>
        public void Next()
        {
            DoNext(true);
        }
        /// <summary>
        /// 开始加载当前播放内容，清空所有信息
        /// </summary>
        private void StartLoading()
        {
            // _currentMedia becomes EmptyMedia, not null, so property getters keep working while
            // the next item loads.
            _currentMedia = EmptyMedia;
            _currentUrl = null;
            NotifyMediaPropertyChanged();
            _isLoading = true;
            RaisePropertyChanged("IsLoading");
        }

        /// <summary>
        /// 播放上一个
        /// </summary>
        public async void Prev()
        {
            // The current media is captured first, because StartLoading replaces it with
            // EmptyMedia before the lookup needs its category, id and index.
            var current = _currentMedia;
            StartLoading();
            HostFaceService.Current.Stop();
            var transfer = ServiceCreator.CreateTransfer();
            // The transfer service is asked first; the media loader is asked only when that gives
            // no addresses.
            var result = await ServiceCreator.PrevMedia(transfer, current.Category, current.MediaId, current.Current);

            if (null == result || null == result.Urls || result.Urls.Count == 0)
            {
                var loader = ServiceCreator.CreateMedia();
                result = await ServiceCreator.PrevMedia(loader, current.Category, current.MediaId, current.Current);

                if (null != result)
                {
                    // 服务器更换当前媒体，主要是共享、录像的播放时使用。
                    var urlTransfer = ServiceCreator.CreateTransfer();
                    // For an item found by the loader, the addresses are taken from the transfer
                    // service's info for that item when it returns any.
                    var urlInfo = await ServiceCreator.ThisMedia(urlTransfer, result.Category, result.MediaId, result.Current);
                    if (null != urlInfo)
                    {
                        result.Urls = urlInfo.Urls;
                    }
                }
            }

            // If both lookups return null, the session is not moved and Play ends it.
            if (null != result)
            {
                HostFaceService.Current.SessionMove(result.Current);
            }
            // Play ends the session if result is null or has no addresses.
            Play(result);
        }
        /// <summary>
        /// 播放下一个
        /// </summary>
        public async void DoNext(bool bStopCurrent)
        {
            var current = _currentMedia;
            StartLoading();
            // Next passes true to stop the running media first; the play-over handler passes
            // false.
            if (bStopCurrent)
            HostFaceService.Current.Stop();
            var transfer = ServiceCreator.CreateTransfer();
            // Same lookup order as Prev: the transfer service first, then the loader with the
            // addresses refreshed from the transfer service.
            var result = await ServiceCreator.NextMedia(transfer, current.Category, current.MediaId, current.Current);
            if (null == result || null == result.Urls || result.Urls.Count == 0)
            {
                var loader = ServiceCreator.CreateMedia();
                result = await ServiceCreator.NextMedia(loader, current.Category, current.MediaId, current.Current);

                if (null != result)
                {
                    // 服务器更换当前媒体，主要是共享、录像的播放时使用。
                    var urlTransfer = ServiceCreator.CreateTransfer();
                    var urlInfo = await ServiceCreator.ThisMedia(urlTransfer, result.Category, result.MediaId, result.Current);
                    if (null != urlInfo)
                    {
                        result.Urls = urlInfo.Urls;
                    }
                }
            }
            if (null != result)
            {
                HostFaceService.Current.SessionMove(result.Current);
            }
            Play(result);
        }

        public bool FullScreen
        {
            get
            {
                return _fullScreen;
            }
            set
            {
                _fullScreen = value;
                RaisePropertyChanged("FullScreen");
                // The local value is raised before the host is told; the host's echo is then
                // filtered by the comparison in HostFace_OnPropertyChanged.
                HostFaceService.Current.FullScreen = value;
            }
        }

        public void StartPlayedUpdate()
        {
            // Seeks to the position chosen while updates were stopped; the casts truncate, e.g.
            // 12.7 of 95.4 seeks to 12 of 95.
            HostFaceService.Current.Seek((int)_played, (int)_length);
            _updateMedia = true;
        }
        public void StopPlayedUpdate()
        {
            // From now on, progress reports are dropped and Played assignments only store the
            // value, until StartPlayedUpdate is called.
            _updateMedia = false;
        }
        public double Played
        {
            get
            {
                return _played;
            }
            // The setter raises no PropertyChanged; it only stores the value and seeks when
            // updates are on.
            set
            {
                _played = value;
                if (_updateMedia)
                {
                    HostFaceService.Current.Seek((int)value, (int)_length);
                }
            }
        }

        /// <summary>
        /// 刷新当前播放指向位置
        /// </summary>
        /// <param name="played"></param>
        public void SetNewPlayed(double played)
        {
            // Dropped while updates are stopped, so the host's progress cannot move a position
            // being dragged.
            if (!_updateMedia) return;
            _played = played;
            RaisePropertyChanged("Played");
        }

        public double Ready
        {
            get
            {
                return _ready;
            }
            set
            {
                // Values above the known length are dropped, e.g. a ready value of 5 while Length
                // is still the initial 1.
                if (value > _length)
                    return;
                _ready = value;
                RaisePropertyChanged("Ready");
            }
        }
        public double Length
        {
            get { return _length; }
            set
            {
                // Lengths below 0.1 are ignored, so _length stays positive.
                if (value < 0.1)
                    return;
                _length = value;
                RaisePropertyChanged("Length");
            }
        }

        public void Stop()
        {
            // Ends the whole host session, not only the current media.
            HostFaceService.Current.StopSession();
        }

        public bool IsMute
        {
            get
            {
                // Not stored here; a change made on the host reaches bindings only through the
                // forwarded PropertyChanged name.
                return HostFaceService.Current.IsMute;
            }
            set
            {
                HostFaceService.Current.IsMute = value;
            }
        }

        public int Volume
        {
            get
            {
                return HostFaceService.Current.Volume;
            }
            set
            {
                HostFaceService.Current.Volume = value;
            }
        }
        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local so a subscriber removed between the check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (null != handler)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
