/*
 * Info holds the version and license pair that the about dialog binds to. Dialog is a ChildWindow
 * base that calls MediaPane.PreShowDialog when it opens and PostShowDialog when it closes, each
 * after the base handler runs.
 */
using System.Windows.Controls;
using UIBase.Model;

namespace ChildUI.Dialog
{
    public class Info
    {
        public string Version { get; set; }
        public string License { get; set; }
    }

    public class Dialog : ChildWindow
    {
        protected override void OnOpened()
        {
            base.OnOpened();
            App.Mainpage.MediaPane.PreShowDialog();
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            App.Mainpage.MediaPane.PostShowDialog();
        }
    }
}
