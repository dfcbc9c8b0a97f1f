/*
 * Binds one 播放时间设置 loaded for 日期.平时 and one for 日期.周末 to two tabs; 保存 stores both and applies
 * them, so 初始化 must run first.
 */
using ChildUI.Dialog;

using System.Windows.Controls;

using UIBase.LocalModel;

namespace ChildUI.Config
{
    public partial class 时间控制 : TabControl
    {
        public 时间控制()
        {
            InitializeComponent();
        }

        public void 初始化()
        {
            this.平时控制.DataContext = 播放时间设置.加载设置(日期.平时);
            this.周末控制.DataContext = 播放时间设置.加载设置(日期.周末);
        }

        public void 保存()
        {
            播放时间设置.保存设置(日期.平时, this.平时控制.DataContext as 播放时间设置);
            播放时间设置.保存设置(日期.周末, this.周末控制.DataContext as 播放时间设置);

            // Applied only after both day types are stored.
            播放时间设置.应用设置();
        }
    }
}
