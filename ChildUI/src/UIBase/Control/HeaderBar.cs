using System.Windows.Controls;

namespace UIBase.Control
{
    /// <summary>
    /// A bar of HeaderItems to pick one from; its default style lays them out in a row.
    /// </summary>
    public class HeaderBar : ListBox
    {
        public HeaderBar()
        {
            DefaultStyleKey = typeof(HeaderBar);
        }
    }

    public class HeaderItem
    {
        public string Label { get; set; }
        /// <summary>
        /// What selecting the item means to the bar's owner: a page address or a type mask.
        /// </summary>
        public string Args { get; set; }
    }
}
