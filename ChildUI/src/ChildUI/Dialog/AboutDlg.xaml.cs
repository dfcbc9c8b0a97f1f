/*
 * Shows a fixed version string and uses the host's machine id as the license, both bound through
 * an Info object on ContentGrid. Copy puts that id on the clipboard, and Cancel closes with a
 * false result.
 */
using System.Windows;
using System.Windows.Controls;
using UIFace;

namespace ChildUI.Dialog
{
    public partial class AboutDlg
    {
        public AboutDlg()
        {
            this.InitializeComponent();
            var info = new Info {Version = "2.0.7", License = HostFaceService.Current.MachineId};
            ContentGrid.DataContext = info;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Copy_OnClick(object sender, RoutedEventArgs e)
        {
            var info = ContentGrid.DataContext as Info;
            Clipboard.SetText(info.License);
        }
    }
}
