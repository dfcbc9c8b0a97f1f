/*
 * Shows the Watchings list. While the page is displayed and nothing plays, download progress
 * refreshes every five seconds. The timer starts and stops on navigation and whenever Center's
 * IsPlaying changes. Selecting a row resumes its playback. Row buttons delete, open details for,
 * or re-subscribe the Watching bound to the clicked element.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Navigation;
using UIBase;
using UIBase.LocalModel;
using System.Windows;
using System.Windows.Threading;
using UIBase.Model;

namespace ChildUI.Pages
{
    public partial class Favorites : Page
    {
        private readonly DispatcherTimer _timerUpdate = new DispatcherTimer();

        /// <summary>
        /// True only between OnNavigatedTo and OnNavigatedFrom; the Center handler and the
        /// selection handler ignore events outside that span, since the constructor's subscription
        /// is not tied to navigation.
        /// </summary>
        private bool _isShow;

        public Favorites()
        {
            InitializeComponent();
            MediaList.SelectedIndex = -1;

            _timerUpdate.Interval = new TimeSpan(0, 0, 5);
            _timerUpdate.Tick += OnUpdate;

            Center.Instance.PropertyChanged += center_PropertyChanged;
        }

        void center_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_isShow)
            {
                return;
            }

            // Playback pauses the refresh and its end resumes it, but only while the page is
            // shown.
            if (e.PropertyName == "IsPlaying")
            {
                if (Center.Instance.IsPlaying)
                {
                    _timerUpdate.Stop();
                }
                else
                {
                    _timerUpdate.Start();
                }
            }
        }

        private void OnUpdate(object sender, EventArgs e)
        {
            Center.Instance.Watchings.RefreshDownloading();
        }
        
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _isShow = true;
            // Status is refreshed once on entry, and the timer then keeps the download progress
            // current while nothing is playing.
            Center.Instance.Watchings.RefreshStatus();
            if (!Center.Instance.IsPlaying)
                _timerUpdate.Start();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            _isShow = false;
            _timerUpdate.Stop();
        }

        private void Delete_OnClick(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            var info = element.DataContext as Watching;
            Center.Instance.Watchings.Delete(info);
        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_isShow)
            {
                return;
            }

            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var watching = e.AddedItems[0] as Watching;
            // Clearing the selection lets the same row be picked again; the SelectionChanged this
            // raises has no added items and returns at the check above.
            MediaList.SelectedIndex = -1;
            watching.ResumePlay();
        }

        private void Detail_OnClick(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            var watching = element.DataContext as Watching;
            App.Mainpage.ShowMediaDetail(watching.Category, watching.MediaId);
        }

        private void Down_OnClick(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            var watching = element.DataContext as Watching;
            Center.Instance.Subscribe(watching.MediaItem, null);
        }
    }
}
