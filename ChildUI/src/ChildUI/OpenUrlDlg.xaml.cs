/*
 * Modal dialog whose OK and Cancel buttons set DialogResult to true or false, closing it so the
 * caller can read the entered Url text.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO.IsolatedStorage;

namespace ChildUI
{
    public partial class OpenUrlDlg : ChildWindow
    {
        public OpenUrlDlg()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
