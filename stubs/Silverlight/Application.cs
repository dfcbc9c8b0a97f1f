// Stand-in for Silverlight 5: Application and its lifetime services, Deployment, MessageBox and
// Clipboard (both record what they were given, for the plug-in host to show).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public sealed class StartupEventArgs : EventArgs
    {
        internal StartupEventArgs(IDictionary<string, string> initParams)
        {
            InitParams = initParams;
        }
        public IDictionary<string, string> InitParams { get; private set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class ApplicationServiceContext
    {
        internal ApplicationServiceContext(IDictionary<string, string> parameters)
        {
            ApplicationInitParams = parameters;
        }
        public IDictionary<string, string> ApplicationInitParams { get; private set; }
    }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);
        void StopService();
    }

    public interface IApplicationLifetimeAware
    {
        void Starting();
        void Started();
        void Exiting();
        void Exited();
    }

    public sealed class SilverlightHost
    {
        internal SilverlightHost(Uri source, IDictionary<string, string> initParams)
        {
            Source = source;
            InitParams = initParams;
        }
        public Uri Source { get; private set; }
        public IDictionary<string, string> InitParams { get; private set; }
    }

    public sealed class Deployment
    {
        static readonly Deployment Instance = new Deployment();
        internal Dispatcher UiDispatcher = new Dispatcher();

        public static Deployment Current
        {
            get { return Instance; }
        }

        public Dispatcher Dispatcher
        {
            get { return UiDispatcher; }
        }
    }

    public class Application
    {
        UIElement _rootVisual;

        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            ApplicationLifetimeObjects = new List<object>();
            // Host.Source is null here, while in Silverlight it is the URI of the application
            // package the plug-in loaded.
            Host = new SilverlightHost(null, new Dictionary<string, string>());
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }
        public IList ApplicationLifetimeObjects { get; private set; }
        public SilverlightHost Host { get; internal set; }

        public UIElement RootVisual
        {
            get { return _rootVisual; }
            set
            {
                if (_rootVisual != null)
                    throw new InvalidOperationException("RootVisual is already set.");
                _rootVisual = value;
                Layout.Invalidate();
            }
        }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnStartup(IDictionary<string, string> initParams)
        {
            var h = Startup;
            if (h != null)
                h(this, new StartupEventArgs(initParams));
        }

        internal void OnExit()
        {
            var h = Exit;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>Gives the exception to the handler; true when the handler marked it handled.</summary>
        internal bool OnUnhandledException(Exception e)
        {
            var h = UnhandledException;
            if (h == null)
                return false;
            var args = new ApplicationUnhandledExceptionEventArgs(e, false);
            h(this, args);
            return args.Handled;
        }

        /// <summary>Loads "/Assembly;component/path.xaml" into the given object (the x:Class root).</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            using (var stream = OpenComponent(resourceLocator))
            {
                if (stream == null)
                    throw new ArgumentException("No resource " + resourceLocator.OriginalString);
                XamlLoader.Load(new StreamReader(stream).ReadToEnd(), component);
            }
        }

        /// <summary>The stream of an embedded "/Assembly;component/path" resource, or null.</summary>
        internal static Stream OpenComponent(Uri uri)
        {
            var s = uri.OriginalString.TrimStart('/');
            var split = s.IndexOf(";component/", StringComparison.Ordinal);
            if (split < 0)
                return null;
            var asm = FindAssembly(s.Substring(0, split));
            return asm == null ? null : asm.GetManifestResourceStream(Uri.UnescapeDataString(s.Substring(split + 11)));
        }

        internal static Assembly FindAssembly(string name)
        {
            var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
            if (asm != null)
                return asm;
            try
            {
                return Assembly.Load(name);
            }
            catch (IOException)
            {
                return null;
            }
        }
    }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            // No dialog appears: the text is only recorded for the host and OK comes back at once,
            // where Silverlight blocks until the user closes the box.
            Hosting.Plugin.Record("message: " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }

    public static class Clipboard
    {
        public static void SetText(string text)
        {
            // Nothing reaches the system clipboard here; the text is only recorded for the host,
            // where Silverlight writes it to the clipboard.
            Hosting.Plugin.Record("clipboard: " + text);
        }
    }
}
