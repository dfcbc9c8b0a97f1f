using System;

namespace UIBase.LocalModel
{
    public enum 日期
    {
        平时,
        周末
    }

    /// <summary>
    /// The time of day a day type allows playing: from 开始 to 结束 (hours), when 启用.
    /// </summary>
    public class 播放时间设置
    {
        public 播放时间设置()
        {
            开始 = 8;
            结束 = 21;
        }

        public bool 启用 { get; set; }
        public int 开始 { get; set; }
        public int 结束 { get; set; }

        internal bool 允许(DateTime 时间)
        {
            return !启用 || (时间.Hour >= 开始 && 时间.Hour < 结束);
        }

        internal static 日期 日期类型(DateTime 时间)
        {
            return 时间.DayOfWeek == DayOfWeek.Saturday || 时间.DayOfWeek == DayOfWeek.Sunday ? 日期.周末 : 日期.平时;
        }

        public static 播放时间设置 加载设置(日期 日期)
        {
            return Store.Load<播放时间设置>("播放时间" + 日期 + ".xml") ?? new 播放时间设置();
        }

        public static void 保存设置(日期 日期, 播放时间设置 设置)
        {
            Store.Save("播放时间" + 日期 + ".xml", 设置);
        }

        /// <summary>
        /// The saved settings take effect at once.
        /// </summary>
        public static void 应用设置()
        {
            PlayManager.Instance.检查(DateTime.Now);
        }
    }
}
