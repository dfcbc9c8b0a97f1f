// Stand-in for Silverlight 5: the plug-in's side of the host - the layout pass over the root
// visual and the open overlays, and the host-facing members (start an app, pump the dispatcher,
// deliver a click, a key, a scriptable call) that the plug-in host and the tests use.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.Automation;
using System.Text;
using System.Threading;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows
{
    internal static class Layout
    {
        static bool _dirty;
        internal static Size Window = new Size(1024, 768);
        /// <summary>Open popups and child windows, laid out over the root visual.</summary>
        internal static readonly List<FrameworkElement> Overlays = new List<FrameworkElement>();

        internal static void Invalidate()
        {
            _dirty = true;
        }

        internal static bool IsRoot(UIElement top)
        {
            return (Application.Current != null && top == Application.Current.RootVisual) || Overlays.Contains(top);
        }

        internal static IEnumerable<UIElement> Roots()
        {
            if (Application.Current != null && Application.Current.RootVisual != null)
                yield return Application.Current.RootVisual;
            foreach (var o in Overlays.ToList())
                yield return o;
        }

        internal static void Run()
        {
            if (!_dirty)
                return;
            // At most ten measure and arrange passes run, and if elements keep invalidating, the
            // loop just stops with the last layout it made; Silverlight reports a layout cycle as
            // an error instead.
            for (var i = 0; i < 10 && _dirty; i++)
            {
                _dirty = false;
                var root = Application.Current == null ? null : Application.Current.RootVisual;
                if (root != null)
                {
                    root.Measure(Window);
                    root.Arrange(new Rect(0, 0, Window.Width, Window.Height));
                }
                foreach (var o in Overlays.ToList())
                {
                    var popup = o as Popup;
                    if (popup != null)
                        popup.LayoutChild();
                    else
                    {
                        o.Measure(Window);
                        var s = o.DesiredSize;
                        o.Arrange(new Rect((Window.Width - s.Width) / 2, (Window.Height - s.Height) / 2, s.Width, s.Height));
                    }
                }
            }
            foreach (var r in Roots().ToList())
                foreach (var fe in new[] { r }.Concat(r.Descendants()).OfType<FrameworkElement>().ToList())
                    if (!fe.IsLoaded && fe.InLiveTree())
                        fe.RaiseLoaded();
        }
    }
}

namespace System.Windows.Hosting
{
    /// <summary>Host-facing: runs one application on its own UI thread, as the plug-in does.</summary>
    public sealed class Plugin
    {
        static readonly List<string> Records = new List<string>();
        readonly Dispatcher _dispatcher;
        Thread _thread;

        Plugin(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public Application App { get; private set; }

        internal static void Record(string text)
        {
            lock (Records)
                Records.Add(text);
        }

        /// <summary>What the user was told (message boxes, clipboard, unhandled errors) since the last call.</summary>
        public static IList<string> TakeRecords()
        {
            lock (Records)
            {
                var r = Records.ToList();
                Records.Clear();
                return r;
            }
        }

        /// <summary>Creates the app on a new UI thread, starts its lifetime services and raises Startup.</summary>
        public static Plugin Start(Func<Application> create, Uri source, IDictionary<string, string> initParams, Size window)
        {
            var dispatcher = new Dispatcher();
            Deployment.Current.UiDispatcher = dispatcher;
            Layout.Window = window;
            Layout.Overlays.Clear();
            HtmlPage.Scriptable.Clear();
            AutomationFactory.Reset();
            var p = new Plugin(dispatcher);
            dispatcher.Idle = Layout.Run;
            dispatcher.Unhandled = p.OnUnhandled;
            p._thread = new Thread(dispatcher.Run) { IsBackground = true, Name = "UI" };
            p._thread.Start();
            p.Invoke(() =>
            {
                var app = create();
                p.App = app;
                app.Host = new SilverlightHost(source, initParams);
                var context = new ApplicationServiceContext(initParams);
                foreach (var s in app.ApplicationLifetimeObjects.OfType<IApplicationService>().ToList())
                    s.StartService(context);
                foreach (var s in app.ApplicationLifetimeObjects.OfType<IApplicationLifetimeAware>().ToList())
                    s.Starting();
                app.OnStartup(initParams);
                foreach (var s in app.ApplicationLifetimeObjects.OfType<IApplicationLifetimeAware>().ToList())
                    s.Started();
            });
            return p;
        }

        /// <summary>The first application type found in the assembly.</summary>
        public static Func<Application> Creator(Assembly assembly)
        {
            var type = assembly.GetTypes().First(t => typeof(Application).IsAssignableFrom(t));
            return () => (Application)Activator.CreateInstance(type);
        }

        void OnUnhandled(Exception e)
        {
            if (App == null || !App.OnUnhandledException(e))
                Record("unhandled: " + e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Runs the action on the UI thread as a work item (what it throws goes to the app's
        /// UnhandledException, as a handler's would) and waits until the dispatcher is idle.</summary>
        public void Invoke(Action action)
        {
            _dispatcher.Post(action);
            WaitIdle();
        }

        /// <summary>Reads something on the UI thread; what it throws is thrown here.</summary>
        public T Query<T>(Func<T> query)
        {
            if (_dispatcher.CheckAccess())
                return query();
            var result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                _dispatcher.Post(() =>
                {
                    try
                    {
                        result = query();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
            return result;
        }

        public bool WaitIdle(int milliseconds = 10000)
        {
            return _dispatcher.WaitIdle(milliseconds);
        }

        /// <summary>Pumps until the condition, read on the UI thread, holds; false on timeout.</summary>
        public bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var end = Environment.TickCount64 + milliseconds;
            while (!Query(condition))
            {
                if (Environment.TickCount64 > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Raises Exit, stops the lifetime services and ends the UI thread.</summary>
        public void Quit()
        {
            Invoke(() =>
            {
                var objects = App.ApplicationLifetimeObjects.Cast<object>().ToList();
                foreach (var s in objects.OfType<IApplicationLifetimeAware>())
                    s.Exiting();
                App.OnExit();
                foreach (var s in objects.OfType<IApplicationLifetimeAware>())
                    s.Exited();
                foreach (var s in objects.OfType<IApplicationService>())
                    s.StopService();
            });
            _dispatcher.Stop();
            _thread.Join(5000);
        }

        #region The user's side

        static bool IsShown(UIElement e)
        {
            for (; e != null; e = e.VisualParent)
                if (e.Visibility == Visibility.Collapsed)
                    return false;
            return true;
        }

        /// <summary>The shown elements of this name, topmost first: the overlays, newest first, then the root visual.</summary>
        public IList<FrameworkElement> Find(string name)
        {
            return Query(() => Layout.Roots().Reverse().SelectMany(r => new[] { r }.Concat(r.Descendants()))
                .OfType<FrameworkElement>().Where(e => e.Name == name && IsShown(e)).ToList());
        }

        FrameworkElement FindOne(string name, int index)
        {
            var all = Find(name);
            if (index >= all.Count)
                throw new ArgumentException(string.Format("no shown element {0} [{1}] ({2} found)", name, index, all.Count));
            return all[index];
        }

        /// <summary>A left click at the middle of the element: button down, then up.</summary>
        public void Click(string name, int index = 0)
        {
            var e = FindOne(name, index);
            Invoke(() => ClickAt(e, new Point(e.RenderSize.Width / 2, e.RenderSize.Height / 2)));
        }

        /// <summary>A left click at a point of the element, in its own coordinates.</summary>
        public void ClickAt(UIElement element, Point point)
        {
            var o = element.RootOffset();
            var at = new Point(o.X + point.X, o.Y + point.Y);
            // Both events are raised on the given element itself, with no hit test, so it gets the
            // click even when another element covers it; Silverlight sends mouse input to the
            // topmost element under the pointer.
            UIElement.Raise(element, UIElement.MouseLeftButtonDownEvent, new MouseButtonEventArgs { Position = at });
            UIElement.Raise(element, UIElement.MouseLeftButtonUpEvent, new MouseButtonEventArgs { Position = at });
        }

        public void Type(string name, string text)
        {
            var box = (TextBox)FindOne(name, 0);
            // The text is set in one step and no key events are raised for it, unlike real typing
            // in Silverlight, where each keystroke raises KeyDown and text input on the focused
            // box.
            Invoke(() => box.Text = text);
        }

        /// <summary>Picks an item of a selector, or drags a slider (a RangeBase) to a value.</summary>
        public void Select(string name, double value)
        {
            var element = FindOne(name, 0);
            var range = element as RangeBase;
            if (range != null)
                Invoke(() => range.Value = value);
            else
                Invoke(() => ((Selector)element).SelectedIndex = (int)value);
        }

        public void Key(Key key)
        {
            Invoke(() =>
            {
                var root = Application.Current.RootVisual;
                if (root != null)
                    UIElement.Raise(root, UIElement.KeyDownEvent, new KeyEventArgs { Key = key });
            });
        }

        /// <summary>Calls a scriptable member ("Main.HitTest") with text arguments, as the page's script does;
        /// a member with fewer parameters than arguments gets the rest, joined by spaces, in its last one.</summary>
        public object Call(string member, params string[] args)
        {
            var dot = member.IndexOf('.');
            object target;
            if (dot < 0 || !HtmlPage.Scriptable.TryGetValue(member.Substring(0, dot), out target))
                throw new ArgumentException("no scriptable object for " + member);
            var name = member.Substring(dot + 1);
            var method = target.GetType().GetMethods()
                .Where(m => m.Name == name && m.GetParameters().Length <= args.Length
                            && (m.GetParameters().Length == args.Length || m.GetParameters().Length > 0)
                            && m.GetCustomAttributes(typeof(ScriptableMemberAttribute), true).Any())
                .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            if (method == null)
                throw new ArgumentException("no scriptable member " + member);
            var count = method.GetParameters().Length;
            if (count < args.Length)
                args = args.Take(count - 1).Append(string.Join(" ", args.Skip(count - 1))).ToArray();
            var values = method.GetParameters()
                .Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result = null;
            Invoke(() =>
            {
                try
                {
                    result = method.Invoke(target, values);
                }
                catch (TargetInvocationException e)
                {
                    Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            });
            return result;
        }

        /// <summary>The visual tree: named elements, texts, states, and the open overlays.</summary>
        public string Tree()
        {
            return Query(() =>
            {
                var sb = new StringBuilder();
                foreach (var r in Layout.Roots())
                {
                    if (r != Application.Current.RootVisual)
                        sb.AppendLine("-- " + r.GetType().Name + " (open)");
                    Print(sb, r, 0);
                }
                return sb.ToString();
            });
        }

        static void Print(StringBuilder sb, UIElement e, int depth)
        {
            var fe = e as FrameworkElement;
            var text = Describe(e);
            var named = fe != null && !string.IsNullOrEmpty(fe.Name);
            var collapsed = e.Visibility == Visibility.Collapsed;
            var shown = named || text != null || e is Control;
            if (shown)
            {
                sb.Append(' ', depth * 2).Append(e.GetType().Name);
                if (named)
                    sb.Append(" #").Append(fe.Name);
                if (text != null)
                    sb.Append(' ').Append(text);
                if (collapsed)
                    sb.Append(" [collapsed]");
                sb.AppendLine();
                depth++;
            }
            if (collapsed || (e is ContentControl && ((ContentControl)e).Content is string))
                return;
            foreach (var c in e.VisualChildren.ToList())
                Print(sb, c, depth);
        }

        static string Describe(UIElement e)
        {
            var parts = new List<string>();
            var cc = e as ContentControl;
            if (cc != null && cc.Content is string)
                parts.Add("\"" + cc.Content + "\"");
            var tb = e as TextBlock;
            if (tb != null && !string.IsNullOrEmpty(tb.Text))
                parts.Add("\"" + tb.Text + "\"");
            var box = e as TextBox;
            if (box != null)
                parts.Add("text=\"" + box.Text + "\"");
            var toggle = e as ToggleButton;
            if (toggle != null)
                parts.Add("checked=" + (toggle.IsChecked == null ? "null" : toggle.IsChecked.ToString()));
            var selector = e as Selector;
            if (selector != null)
                parts.Add("selected=" + selector.SelectedIndex);
            var range = e as RangeBase;
            if (range != null)
                parts.Add(string.Format(CultureInfo.InvariantCulture, "value={0:0.##}/{1:0.##}", range.Value, range.Maximum));
            var control = e as Control;
            if (control != null && !control.IsEnabled)
                parts.Add("[disabled]");
            return parts.Count == 0 ? null : string.Join(" ", parts);
        }

        #endregion
    }
}
