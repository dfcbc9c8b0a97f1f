using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using UIBase.Model;
using UIFace;

namespace UIBase.LocalModel
{
    /// <summary>
    /// While begun, checks every half minute that today's day type allows playing now, and has its
    /// controls stop playback when it does not.
    /// </summary>
    public class PlayManager
    {
        public static readonly PlayManager Instance = new PlayManager();

        private readonly List<PlayControl> _controls = new List<PlayControl>();
        private Timer _timer;

        public void AddControls(PlayControl control)
        {
            _controls.Add(control);
        }

        public void Begin()
        {
            End();
            _timer = new Timer(d => 检查(DateTime.Now), null, 0, 30000);
        }

        public void End()
        {
            if (_timer == null)
                return;
            _timer.Dispose();
            _timer = null;
        }

        internal void 检查(DateTime 时间)
        {
            if (HostFaceService.Current == null)
                return;
            var 设置 = 播放时间设置.加载设置(播放时间设置.日期类型(时间));
            if (设置.允许(时间))
                return;
            foreach (var control in _controls.ToArray())
                control.Stop();
        }
    }

    /// <summary>
    /// Stops playback on the UI thread, for PlayManager's timer.
    /// </summary>
    public class PlayControl
    {
        private Dispatcher _dispatcher;

        public void SetDispatcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        internal void Stop()
        {
            if (_dispatcher == null)
                return;
            _dispatcher.BeginInvoke(() =>
            {
                if (Center.Instance.IsPlaying)
                    HostFaceService.Current.StopSession();
            });
        }
    }
}
