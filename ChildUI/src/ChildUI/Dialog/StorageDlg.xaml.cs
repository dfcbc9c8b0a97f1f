/*
 * Commits the StorageAllocSetting in the DataContext. When IsSpecial is set, the folder must pass
 * IsValidPath and gets a trailing backslash. The setting is then saved and its Read result goes to
 * Center.Instance.ChangeStorageAlloc before the dialog closes with true. An invalid folder shows a
 * message and leaves the dialog open.
 */
using System;
using System.IO;
using System.Windows;

using UIBase.LocalModel;
using UIBase.Model;

using UIFace;

namespace ChildUI.Dialog
{
    public partial class StorageDlg : Dialog
    {
        public StorageDlg()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            StorageAllocSetting settings = DataContext as StorageAllocSetting;
            if (settings.IsSpecial)
            {
                string dir = settings.SpecialFolder;
                if (!IsValidPath(dir))
                {
                    MessageBox.Show("指定的文件夹不正确，请重新输入！");
                    return;
                }

                if (!dir.EndsWith("\\"))
                    settings.SpecialFolder = dir + "\\";
            }

            StorageAllocSetting.SaveSetting(settings);
            Center.Instance.ChangeStorageAlloc(settings.Read());
            DialogResult = true;
        }

        static bool IsValidPath(string dir)
        {
            try
            {
                // This requires a drive-letter form such as C:\Media. A UNC path like
                // \\server\share, or a relative path, fails here.
                if (dir.IndexOf(':') != 1)
                    return false;

                if (Directory.Exists(dir))
                    return true;

                // Creating a missing folder counts as validation. Any exception from these calls
                // is logged and reported as invalid.
                Directory.CreateDirectory(dir);
                return true;
            }
            catch (Exception  e)
            {
                HostFaceService.Current.Log(e.Message);
                return false;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
