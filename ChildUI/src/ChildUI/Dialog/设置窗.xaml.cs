/*
 * A settings dialog whose 时间控制 control is initialized in the constructor. The control is saved
 * only when OK is pressed, and Cancel closes with a false result without saving.
 */
using System.Windows;
using UIFace;

namespace ChildUI.Dialog
{
    public partial class 设置窗
    {
        public 设置窗()
        {
            InitializeComponent();
            时间控制.初始化();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            时间控制.保存();
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
