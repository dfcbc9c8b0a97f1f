/*
 * Code-behind for a user control that only loads its layout.
 */
using System.Windows.Controls;

namespace ChildUI.Config
{
    public partial class 时间控制单项 : UserControl
    {
        public 时间控制单项()
        {
            InitializeComponent();
        }
    }
}
