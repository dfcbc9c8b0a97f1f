/*
 * Hosts the plugin 侦探 through HostFaceService. Navigating here or calling Resume shows it, and
 * navigating away or calling Pause hides it. Each layout pass with a usable size moves the plugin
 * to the page's transformed bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using UIFace;

namespace ChildUI.Pages
{
    public partial class 小侦探 : Page
    {
        const string PluginName = "侦探";

        public 小侦探()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            HostFaceService.Current.PluginShow(PluginName, true);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Hides before the base call, mirroring OnNavigatedTo, which shows after it.
            HostFaceService.Current.PluginShow(PluginName, false);
            base.OnNavigatedFrom(e);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // An empty or NaN size gives no usable rectangle, so default arrangement is used.
            if (finalSize.IsEmpty || double.IsNaN(finalSize.Width) || double.IsNaN(finalSize.Height))
                return base.ArrangeOverride(finalSize);

            Rect rect = new Rect(new Point(0, 0), finalSize);
            rect = TransformToVisual(null).TransformBounds(rect);
            HostFaceService.Current.PluginMove(PluginName, rect);

            // On this path the base arrangement is not run; the given size is accepted as is.
            return finalSize;
        }

        public void Pause()
        {
            HostFaceService.Current.PluginShow(PluginName, false);
        }

        public void Resume()
        {
            HostFaceService.Current.PluginShow(PluginName, true);
        }
    }
}
