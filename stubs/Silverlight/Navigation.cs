// Stand-in for Silverlight 5: Frame navigation to the Page XAML of the application's assembly,
// through a UriMapper (query and fragment of the asked address carry over, as Silverlight does).
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace System.Windows.Navigation
{
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public sealed class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }
        public object Content { get; private set; }
        /// <summary>The address as asked, before mapping.</summary>
        public Uri Uri { get; private set; }
    }

    public abstract class UriMapperBase : DependencyObject
    {
        public abstract Uri MapUri(Uri uri);
    }

    public sealed class UriMapping : DependencyObject
    {
        public Uri Uri { get; set; }
        public Uri MappedUri { get; set; }

        /// <summary>The mapped address when the asked one's path is this mapping's Uri, else null.</summary>
        public Uri MapUri(Uri uri)
        {
            var s = uri.OriginalString;
            var cut = s.IndexOfAny(new[] { '?', '#' });
            var path = cut < 0 ? s : s.Substring(0, cut);
            // Only an exact path match maps in this stub; Silverlight's UriMapping also matches
            // {name} placeholders in Uri and substitutes their values into MappedUri.
            if (path != Uri.OriginalString)
                return null;
            return new Uri(MappedUri.OriginalString + (cut < 0 ? string.Empty : s.Substring(cut)), UriKind.Relative);
        }
    }

    [ContentProperty("UriMappings")]
    public sealed class UriMapper : UriMapperBase
    {
        readonly Collection<UriMapping> _mappings = new Collection<UriMapping>();

        public Collection<UriMapping> UriMappings { get { return _mappings; } }

        public override Uri MapUri(Uri uri)
        {
            return _mappings.Select(m => m.MapUri(uri)).FirstOrDefault(u => u != null) ?? uri;
        }
    }
}

namespace System.Windows.Controls
{
    public class Page : UserControl
    {
        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        internal void NavigatedTo(NavigationEventArgs e)
        {
            OnNavigatedTo(e);
        }

        internal void NavigatedFrom(NavigationEventArgs e)
        {
            OnNavigatedFrom(e);
        }
    }

    public class Frame : ContentControl
    {
        public static readonly DependencyProperty UriMapperProperty =
            DependencyProperty.Register("UriMapper", typeof(UriMapperBase), typeof(Frame), null);

        public UriMapperBase UriMapper { get { return (UriMapperBase)GetValue(UriMapperProperty); } set { SetValue(UriMapperProperty, value); } }
        /// <summary>
        /// Source changes only through Navigate in this stub, unlike Silverlight, where Source is a
        /// settable dependency property and setting it starts a navigation.
        /// </summary>
        public Uri Source { get; private set; }

        public event NavigatedEventHandler Navigated;

        /// <summary>Navigation completes later on the dispatcher, as in Silverlight; each visit makes a new page.</summary>
        public bool Navigate(Uri source)
        {
            Dispatcher.BeginInvoke(() => Load(source));
            return true;
        }

        void Load(Uri source)
        {
            var mapped = UriMapper == null ? source : UriMapper.MapUri(source);
            var s = mapped.OriginalString;
            var cut = s.IndexOfAny(new[] { '?', '#' });
            var path = (cut < 0 ? s : s.Substring(0, cut)).TrimStart('/');
            if (!path.Contains(";component/"))
                path = Application.Current.GetType().Assembly.GetName().Name + ";component/" + path;
            var uri = new Uri("/" + path, UriKind.Relative);
            string xaml;
            using (var stream = Application.OpenComponent(uri))
            {
                if (stream == null)
                    throw new InvalidOperationException("No page at " + source.OriginalString);
                xaml = new StreamReader(stream).ReadToEnd();
            }
            var cls = XDocument.Parse(xaml).Root.Attribute(XamlLoader.X + "Class");
            var type = Application.FindAssembly(path.Substring(0, path.IndexOf(';'))).GetType(cls.Value, true);
            var page = Activator.CreateInstance(type);
            var args = new NavigationEventArgs(page, source);
            var old = Content as Page;
            if (old != null)
                old.NavigatedFrom(args);
            Content = page;
            Source = source;
            var p = page as Page;
            if (p != null)
                p.NavigatedTo(args);
            var h = Navigated;
            if (h != null)
                h(this, args);
        }
    }
}
