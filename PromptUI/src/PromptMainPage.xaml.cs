/*
 * Hosts a prompt built from XAML text and driven by page script. The constructor fetches theme
 * dictionaries one after another and merges them into the application resources. Load and Show
 * calls made before that finishes are held and replayed afterwards. Show parses the XAML, picks a
 * Style by the root's Name, wires its buttons to OnAction and arms a hide timer. Completion comes
 * from a button, the timer or an error, and happens once until the next Load: it reports checkbox
 * states and the pressed button to PromptFaceService, then clears the content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;

namespace PromptUI {
    public class PromptMainPage : ContentControl {
        /// <summary>
        /// Theme URIs still to fetch. The next request starts only in the previous one's completion
        /// handler, so dictionaries merge in queue order.
        /// </summary>
        readonly Queue<Uri> _resources = new Queue<Uri>();
        readonly Infos _info = new Infos();
        readonly ResourceDictionary _emptyConfig = new ResourceDictionary();

        /// <summary>
        /// Stays true until the queue empties. While it is set, Load and Show only store their
        /// argument.
        /// </summary>
        bool _isLoadingStyle;
        string _pendingPath;
        string _pendingXaml;

        private static readonly Size MaxSize = new Size(400, 500);

        public PromptMainPage() {
            InitializeComponent();

            // Both timers start disarmed. Their callbacks run off the UI thread, which is why they
            // go through the Dispatcher.
            _timerHide = new Timer(OnTimerHide);
            _timerExit = new Timer(OnTimerExit);

            _isLoadingStyle = true;
            Application.Current.Resources.Add("mainInfo", _info);
            
            _resources.Enqueue(new Uri("/Prompt/themes/Data.xaml", UriKind.Relative));
            _resources.Enqueue(new Uri("/Prompt/themes/Style.xaml", UriKind.Relative));

            DownloadResource();
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            var exit = GetTemplateChild("_close") as Button;
            if(exit != null) {
                BindEvent(exit);
            }
        }

        private void DownloadResource() {
            if(_resources.Count == 0) {
                _isLoadingStyle = false;
                // Replay the held calls, clearing each slot after use.
                if(_pendingPath != null) {
                    DoLoad(_pendingPath);
                    _pendingPath = null;
                }
                if(_pendingXaml != null) {
                    Show(_pendingXaml);
                    _pendingXaml = null;
                }
                return;
            }

            var wc = new WebClient();
            wc.OpenReadCompleted += style_OnOpenReadCompleted;

            var url = _resources.Dequeue();
            wc.OpenReadAsync(url);
        }

        private void style_OnOpenReadCompleted(object sender, OpenReadCompletedEventArgs e) {
            // A failed download is skipped without logging. XAML that fails to parse is logged,
            // and a root that is not a ResourceDictionary is ignored.
            if(e.Error == null)
            using(var readerStyle = new StreamReader(e.Result)) {
                var xaml = readerStyle.ReadToEnd();
                try {
                    var style = XamlReader.Load(xaml) as ResourceDictionary;
                    if(style != null) {
                        Application.Current.Resources.MergedDictionaries.Add(style);
                    }
                }
                catch(Exception ex) {
                    PromptFaceService.Current.Log(ex.Message);
                }
            }

            // Called whether or not this URI succeeded, so one bad theme does not keep the queue
            // from draining and releasing the held calls.
            DownloadResource();
        }

        [ScriptableMember]
        public void Prepare() {
            // Clearing also removes mainInfo and any AddParam values, so mainInfo is put back at
            // once.
            Application.Current.Resources.Clear();
            Application.Current.Resources.Add("mainInfo", _info);
        }

        [ScriptableMember]
        public void AddParam(string key, string value) {
            Application.Current.Resources.Add(key, value);
        }

        [ScriptableMember]
        public void SetPendCount(int count) {
            _info.PendingCount = count;
        }

        [ScriptableMember]
        public void Load(string path) {
            if(_isLoadingStyle) {
                // Only the latest path is held; an earlier one is overwritten.
                _pendingPath = path;
                return;
            }

            DoLoad(path);
        }

        [ScriptableMember]
        public void Show(string xaml) {
            if(_isLoadingStyle) {
                _pendingXaml = xaml;
                return;
            }

            try {
                // If the root is not a UIElement, Content becomes null. Style is then cleared and
                // the default 20-second hide applies.
                Content = XamlReader.Load(xaml) as UIElement;
                var child = Content as FrameworkElement;
                // The root's Name doubles as a resource key. A root named Warning takes the Style
                // stored under Warning, or no Style if that entry is missing or of another type.
                if(child != null && !string.IsNullOrEmpty(child.Name)) {
                    Style = Application.Current.Resources[child.Name] as Style;
                }
                else {
                    Style = null;
                }

                // A Prompt wrapped directly in a UserControl is unwrapped, so its OnClose and its
                // own Resources are used below. The Style lookup above still used the outer
                // control's Name.
                if(child is UserControl && ((UserControl)child).Content is Prompt) {
                    child = ((UserControl)child).Content as FrameworkElement;
                }

                var prompt = child as Prompt;
                if(prompt != null) {
                    prompt.OnClose += OnAction;
                }

                // The hide settings come from the element's local Resources, not the
                // application's.
                ProcessConfig(child != null ? child.Resources : _emptyConfig);

                BindEvent(Content as DependencyObject);

                // The size measured within 400 by 500 is handed to the host.
                Measure(MaxSize);
                PromptFaceService.Current.Show(DesiredSize.Width, DesiredSize.Height);
            }
            catch(Exception ex) {
                PromptFaceService.Current.Log(ex.Message);
                DoComplete();
            }
        }

        private void DoLoad(string path) {
            // Re-arms completion for the prompt about to load.
            _completed = false;

            var webClient = new WebClient();
            webClient.OpenReadCompleted += webClient_OnOpenReadCompleted;
            webClient.OpenReadAsync(new Uri(path, UriKind.Relative), path);
        }

        private void webClient_OnOpenReadCompleted(object sender, OpenReadCompletedEventArgs e) {
            if(e.Error == null) {
                using(var reader = new StreamReader(e.Result)) {
                    var xaml = reader.ReadToEnd();
                    // An empty file completes at once without showing anything.
                    if(string.IsNullOrEmpty(xaml)) DoComplete();
                    else Show(xaml);
                }
            }
            else {
                PromptFaceService.Current.Log(e.Error.ToString());
                DoComplete();
            }
        }

        /// <summary>
        /// Reports each named CheckBox in the visual tree as its name and IsChecked text: True,
        /// False, or empty for null. Names starting with an underscore are skipped. The walk does
        /// not descend below a CheckBox or a node that is not a FrameworkElement.
        /// </summary>
        private static void ReportOption(DependencyObject el) {
            var box = el as CheckBox;
            if(box != null) {
                if(!string.IsNullOrEmpty(box.Name) && box.Name[0] != '_') {
                    PromptFaceService.Current.SetOption(box.Name, box.IsChecked.ToString());
                }

                return;
            }

            var fe = el as FrameworkElement;
            if(fe == null) {
                return;
            }

            var count = VisualTreeHelper.GetChildrenCount(el);
            for(var i=0; i<count; i++) {
                ReportOption(VisualTreeHelper.GetChild(el, i));
            }
        }

        private void ProcessLocalCommand() {
            var fe = Content as FrameworkElement;
            if(fe == null) {
                return;
            }

            var noMore = fe.FindName("_noMore") as CheckBox;
            if(noMore != null && noMore.IsChecked == true) {
                PromptFaceService.Current.Remember();
            }
        }

        /// <summary>
        /// Makes DoComplete report once, whichever of button, timer or error comes first. It is
        /// reset by DoLoad.
        /// </summary>
        private bool _completed; 

        private void OnTimerHide(object state) {
            Dispatcher.BeginInvoke(DoComplete);
        }

        private void DoComplete() {
            DoComplete(null);
        }

        private void DoComplete(Button action) {
            if(_completed) return;
            _completed = true;

            // The result counts as positive unless the pressed button is named _close. A timeout
            // or error also reports true.
            var boolReturnChoice = true;

            if(Content != null) {
                ProcessLocalCommand();

                // Options are read here, before Content is cleared below.
                ReportOption(Content as DependencyObject);

                if(action != null) {
                    var operate = action.Name;
                    // A button named, say, Upgrade is reported as option Upgrade with an empty
                    // value.
                    if(!string.IsNullOrEmpty(operate) && !operate.StartsWith("_")) {
                        PromptFaceService.Current.SetOption(operate, "");
                    }

                    if(operate == "_close") {
                        boolReturnChoice = false;
                    }
                }

                Content = null;
            }

            // When Complete returns false, the exit timer is armed to call Exit once, after 600
            // 000 ms (ten minutes).
            if(!PromptFaceService.Current.Complete(boolReturnChoice)) {
                _timerExit.Change(600 * 1000, Timeout.Infinite);
            }
        }

        private void OnTimerExit(object state) {
            Dispatcher.BeginInvoke(delegate {
                PromptFaceService.Current.Exit();
            });
        }

        private void OnAction(object sender, RoutedEventArgs e) {
            var button = sender as Button;
            // A user action cancels the pending automatic hide first.
            _timerHide.Change(Timeout.Infinite, Timeout.Infinite);
            DoComplete(button);
        }

        /// <summary>
        /// Attaches OnAction to the Buttons and ActionPanes found from el. A Button stops the walk,
        /// and a ContentControl continues only into its Content. Other FrameworkElements are walked
        /// through their visual children.
        /// </summary>
        private void BindEvent(DependencyObject el) { 
            if(el == null) return;

            var button = el as Button;
            if(button != null) {
                button.Click += OnAction;
                return;
            }

            var control = el as ContentControl;
            if(control != null) {
                BindEvent(control.Content as DependencyObject);
                return;
            }

            if(el is ActionPane) {
                ((ActionPane) el).Action += OnAction;
                return;
            }

            if(!(el is FrameworkElement)) {
                return;
            }

            var count = VisualTreeHelper.GetChildrenCount(el);
            for(var i = 0; i < count; i++) {
                BindEvent(VisualTreeHelper.GetChild(el, i));
            }
        }

        /// <summary>
        /// Eclapse is read as whole seconds. For example, 5 hides after 5000 ms, 0 turns the
        /// auto-hide off, and a missing key gives 20 seconds. A value that is not a boxed int makes
        /// the cast throw, and Show's catch turns that into a logged completion.
        /// </summary>
        private void ProcessConfig(IDictionary<object, object> config) {
            object eclapse;
            if(config.TryGetValue("Eclapse", out eclapse)) {
                var seconds = (int) eclapse;
                if(seconds == 0) {
                    _timerHide.Change(Timeout.Infinite, Timeout.Infinite);
                    return;
                }
                
                _timerHide.Change(seconds * 1000, Timeout.Infinite);
                return;
            }

            _timerHide.Change(20000, Timeout.Infinite);
        }

        private readonly Timer _timerHide;
        private readonly Timer _timerExit;

        /// <summary>
        /// Initializes the component.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            if(_contentLoaded) {
                return;
            }

            _contentLoaded = true;
            Application.LoadComponent(this,
                                      new Uri("/PromptUI;component/PromptMainPage.xaml", UriKind.Relative));
        }

        private bool _contentLoaded;
    }
}
