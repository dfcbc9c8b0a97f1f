/*
 * Shows media from the MediaCollection held by the 列表数据 DataContext, in a mode chosen from the
 * navigation URI. A "/Search#text" URI clears the headers and sets the search-result category with
 * a name filter. A "?n=title" URI looks up the group named title in 所有列表, shows its sub-pages as
 * header tabs and applies its hex type mask. Picking an item plays it, while picking a tab
 * replaces the type mask. The item buttons either subscribe and prompt a download, or show
 * details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using MediaUI.Annotations;
using UIBase.Control;
using UIBase.Model;

using UIFace;
using UIFace.MediaData;
using UIFace.ServiceExt;

namespace ChildUI.Pages
{
    public partial class 视频列表 : Page
    {
        /// <summary>
        /// Set once a search URI is seen. Only then does ApplyNameFilter change the filter;
        /// otherwise it returns false.
        /// </summary>
        bool _isSearch = false;

        public 视频列表()
        {
            InitializeComponent();
        }

        public bool ApplyNameFilter(string name)
        {
            if (_isSearch)
            {
                MediaCollection col = ListItems.ItemsSource as MediaCollection;
                col.NameFilter = name;
                return true;
            }

            return false;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            string path = e.Uri.OriginalString;
            if (path.StartsWith("/Search#"))
            {
                _isSearch = true;

                列表数据 model = DataContext as 列表数据;
                model.SetHeades(new HeaderItem[0]);

                // 8 is the length of "/Search#", so "/Search#cat" yields the filter "cat".
                string filter = path.Substring(8);
                MediaCollection col = model.Collection;
                // LockLoad and UnlockLoad bracket both property changes, so category and filter
                // are set together.
                col.LockLoad();
                col.Category = MediaCategory.搜索结果;
                col.NameFilter = filter;
                col.UnlockLoad();
                return;
            }

            int pos = path.IndexOf("?n=", StringComparison.Ordinal);
            if (pos < 0)
                return;

            // Skips the three characters of "?n=": for "/List?n=Cartoons" the title is "Cartoons".
            string title = path.Substring(pos + 3);
            var group = 所有列表.Instance.页面.FirstOrDefault(d=>d.名称==title);

            列表数据 datacontext = DataContext as 列表数据;
            // A group without sub-pages gets an empty header list. Otherwise each sub-page's 名称
            // becomes a tab label and its 标志位 the tab's argument.
            datacontext.SetHeades(group.页面==null ? new HeaderItem[0] : group.页面.Select(d => new HeaderItem { Label = d.名称, Args = d.标志位 }));

            MediaCollection collection = datacontext.Collection;
            collection.LockLoad();
            collection.Category = MediaCategory.分组;
            // 标志位 is parsed as hex, so "1F" gives the mask 31.
            collection.TypeMask = UInt64.Parse(group.标志位, NumberStyles.AllowHexSpecifier);

            // Unlocks later on the dispatcher, whereas the search path unlocks at once.
            Dispatcher.BeginInvoke(collection.UnlockLoad);
        }

        void Select_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;

            // Clears the selection after this event finishes, so clicking the same item again
            // raises a new selection change.
            Dispatcher.BeginInvoke(new System.Action(()=>ListItems.SelectedIndex=-1));

            MediaItem media = e.AddedItems[0] as MediaItem;
            Center.Instance.Play(media);
        }

        void Download_OnClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            MediaItem media = element.DataContext as MediaItem;

            Center.Instance.Subscribe(media);
            App.Mainpage.PromptDownload(media);
        }

        void TypeBar_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;

            if (ListItems.ItemsSource == null)
                return;

            HeaderItem item = e.AddedItems[0] as HeaderItem;
            // Tab arguments are hex too; "100" gives 256.
            UInt64 type = UInt64.Parse(item.Args, NumberStyles.HexNumber);

            IMediaFilter col = ListItems.ItemsSource as IMediaFilter;
            col.TypeMask = type;
        }

        void Detail_OnClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            App.Mainpage.ShowMediaDetail(element.DataContext as MediaItem);
        }
    }

    public class 列表数据 : INotifyPropertyChanged
    {
        public 列表数据()
        {
            Collection = new MediaCollection();
        }

        /// <summary>
        /// Raises the change by name because CallerMemberName here would supply "SetHeades", not
        /// "Headers".
        /// </summary>
        public void SetHeades(IEnumerable<HeaderItem> items)
        {
            Headers = items;
            RaisePropertyChanged("Headers");
        }

        public IEnumerable<HeaderItem> Headers { get; private set; }
        public MediaCollection Collection { get; private set; }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void RaisePropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Copying the handler first stops an unsubscribe between the check and the call from
            // leaving it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
