/*
 * Runs the main window of the children's media player. On load it fetches the child list XML from
 * the web root, fills the header tabs from it and then shows PlayPane. It handles Escape and Enter
 * for full screen while playing. Browser script can call HitTest to learn which window region a
 * point falls in. ArrangeOverride tracks the play pane bounds and sends them to the host.
 * Everything that HitTest and ArrangePlayer read is computed in ArrangeOverride, and only once the
 * list load has made PlayPane visible. Detail views, prompts, window buttons and playback buttons
 * are forwarded to the media pane, the host service or the media control.
 */
using System;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ChildUI.Dialog;
using UIBase;
using UIFace;
using UIBase.Control;
using UIBase.LocalModel;
using UIBase.Model;
using ChildUI.Pages;
using UIFace.MediaData;
using UIFace.Helper;
using Action.Helper;

namespace ChildUI
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Width in pixels of the left and top bands that HitTest treats as resize borders.
        /// </summary>
        public const int BorderStrokeness = 6;
        /// <summary>
        /// Y beyond which HitTest reports bottom-edge codes; set in ArrangeOverride to the window
        /// height minus 10, e.g. 590 for a 600 high window.
        /// </summary>
        private int _bottomStart;
        /// <summary>
        /// X beyond which HitTest reports right-edge codes; set in ArrangeOverride to the window
        /// width minus 10, e.g. 790 for an 800 wide window.
        /// </summary>
        private int _rightStart;
        /// <summary>
        /// Bounds of PlayPane in root coordinates; HitTest treats points inside it as client area,
        /// and ArrangePlayer passes it to the host.
        /// </summary>
        private Rect _contentRect;

        public MainPage()
        {
            InitializeComponent();

            // Passing true registers the handler for key events that child controls have already
            // marked handled, so Escape and Enter reach OnKeyDown whichever element has focus.
            AddHandler(KeyDownEvent, new KeyEventHandler(OnKeyDown), true);
            Loaded += MainPage_Loaded;
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            WebClient clt = new WebClient()
                {
                    AllowReadStreamBuffering = true
                };
            clt.OpenReadCompleted += clt_OpenReadCompleted;
            // The tick count makes each request's URL differ, so a cached response to an earlier
            // request is not reused.
            clt.OpenReadAsync(new Uri(HostFaceService.WebRoot + "data/childlist.xml?t=" + Environment.TickCount, UriKind.Absolute));

        }

        void clt_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // A failed download still initializes the list, as empty, so the header bar below
            // always gets a source.
            if (e.Error != null)
            {
                ChildUI.Pages.所有列表.InitEmpty();
            }
            else
            {
                ChildUI.Pages.所有列表.Init(e.Result);
            }

            MediaPane.HeaderBar.ItemsSource = ChildUI.Pages.所有列表.Instance.顶级标签;

            // With nothing in Watchings the last top-level tab is selected, otherwise the first;
            // e.g. four tabs and no watchings gives index 3.
            if (Center.Instance.Watchings.IsEmpty)
            {
                MediaPane.HeaderBar.SelectedIndex = ChildUI.Pages.所有列表.Instance.顶级标签.Count() - 1;
            }
            else
            {
                MediaPane.HeaderBar.SelectedIndex = 0;
            }
            // Showing PlayPane switches on the bounds tracking in ArrangeOverride, which stays
            // idle until then.
            PlayPane.Visibility = Visibility.Visible;
        }

        private void OnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            // Keys only toggle full screen during playback: Escape leaves it and Enter enters it,
            // while other keys, and all keys when idle, are ignored.
            if (Center.Instance.IsPlaying)
            {
                switch (keyEventArgs.Key)
                {
                    case Key.Escape:
                        if (Center.Instance.FullScreen)
                        {
                            Center.Instance.FullScreen = false;
                        }
                        break;
                    case Key.Enter:
                        if (!Center.Instance.FullScreen)
                        {
                            Center.Instance.FullScreen = true;
                        }
                        break;
                }
            }
        }

        #region 置顶POPUP操作

        /// <summary>
        /// Checks run in this order: the player area and any Control under the point count as
        /// client area. Then come the left band (x &lt; 6) and the right band (x &gt; width - 10),
        /// each split into a top corner (y &lt; 10), a bottom corner and a side. Then the top (y
        /// &lt; 6) and bottom edges, and anything else is caption. For an 800 by 600 window, (3, 5)
        /// gives top-left, (795, 300) right, (400, 3) top, and (400, 300) over no control gives
        /// caption.
        /// </summary>
        [ScriptableMember]
        public int HitTest(int x, int y)
        {
            var hitPoint = new Point(x, y);
            if (_contentRect.Contains(hitPoint))
            {
                return (int)HTVALUE.HTCLIENT;
            }

            // FindElementsInHostCoordinates returns every element under the point, so a Control
            // anywhere in that stack keeps the point interactive.
            var elements = VisualTreeHelper.FindElementsInHostCoordinates(hitPoint, LayoutRoot);
            if (elements.Any(d => d is Control))
            {
                return (int)HTVALUE.HTCLIENT;
            }

            if (x < BorderStrokeness)
            {
                if (y < 10)
                {
                    return (int)HTVALUE.HTTOPLEFT;
                }
                if (y > _bottomStart)
                {
                    return (int)HTVALUE.HTBOTTOMLEFT;
                }
                return (int)HTVALUE.HTLEFT;
            }
            if (x > _rightStart)
            {
                if (y < 10)
                {
                    return (int)HTVALUE.HTTOPRIGHT;
                }
                if (y > _bottomStart)
                {
                    return (int)HTVALUE.HTBOTTOMRIGHT;
                }
                return (int)HTVALUE.HTRIGHT;
            }
            if (y < BorderStrokeness)
            {
                return (int)HTVALUE.HTTOP;
            }
            if (y > _bottomStart)
            {
                return (int)HTVALUE.HTBOTTOM;
            }
            return (int)HTVALUE.HTCAPTION;
        }

        #endregion

        #region 详情

        public Frame InfoFrame
        {
            get { return MediaPane.InfoView; }
        }

        public void ShowDetail(FrameworkElement show)
        {
            MediaPane.ShowDetail(show);
        }

        public void ShowMediaDetail(MediaItem m)
        {
            ShowMediaDetail((MediaCategory) m.Category, m.MediaId);
        }

        /// <summary>
        /// Fetches the full record asynchronously and shows it in a 视频详情 view; a null result leaves
        /// the current display unchanged.
        /// </summary>
        public async void ShowMediaDetail(MediaCategory cat, Guid mediaId)
        {
            var service = ServiceCreator.CreateMedia();
            var m = await service.QueryMediaDetail((int)cat, mediaId);
            if (m != null)
            {
                var view = new 视频详情(m);
                ShowDetail(view);
            }
        }

        public void ShowPrompt(string text)
        {
            MediaPane.ShowInfo(text);
        }

        /// <summary>
        /// Without a part the prompt names only the title; with one, Show items use one template
        /// and other categories an episode-number template, each inserting the title and the part
        /// text.
        /// </summary>
        public void PromptDownload(MediaItem m, string part = null)
        {
            string text;
            if (string.IsNullOrEmpty(part))
            {
                text = string.Format("乐沃儿童影音开始为您下载《{0}》,您可以在“最近播放”中实时查看下载进度。", m.Title);
            }
            else
            {
                text = string.Format(m.Category == (int)MediaCategory.Show 
                    ? "乐沃儿童影音开始为您下载《{0}》{1}节目,您可以在“最近播放”中实时查看下载进度。" 
                    : "乐沃儿童影音开始为您下载《{0}》第{1}集,您可以在“最近播放”中实时查看下载进度。", m.Title, part);
            }
            ShowPrompt(text);
        }

        public void HideDetail()
        {
            MediaPane.HideDetail();
        }

        #endregion

        #region 播放器&大小

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Until PlayPane is visible no bounds are tracked and layout is left to the base
            // class.
            if (PlayPane.Visibility != Visibility.Visible)
            {
                return base.ArrangeOverride(finalSize);
            }

            var size = base.ArrangeOverride(finalSize);

            var pane = new Rect(new Point(0, 0), PlayPane.RenderSize);
            // TransformToVisual(null) maps the pane's own rectangle into root coordinates, the
            // same space HitTest compares points in.
            var bounds = PlayPane.TransformToVisual(null).TransformBounds(pane);
            // Unchanged bounds skip the update, so repeated layout passes do not resend the
            // rectangle to the host or rearrange the popup.
            if (_contentRect.Equals(bounds))
            {
                return size;
            }
            _contentRect = bounds;
            _bottomStart = (int) finalSize.Height - 10;
            _rightStart = (int) finalSize.Width - 10;

            MediaPane.ArrangeDetailPopup();
            // Deferred through the dispatcher so the host receives the new rectangle after this
            // layout pass has finished.
            Dispatcher.BeginInvoke(ArrangePlayer);
            return size;
        }

        public void ArrangePlayer()
        {
            HostFaceService.Current.SetContentRect(_contentRect);
        }

        #endregion

        #region 窗体按钮

        /// <summary>
        /// Each window button only forwards its system command to the host service.
        /// </summary>
        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            HostFaceService.Current.SysCommand(SysCommand.SC_CLOSE);
        }

        private void Max_OnClick(object sender, RoutedEventArgs e)
        {
            HostFaceService.Current.SysCommand(SysCommand.SC_MAXIMIZE);
        }

        private void Min_OnClick(object sender, RoutedEventArgs e)
        {
            HostFaceService.Current.SysCommand(SysCommand.SC_MINIMIZE);
        }

        private void Restore_OnClick(object sender, RoutedEventArgs e)
        {
            HostFaceService.Current.SysCommand(SysCommand.SC_RESTORE);
        }

        #endregion

        #region 播放控制

        private void Prev_OnClick(object sender, RoutedEventArgs e)
        {
            MediaControl.Instance.Prev();
        }

        private void Next_OnClick(object sender, RoutedEventArgs e)
        {
            MediaControl.Instance.Next();
        }

        private void Stop_OnClick(object sender, RoutedEventArgs e)
        {
            MediaControl.Instance.Stop();
        }

        #endregion

        /// <summary>
        /// The dialog is bound to a freshly loaded StorageAllocSetting each time it opens.
        /// </summary>
        private void Storage_OnClick(object sender, RoutedEventArgs e)
        {
            StorageDlg dlg = new StorageDlg { DataContext = StorageAllocSetting.Load() };
            dlg.Show();
        }

        /// <summary>
        /// The address given plays as a file dropped on the window does.
        /// </summary>
        private void OpenUrl_OnClick(object sender, RoutedEventArgs e)
        {
            OpenUrlDlg dlg = new OpenUrlDlg();
            dlg.Closed += (s, a) =>
            {
                Uri uri;
                // DialogResult is nullable, so only an explicit OK passes; text that is not an
                // absolute URI is dropped without any message.
                if (dlg.DialogResult == true && Uri.TryCreate(dlg.Url.Text, UriKind.Absolute, out uri))
                {
                    Center.Instance.OnPlayUri(uri);
                }
            };
            dlg.Show();
        }

        private void Title_OnClick(object sender, RoutedEventArgs e)
        {
            // While playing, the about dialog is not opened.
            if (Center.Instance.IsPlaying )
            {
                return;
            }

            AboutDlg dlg = new AboutDlg();
            dlg.Show();
        }

        private void Config_OnClick(object sender, RoutedEventArgs e)
        {
            // While playing, the 设置窗 dialog is not opened.
            if (Center.Instance.IsPlaying)
            {
                return;
            }

            设置窗 dlg = new 设置窗();
            dlg.Show();

        }
    }
}
