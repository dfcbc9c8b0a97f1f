/*
 * Passes playback, title, plugin-layout and machine-id calls through to _host; while _host is
 * null, setters and methods do nothing and getters return defaults.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Browser;

namespace UIFace
{
    /// <summary>
    /// 宿主接口
    /// </summary>
    public partial class HostFaceService : IApplicationService, INotifyPropertyChanged
    {
        public bool Pause
        {
            // Without a host the player reads as not paused.
            get { if (_host == null) return false; return _host.Pause; }
            set { if (_host == null) return; _host.Pause = value; }
        }
        public void Seek(int pos, int full) { if (_host == null) return; _host.Seek(pos, full); }
        public void SetTitle(string title) { if (_host == null) return; _host.SetTitle(title); }
        public void PluginShow(string name, bool show) { if (_host == null) return; _host.PluginShow(name, show); }
        /// <summary>
        /// Each edge is cast to int, which truncates toward zero, so a Left of 10.7 is sent as 10.
        /// </summary>
        public void PluginMove(string name, Rect pos) { if (_host == null) return; _host.PluginMove(name, (int)pos.Left, (int)pos.Top, (int)pos.Right, (int)pos.Bottom); }
        /// <summary>
        /// Callers get an empty string rather than null when no host is present.
        /// </summary>
        public string MachineId { get { if (_host == null) return string.Empty; return _host.MachineId; } }
    }
}
