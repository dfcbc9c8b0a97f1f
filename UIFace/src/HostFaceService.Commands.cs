/*
 * Forwards UI requests such as authorisation, posts, layout, system commands, URLs and playback to
 * the object in _host when one is set. Without a host, each call does nothing or returns a
 * fallback. WeiboAuth shares state with its task through the _authResult field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading.Tasks;

namespace UIFace
{
    public partial class HostFaceService : IApplicationService, System.ComponentModel.INotifyPropertyChanged
    {
        public Task<string> WeiboAuth(string appKey)
        {
            Control root = Application.Current.RootVisual as Control;
            root.IsEnabled = false;

            // Each call replaces the shared result, so _authResult only reaches the task from the
            // latest call.
            _authResult = new AuthResult();
            var t = new Task<string>((d) =>
                {
                    // The task reads Code when it runs, not when it is created, so whatever sets
                    // Code before the start is what gets returned.
                    AuthResult result = d as AuthResult;
                    result.Task = null;
                    return result.Code;
                }, _authResult);
            _authResult.Task = t;

            // Without a host the root is enabled again and the task starts at once. With a host it
            // is returned unstarted and cannot complete until something else starts it.
            if(_host == null)
            {
                root.IsEnabled = true;
                t.Start();
                return t;
            }
            _host.WeiboAuth(appKey);
            return t;
        }

        public string WeiboGetPost()
        {
            if (_host == null)
            {
                // Fixed fallback value when no host is attached.
                return "weibo";
            }
            return _host.WeiboGetPost();
        }

        public void Test(string s)
        {
            if (_host == null)
            {
                return;
            }
            _host.Test(s);
        }

        public void SetContentRect(Rect rect)
        {
            if (_host == null)
            {
                return;
            }
            // Edges are passed, not width and height, and each double is truncated toward zero, so
            // a Left of 10.7 becomes 10.
            _host.SetContentRect((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
        }

        public void SysCommand(SysCommand cmd)
        {
            if (_host == null)
            {
                return;
            }
            // The enum is passed as its underlying integer value.
            _host.SysCommand((int)cmd);
        }

        public void VisitUrl(string url)
        {
            if (_host == null)
            {
                return;
            }
            _host.VisitUrl(url);
        }

        public void Play(string type, string url, long startPos, long fullLength)
        {
            if (_host == null)
            {
                return;
            }
            _host.Play(type, url, startPos, fullLength);
        }

        public void UpdateMediaUrl(string urls)
        {
            if (_host == null)
            {
                return;
            }
            _host.UpdateMediaUrl(urls);
        }
    }
}
