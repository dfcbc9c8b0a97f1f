/*
 * A detail page for one MediaItem, which becomes the page's DataContext. Play and per-part play go
 * through Center. Subscribing to the whole item or to one part also asks MainPage to prompt a
 * download. Close hides the detail view.
 */
using System.Windows;
using System.Windows.Controls;
using UIBase.Model;
using UIFace.MediaData;

namespace ChildUI.Pages
{
    public partial class 视频详情
    {
        public 视频详情(MediaItem media)
        {
            // It is set before InitializeComponent so that the bindings the XAML creates resolve
            // against the item.
            DataContext = media;
            InitializeComponent();
            // When there are no parts, the 基本信息 tab is selected. Otherwise Parts.UnlockLoad is
            // queued to run after construction.
            if (media.Parts == null)
            {
                信息框.SelectedItem = 基本信息;
            }
            else
            {
                Dispatcher.BeginInvoke(media.Parts.UnlockLoad);
            }
        }

        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            App.Mainpage.HideDetail();
        }

        private void Play_OnClick(object sender, RoutedEventArgs e)
        {
            Center.Instance.Play(DataContext as MediaItem);
        }

        private void Subscribe_OnClick(object sender, RoutedEventArgs e)
        {
            var item = DataContext as MediaItem;
            Center.Instance.Subscribe(item);
            App.Mainpage.PromptDownload(item);
        }

        private void PartPlay_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as FrameworkElement;
            // Each part button carries its PartItem as DataContext, and that item's Index selects
            // which part to play or download.
            var part = button.DataContext as PartItem;
            Center.Instance.Play(DataContext as MediaItem, part.Index);
        }

        private void Download_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as FrameworkElement;
            var part = button.DataContext as PartItem;
            var item = DataContext as MediaItem;
            Center.Instance.Subscribe(item, part.Index);
            App.Mainpage.PromptDownload(item, part.Index);
        }
    }
}
