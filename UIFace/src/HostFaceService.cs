/*
 * Bridges this Silverlight application to a COM automation object named "Host.Face" and turns its
 * late-bound events into typed .NET events. StartService publishes the instance as Current and
 * runs Init, which binds the host's PropertyChanged, Call and Call2 events to three handlers. Each
 * handler reads an event name from Arguments[0] and switches on it to raise the matching event.
 * Names that PropertyChanged does not recognise are passed on through INotifyPropertyChanged. Log
 * and Exit call into the host and do nothing when no host object was obtained.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices.Automation;
using System.Threading.Tasks;
using System.ServiceModel;
using UIFace.Utilities;
using System.Runtime.InteropServices;
using UIFace.MediaData;
using System.Diagnostics;

namespace UIFace
{
    public partial class HostFaceService : IApplicationService, INotifyPropertyChanged
    {
        private const string DefaultFolder = "O:\\Work\\Source\\Debug\\";
        /// <summary>
        /// Dynamic COM object for the host, called late-bound. It stays null when GetObject returns
        /// null or Init throws, and Log and Exit test it before use.
        /// </summary>
        private dynamic _host;
        /// <summary>
        /// Pending authentication request. Only the AuthCode case of call2_EventRaised reads it,
        /// and that case clears it after use.
        /// </summary>
        private AuthResult _authResult;
        /// <summary>
        /// Set by StartService and cleared by StopService, so it is null outside the service
        /// lifetime.
        /// </summary>
        public static HostFaceService Current { get; private set; }
        public static string WebRoot
        {
            get
            {
                // The site's address comes as the plug-in's InitParams "WebRoot" (ending in '/');
                // without it the shipped address stays.
                string root;
                if (Application.Current != null && Application.Current.Host.InitParams.TryGetValue("WebRoot", out root))
                    return root;
                return "http://media.example/";
            }
        }

        private void Init()
        {
            try
            {
                // MediaItem.Init runs before the host lookup, so it runs even when no host object
                // is found.
                MediaItem.Init();

                _host = AutomationFactory.GetObject("Host.Face");
                // With no host object, no events are bound and no handler in this class is ever
                // raised.
                if (_host == null) return;

                // All three host events carry their event name in Arguments[0], and each handler
                // switches on that name.
                AutomationEvent Event = AutomationFactory.GetEvent(_host, "PropertyChanged");
                Event.EventRaised += PropertyChanged_OnEventRaised;

                Event = AutomationFactory.GetEvent(_host, "Call");
                Event.EventRaised += call_OnEventRaised;

                Event = AutomationFactory.GetEvent(_host, "Call2");
                Event.EventRaised += call2_EventRaised;
            }
            catch
            {
                // Any exception while getting the object or binding events leaves _host null, so
                // Log returns false and Exit does nothing.
                _host = null;
            }
        }
        public event ProgressHandler OnProgress;
        public event SessionStartHandler OnSessionStart;
        public event SessionPositionHandler OnSessionPosition;
        public event SessionStopHandler OnSessionStop;
        private void call2_EventRaised(object sender, AutomationEventArgs e)
        {
            var name = e.Arguments[0] as string;
            if (string.IsNullOrWhiteSpace(name)) return;
            switch (name)
            {
                case "Progress":
                    if (OnProgress != null)
                        OnProgress((double)e.Arguments[1], (double)e.Arguments[2]);
                    break;
                case "SessionPosition":
                    if (OnSessionPosition != null)
                    {
                        // SessionPosition and SessionStart carry a five-string array: category,
                        // media id, index, then start and full length. A field that fails to parse
                        // reaches the handler as zero or Guid.Empty.
                        var args = e.Arguments[1] as string[];
                        int category;
                        Guid mediaId;
                        string index;
                        long start, full;
                        int.TryParse(args[0], out category);
                        Guid.TryParse(args[1], out mediaId);
                        index = args[2];
                        long.TryParse(args[3], out start);
                        long.TryParse(args[4], out full);
                        OnSessionPosition(category, mediaId, index, start, full);
                    }
                    break;
                case "SessionStart":
                    if (OnSessionStart != null)
                    {
                        // Uses the same five-string layout as SessionPosition and parses it the
                        // same way.
                        var args = e.Arguments[1] as string[];
                        int category;
                        Guid mediaId;
                        string index;
                        long start, full;
                        int.TryParse(args[0], out category);
                        Guid.TryParse(args[1], out mediaId);
                        index = args[2];
                        long.TryParse(args[3], out start);
                        long.TryParse(args[4], out full);
                        OnSessionStart(category, mediaId, index, start, full);
                    }
                    break;
                case "SessionStop":
                    if (OnSessionStop != null)
                        OnSessionStop();
                    break;
                case "AuthCode":
                    // The AuthCode case re-enables the root control, gives the code from
                    // Arguments[2] to the pending AuthResult and starts its task. The field is
                    // then cleared, so each AuthResult takes only one code; an AuthCode with none
                    // pending is ignored.
                    var control = Application.Current.RootVisual as Control;
                    control.IsEnabled = true;
                    if (_authResult == null)
                        break;
                    _authResult.Code = e.Arguments[2] as string;
                    _authResult.Task.Start();
                    _authResult = null;

                    break;
            }
        }

        public event PlayUriHandler OnPlayUri;
        public event PlayOverHandler OnPlayOver;
        public event UpdateMediaUrlHandler OnUpdateMediaUrl;
        private void call_OnEventRaised(object sender, AutomationEventArgs e)
        {
            var name = e.Arguments[0] as string;
            if (string.IsNullOrWhiteSpace(name)) return;
            switch (name)
            {
                case "DropPlay":
                    var s = e.Arguments[1] as string;
                    // The string must be an absolute URI or the Uri constructor throws. The Uri is
                    // built before the subscriber check, so this happens even when nothing listens
                    // to OnPlayUri.
                    var u = new Uri(s, UriKind.Absolute);
                    if (OnPlayUri != null)
                        OnPlayUri(u);
                    break;
                case "PlayOver":
                    var v = e.Arguments[1] as string;
                    if (OnPlayOver != null)
                        OnPlayOver(v.Equals("1"));
                    break;
                case "RefreshUrl":
                    if (OnUpdateMediaUrl != null)
                        OnUpdateMediaUrl();
                    break;
            }
        }

        public event IsPlayingChangedHandler OnIsPlayingChanged;
        public event MediaLengthChangedHandler OnMediaLenghtChanged;
        public event PlayerStartHandler OnPlayerStart;
        /// <summary>
        /// Known property names go to typed events, and every other name is forwarded as an
        /// ordinary PropertyChanged notification.
        /// </summary>
        private void PropertyChanged_OnEventRaised(object sender, AutomationEventArgs args)
        {
            var name = args.Arguments[0] as string;
            // Unlike the other two handlers, this check does not reject a whitespace-only name, so
            // such a name reaches the default branch.
            if (string.IsNullOrEmpty(name)) return;

            switch (name)
            {
                case "IsPlaying":
                    bool playing = (bool)args.Arguments[1];
                    if (OnIsPlayingChanged != null)
                        OnIsPlayingChanged(playing);
                    break;
                case "MediaLength":
                    if (OnMediaLenghtChanged != null)
                        OnMediaLenghtChanged((double)args.Arguments[1]);
                    break;
                case "PlayerStart":
                    // The value must be a boxed int. The enum conversion does not check range, so
                    // an unknown ordinal reaches OnPlayerStart as an undefined PlayerCapacity
                    // value.
                    int ordinal = (int)args.Arguments[1];
                    var pc = (PlayerCapacity)ordinal;
                    if (OnPlayerStart != null)
                        OnPlayerStart(pc);
                    break;
                default:
                    NotifyPropertyChanged(name);
                    break;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps it from becoming null between the check and
            // the call if the last subscriber leaves on another thread.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public void StartService(ApplicationServiceContext context)
        {
            // Current is assigned before Init, so it is already set while Init runs, even if Init
            // fails.
            Current = this;
            Init();
        }

        public void StopService()
        {
            // Only Current is cleared here. The host object and its event bindings are left as
            // they are.
            Current = null;
        }

        /// <summary>
        /// Write a log message through the host.
        /// </summary>
        /// <param name="format">string format</param>
        /// <param name="args">params object[] args</param>
        public bool Log(string format, params object[] args)
        {
            // Returns false when there is no host, so callers can tell that the message was not
            // written.
            if (_host == null) return false;
            // With no arguments the format string is passed through unchanged, so a message such
            // as "{x}" is logged as it is rather than causing a FormatException.
            var log = args.Length == 0 ? format : string.Format(format, args);
            _host.Log(log);
            return true;
        }

        /// <summary>
        /// Exit current application.
        /// </summary>
        public void Exit()
        {
            if (_host == null) return;
            _host.Exit();
        }
    }
}
