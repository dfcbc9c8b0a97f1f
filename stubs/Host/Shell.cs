// Stand-in for the native desktop shell: its automation objects "Host.Face" (the player window and
// its play sessions), "Prompt.Face" (the prompt's window) and "Host.HttpClient". Every call is kept
// in Shell's call log; the events a shell raises in answer come on the UI thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows;

namespace Host
{
    public delegate void PropertyChangedHandler(string name, object value);

    public delegate void CallHandler(string name, object arg);

    public delegate void Call2Handler(string name, object arg1, object arg2);

    public static class Shell
    {
        static readonly List<string> Calls = new List<string>();

        /// <summary>The folder the shell's folders lie under; the host and the tests set it.</summary>
        public static string Folder { get; set; } = Path.Combine(Path.GetTempPath(), "HostShell");

        /// <summary>The calls made since the last take, as "Play(\"flv\", ...)" or "Volume = 30".</summary>
        public static IList<string> TakeCalls()
        {
            lock (Calls)
            {
                var calls = Calls.ToList();
                Calls.Clear();
                return calls;
            }
        }

        internal static string Sub(string name)
        {
            return Directory.CreateDirectory(Path.Combine(Folder, name)).FullName + Path.DirectorySeparatorChar;
        }

        internal static void Record(string member, params object[] args)
        {
            var text = member.EndsWith("=") ? member + " " + Text(args[0]) : member + "(" + string.Join(", ", args.Select(Text)) + ")";
            lock (Calls)
                Calls.Add(text);
        }

        static string Text(object value)
        {
            return value == null ? "null" : value is string ? "\"" + value + "\"" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    [ProgId("Host.Face")]
    public class HostFace
    {
        bool _fullScreen, _mute, _pause;
        int _volume = 50;
        double _length = 600;

        public event PropertyChangedHandler PropertyChanged;
        public event CallHandler Call;
        public event Call2Handler Call2;

        public string RootFolder => Shell.Sub("Root");
        public string CommonFolder => Shell.Sub("Data");
        public string UserFolder => Shell.Sub("User");
        public string MachineId => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        public bool IsWinMax { get; private set; }
        public bool FullScreen { get { return _fullScreen; } set { Set("FullScreen", _fullScreen = value); } }
        public bool IsMute { get { return _mute; } set { Set("IsMute", _mute = value); } }
        public int Volume { get { return _volume; } set { Set("Volume", _volume = value); } }
        public bool Pause { get { return _pause; } set { Set("Pause", _pause = value); } }

        public void Log(string text) { Shell.Record("Log", text); }
        public void Exit() { Shell.Record("Exit"); }
        public void Test(string text) { Shell.Record("Test", text); }
        public void VisitUrl(string url) { Shell.Record("VisitUrl", url); }
        public void UpdateMediaUrl(string urls) { Shell.Record("UpdateMediaUrl", urls); }
        public void Stop() { Shell.Record("Stop"); }
        public void SessionMove(string index) { Shell.Record("SessionMove", index); }
        public void ReportFail(string mediaId, string partIndex, string url) { Shell.Record("ReportFail", mediaId, partIndex, url); }
        public void SetTitle(string title) { Shell.Record("SetTitle", title); }
        public void PluginShow(string name, bool show) { Shell.Record("PluginShow", name, show); }
        public void PluginMove(string name, int left, int top, int right, int bottom) { Shell.Record("PluginMove", name, left, top, right, bottom); }
        public void SetContentRect(int left, int top, int right, int bottom) { Shell.Record("SetContentRect", left, top, right, bottom); }

        public string WeiboGetPost()
        {
            Shell.Record("WeiboGetPost");
            return "weibo";
        }

        public void WeiboAuth(string appKey)
        {
            Shell.Record("WeiboAuth", appKey);
            Raise2("AuthCode", null, Guid.NewGuid().ToString("N"));
        }

        /// <summary>SC_MAXIMIZE and SC_RESTORE change IsWinMax; the others are only recorded.</summary>
        public void SysCommand(int command)
        {
            Shell.Record("SysCommand", command);
            if (command == 0xF030 || command == 0xF120)
                RaiseProperty("IsWinMax", IsWinMax = command == 0xF030);
        }

        public void Play(string type, string url, long startPos, long fullLength)
        {
            Shell.Record("Play", type, url, startPos, fullLength);
            _length = fullLength > 0 ? fullLength : _length;
            RaiseProperty("PlayerStart", 1);
            RaiseProperty("MediaLength", _length);
            RaiseProperty("IsPlaying", true);
        }

        public void StartSession(long category, string mediaId, string index, long start, long full)
        {
            Shell.Record("StartSession", category, mediaId, index, start, full);
            Raise2("SessionStart", new[] { category.ToString(), mediaId, index, start.ToString(), full.ToString() }, null);
        }

        public void StopSession()
        {
            Shell.Record("StopSession");
            Raise2("SessionStop", null, null);
            RaiseProperty("IsPlaying", false);
        }

        public void Seek(int pos, int full)
        {
            Shell.Record("Seek", pos, full);
            Raise2("Progress", (double)pos, (double)full);
        }

        /// <summary>Raises an event of the shell from text, as the host's "host EVENT ARGS" command.</summary>
        public void Raise(string name, params string[] args)
        {
            var a = args.Concat(Enumerable.Repeat("", 5)).ToArray();
            if (name == "PlayOver" || name == "RefreshUrl" || name == "DropPlay")
                Deployment.Current.Dispatcher.BeginInvoke(() => Call?.Invoke(name, args.FirstOrDefault()));
            else if (name == "Progress")
                Raise2(name, Number(a[0]), Number(a[1]));
            else if (name == "SessionStart" || name == "SessionPosition")
                Raise2(name, a.Take(5).ToArray(), null);
            else if (name == "SessionStop" || name == "AuthCode")
                Raise2(name, null, args.FirstOrDefault());
            else if (name == "IsPlaying")
                RaiseProperty(name, bool.Parse(a[0]));
            else if (name == "MediaLength")
                RaiseProperty(name, Number(a[0]));
            else if (name == "PlayerStart")
                RaiseProperty(name, int.Parse(a[0], CultureInfo.InvariantCulture));
            else
                RaiseProperty(name, string.Join(" ", args));
        }

        static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        void Set(string name, object value)
        {
            Shell.Record(name + " =", value);
            RaiseProperty(name, value);
        }

        void RaiseProperty(string name, object value)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => PropertyChanged?.Invoke(name, value));
        }

        void Raise2(string name, object arg1, object arg2)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => Call2?.Invoke(name, arg1, arg2));
        }
    }

    [ProgId("Prompt.Face")]
    public class PromptFace
    {
        public void Log(string text) { Shell.Record("Prompt.Log", text); }
        public void Show(double width, double height) { Shell.Record("Prompt.Show", width, height); }
        public void SetOption(string name, string value) { Shell.Record("Prompt.SetOption", name, value); }
        public void Remember() { Shell.Record("Prompt.Remember"); }
        public void Complete(bool showNext) { Shell.Record("Prompt.Complete", showNext); }
        public void Exit() { Shell.Record("Prompt.Exit"); }
    }

    [ProgId("Host.HttpClient")]
    public class ShellHttpClient
    {
        static readonly HttpClient Client = new HttpClient();
        readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();
        string _url, _method = "GET", _body = "";

        public string Url { set { Shell.Record("HttpClient.Url =", _url = value); } }
        public string Method { set { Shell.Record("HttpClient.Method =", _method = value); } }
        public string RequestBody { set { Shell.Record("HttpClient.RequestBody =", _body = value); } }

        public void AddHeader(string name, string value)
        {
            Shell.Record("HttpClient.AddHeader", name, value);
            _headers.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Sends the request (any method but GET carries the body) and returns the response's body.</summary>
        public string GetResponse()
        {
            Shell.Record("HttpClient.GetResponse");
            var request = new HttpRequestMessage(new HttpMethod(_method), _url);
            if (_method != "GET")
                request.Content = new StringContent(_body) { Headers = { ContentType = null } };
            foreach (var h in _headers)
            {
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            using (var response = Client.Send(request))
            using (var reader = new StreamReader(response.Content.ReadAsStream()))
                return reader.ReadToEnd();
        }
    }
}
