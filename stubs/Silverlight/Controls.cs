// Stand-in for Silverlight 5: Control with templates and default styles (themes/generic.xaml of
// the control's assembly), content and items controls, panels, text and images. Built-in controls
// that Silverlight draws with its own templates show their content plainly instead.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class Control : FrameworkElement
    {
        public static readonly DependencyProperty TemplateProperty = Register("Template", typeof(ControlTemplate), null);
        public static readonly DependencyProperty IsEnabledProperty = Register("IsEnabled", typeof(bool), true);

        static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(Control), new PropertyMetadata(defaultValue));
        }

        static readonly Dictionary<Assembly, ResourceDictionary> Themes = new Dictionary<Assembly, ResourceDictionary>();

        object _defaultStyleKey;
        ControlTemplate _applied;
        FrameworkElement _templateRoot;

        public ControlTemplate Template { get { return (ControlTemplate)GetValue(TemplateProperty); } set { SetValue(TemplateProperty, value); } }
        public bool IsEnabled { get { return (bool)GetValue(IsEnabledProperty); } set { SetValue(IsEnabledProperty, value); } }

        /// <summary>Setting it applies the style keyed by it in themes/generic.xaml of its assembly.</summary>
        protected object DefaultStyleKey
        {
            get { return _defaultStyleKey; }
            set
            {
                _defaultStyleKey = value;
                ClearAllOfLayer(ValueLayer.Theme);
                var type = value as Type;
                if (type == null)
                    return;
                var style = Theme(type.Assembly)[type] as Style;
                if (style != null)
                    style.ApplyTo(this, ValueLayer.Theme);
            }
        }

        static ResourceDictionary Theme(Assembly assembly)
        {
            lock (Themes)
            {
                ResourceDictionary dict;
                if (Themes.TryGetValue(assembly, out dict))
                    return dict;
                dict = new ResourceDictionary();
                var stream = assembly.GetManifestResourceStream("themes/generic.xaml");
                if (stream != null)
                    using (stream)
                        dict = (ResourceDictionary)XamlLoader.Load(new StreamReader(stream).ReadToEnd(), null);
                Themes[assembly] = dict;
                return dict;
            }
        }

        /// <summary>What a control of this kind shows when no template is set.</summary>
        internal virtual ControlTemplate BuiltInTemplate
        {
            get { return null; }
        }

        internal FrameworkElement TemplateRoot
        {
            get { return _templateRoot; }
        }

        public bool ApplyTemplate()
        {
            var t = Template ?? BuiltInTemplate;
            if (t == _applied)
                return false;
            if (_templateRoot != null)
            {
                foreach (var d in new[] { _templateRoot }.Concat(_templateRoot.Descendants()))
                    if (d.Bindings != null)
                        foreach (var b in d.Bindings.Values.ToList())
                            b.Detach();
                RemoveVisualChild(_templateRoot);
            }
            _applied = t;
            _templateRoot = t == null ? null : t.Build(this);
            AddVisualChild(_templateRoot);
            OnApplyTemplate();
            return true;
        }

        internal override void EnsureTemplate()
        {
            ApplyTemplate();
        }

        protected DependencyObject GetTemplateChild(string childName)
        {
            object found = null;
            if (_templateRoot != null && _templateRoot.NameScope != null)
                _templateRoot.NameScope.TryGetValue(childName, out found);
            return found as DependencyObject;
        }

        protected virtual void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
        }

        protected virtual void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
        }

        protected virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Only these three events reach the On... methods; Silverlight's Control also calls
        /// OnMouseMove, OnKeyUp, OnGotFocus and its other handlers, which this stub does not
        /// declare.
        /// </summary>
        internal override void OnRoutedEvent(RoutedEvent routedEvent, RoutedEventArgs args)
        {
            if (routedEvent == MouseLeftButtonDownEvent)
                OnMouseLeftButtonDown((MouseButtonEventArgs)args);
            else if (routedEvent == MouseLeftButtonUpEvent)
                OnMouseLeftButtonUp((MouseButtonEventArgs)args);
            else if (routedEvent == KeyDownEvent)
                OnKeyDown((KeyEventArgs)args);
        }

        /// <summary>A template built in code: the control's own stand-in for Silverlight's built-in look.</summary>
        internal static ControlTemplate CodeTemplate(Func<Control, FrameworkElement> build)
        {
            return new ControlTemplate { Content = new XamlTemplateContent(p => build((Control)p)) };
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(ContentControl), new PropertyMetadata(null, (d, e) => ((ContentControl)d).OnContentChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentControl), null);

        static readonly ControlTemplate Plain = CodeTemplate(c => new ContentPresenter { TemplatedParent = c });

        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public DataTemplate ContentTemplate { get { return (DataTemplate)GetValue(ContentTemplateProperty); } set { SetValue(ContentTemplateProperty, value); } }

        internal override ControlTemplate BuiltInTemplate
        {
            get { return Plain; }
        }

        protected virtual void OnContentChanged(object oldContent, object newContent)
        {
        }
    }

    public class ContentPresenter : FrameworkElement
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(ContentPresenter), new PropertyMetadata(null, (d, e) => ((ContentPresenter)d).Rebuild()));
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentPresenter), new PropertyMetadata(null, (d, e) => ((ContentPresenter)d).Rebuild()));

        UIElement _child;
        bool _bound;

        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public DataTemplate ContentTemplate { get { return (DataTemplate)GetValue(ContentTemplateProperty); } set { SetValue(ContentTemplateProperty, value); } }

        /// <summary>In a content control's template it shows that control's Content unless told otherwise.</summary>
        internal override void EnsureTemplate()
        {
            if (_bound)
                return;
            _bound = true;
            if (!(TemplatedParent is ContentControl))
                return;
            if (ReadLocalValue(ContentProperty) == DependencyProperty.UnsetValue)
                SetBinding(ContentProperty, new Binding("Content") { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) });
            if (ReadLocalValue(ContentTemplateProperty) == DependencyProperty.UnsetValue)
                SetBinding(ContentTemplateProperty, new Binding("ContentTemplate") { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) });
        }

        void Rebuild()
        {
            if (_child != null && _child.VisualParent == this)
                RemoveVisualChild(_child);
            _child = null;
            var content = Content;
            var element = content as UIElement;
            if (element != null)
            {
                ClearValue(DataContextProperty);
                _child = element;
            }
            else
            {
                DataContext = content;
                if (ContentTemplate != null)
                    _child = ContentTemplate.Build(null);
                else if (content != null)
                    _child = new TextBlock { Text = content.ToString() };
            }
            AddVisualChild(_child);
        }
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(UIElement), typeof(UserControl), new PropertyMetadata(null, OnContentChanged));

        public UIElement Content { get { return (UIElement)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }

        static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var u = (UserControl)d;
            u.RemoveVisualChild(e.OldValue as UIElement);
            u.AddVisualChild(e.NewValue as UIElement);
        }
    }

    public sealed class UIElementCollection : Collection<UIElement>
    {
        readonly UIElement _owner;

        internal UIElementCollection(UIElement owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            _owner.AddVisualChild(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _owner.RemoveVisualChild(item);
        }

        protected override void SetItem(int index, UIElement item)
        {
            _owner.RemoveVisualChild(this[index]);
            base.SetItem(index, item);
            _owner.AddVisualChild(item);
        }

        protected override void ClearItems()
        {
            foreach (var item in this.ToList())
                _owner.RemoveVisualChild(item);
            base.ClearItems();
        }
    }

    [ContentProperty("Children")]
    public abstract class Panel : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(Brush), typeof(Panel), null);

        readonly UIElementCollection _children;

        protected Panel()
        {
            _children = new UIElementCollection(this);
        }

        public UIElementCollection Children
        {
            get { return _children; }
        }

        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
    }

    public class StackPanel : Panel
    {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(StackPanel), new PropertyMetadata(Orientation.Vertical));

        public Orientation Orientation { get { return (Orientation)GetValue(OrientationProperty); } set { SetValue(OrientationProperty, value); } }

        protected override Size MeasureOverride(Size availableSize)
        {
            var horizontal = Orientation == Orientation.Horizontal;
            var slot = horizontal ? new Size(double.PositiveInfinity, availableSize.Height) : new Size(availableSize.Width, double.PositiveInfinity);
            double along = 0, across = 0;
            foreach (var c in Children)
            {
                c.Measure(slot);
                along += horizontal ? c.DesiredSize.Width : c.DesiredSize.Height;
                across = Math.Max(across, horizontal ? c.DesiredSize.Height : c.DesiredSize.Width);
            }
            return horizontal ? new Size(along, across) : new Size(across, along);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var horizontal = Orientation == Orientation.Horizontal;
            double at = 0;
            foreach (var c in Children)
            {
                if (horizontal)
                {
                    c.Arrange(new Rect(at, 0, c.DesiredSize.Width, finalSize.Height));
                    at += c.DesiredSize.Width;
                }
                else
                {
                    c.Arrange(new Rect(0, at, finalSize.Width, c.DesiredSize.Height));
                    at += c.DesiredSize.Height;
                }
            }
            return finalSize;
        }
    }

    /// <summary>
    /// Height here, and Width on ColumnDefinition, is a plain property, not a dependency property
    /// as in Silverlight, so it cannot be bound or styled; MinHeight, MaxHeight and ActualHeight
    /// are absent too.
    /// </summary>
    public class RowDefinition : DependencyObject
    {
        public RowDefinition()
        {
            Height = new GridLength(1, GridUnitType.Star);
        }
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition : DependencyObject
    {
        public ColumnDefinition()
        {
            Width = new GridLength(1, GridUnitType.Star);
        }
        public GridLength Width { get; set; }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));

        readonly Collection<RowDefinition> _rows = new Collection<RowDefinition>();
        readonly Collection<ColumnDefinition> _columns = new Collection<ColumnDefinition>();
        double[] _rowSizes, _columnSizes;

        public Collection<RowDefinition> RowDefinitions { get { return _rows; } }
        public Collection<ColumnDefinition> ColumnDefinitions { get { return _columns; } }

        public static int GetRow(UIElement e) { return (int)e.GetValue(RowProperty); }
        /// <summary>
        /// Only Row has a setter here; Silverlight also offers SetColumn, SetRowSpan and
        /// SetColumnSpan.
        /// </summary>
        public static void SetRow(UIElement e, int v) { e.SetValue(RowProperty, v); }
        public static int GetColumn(UIElement e) { return (int)e.GetValue(ColumnProperty); }
        public static int GetRowSpan(UIElement e) { return (int)e.GetValue(RowSpanProperty); }
        public static int GetColumnSpan(UIElement e) { return (int)e.GetValue(ColumnSpanProperty); }

        GridLength[] Lengths(bool rows)
        {
            var list = rows ? _rows.Select(r => r.Height).ToArray() : _columns.Select(c => c.Width).ToArray();
            return list.Length == 0 ? new[] { new GridLength(1, GridUnitType.Star) } : list;
        }

        int Cell(UIElement c, bool rows, out int span)
        {
            var count = rows ? Math.Max(1, _rows.Count) : Math.Max(1, _columns.Count);
            var at = Math.Min(count - 1, Math.Max(0, rows ? GetRow(c) : GetColumn(c)));
            span = Math.Max(1, Math.Min(count - at, rows ? GetRowSpan(c) : GetColumnSpan(c)));
            return at;
        }

        /// <summary>Pixel sizes fixed, Auto sizes from single-span children, stars share what is left.</summary>
        double[] Sizes(bool rows, double available)
        {
            var lengths = Lengths(rows);
            var sizes = new double[lengths.Length];
            for (var i = 0; i < lengths.Length; i++)
                if (lengths[i].GridUnitType == GridUnitType.Pixel)
                    sizes[i] = lengths[i].Value;
            foreach (var c in Children)
            {
                int span;
                var at = Cell(c, rows, out span);
                var want = rows ? c.DesiredSize.Height : c.DesiredSize.Width;
                // Children spanning several rows or columns add nothing to Auto sizes here;
                // Silverlight also grows Auto tracks to fit such children.
                if (span == 1 && (lengths[at].IsAuto || (lengths[at].IsStar && double.IsInfinity(available))))
                    sizes[at] = Math.Max(sizes[at], want);
            }
            if (!double.IsInfinity(available))
            {
                var stars = lengths.Where(l => l.IsStar).Sum(l => l.Value);
                var left = Math.Max(0, available - sizes.Where((s, i) => !lengths[i].IsStar).Sum());
                for (var i = 0; i < lengths.Length; i++)
                    if (lengths[i].IsStar)
                        sizes[i] = stars > 0 ? left * lengths[i].Value / stars : 0;
            }
            return sizes;
        }

        static double Span(double[] sizes, int at, int span)
        {
            return sizes.Skip(at).Take(span).Sum();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var rows = Lengths(true);
            var columns = Lengths(false);
            foreach (var c in Children)
            {
                int rs, cs;
                var r = Cell(c, true, out rs);
                var col = Cell(c, false, out cs);
                var w = Enumerable.Range(col, cs).All(i => columns[i].GridUnitType == GridUnitType.Pixel)
                    ? Enumerable.Range(col, cs).Sum(i => columns[i].Value) : availableSize.Width;
                var h = Enumerable.Range(r, rs).All(i => rows[i].GridUnitType == GridUnitType.Pixel)
                    ? Enumerable.Range(r, rs).Sum(i => rows[i].Value) : availableSize.Height;
                c.Measure(new Size(w, h));
            }
            var sw = Sizes(false, double.PositiveInfinity);
            var sh = Sizes(true, double.PositiveInfinity);
            var size = new Size(sw.Sum(), sh.Sum());
            foreach (var c in Children)
            {
                int rs, cs;
                var r = Cell(c, true, out rs);
                var col = Cell(c, false, out cs);
                size.Width = Math.Max(size.Width, Span(sw, 0, col) + c.DesiredSize.Width);
                size.Height = Math.Max(size.Height, Span(sh, 0, r) + c.DesiredSize.Height);
            }
            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _columnSizes = Sizes(false, finalSize.Width);
            _rowSizes = Sizes(true, finalSize.Height);
            foreach (var c in Children)
            {
                int rs, cs;
                var r = Cell(c, true, out rs);
                var col = Cell(c, false, out cs);
                c.Arrange(new Rect(Span(_columnSizes, 0, col), Span(_rowSizes, 0, r), Span(_columnSizes, col, cs), Span(_rowSizes, r, rs)));
            }
            return finalSize;
        }
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        public static readonly DependencyProperty ChildProperty =
            DependencyProperty.Register("Child", typeof(UIElement), typeof(Border), new PropertyMetadata(null, (d, e) =>
            {
                var b = (Border)d;
                b.RemoveVisualChild(e.OldValue as UIElement);
                b.AddVisualChild(e.NewValue as UIElement);
            }));
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush), typeof(Border), null);
        public static readonly DependencyProperty BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(Border), null);
        public static readonly DependencyProperty BorderThicknessProperty = DependencyProperty.Register("BorderThickness", typeof(Thickness), typeof(Border), null);
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(Border), null);
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(Border), null);

        public UIElement Child { get { return (UIElement)GetValue(ChildProperty); } set { SetValue(ChildProperty, value); } }
        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
        public Brush BorderBrush { get { return (Brush)GetValue(BorderBrushProperty); } set { SetValue(BorderBrushProperty, value); } }
        public Thickness BorderThickness { get { return (Thickness)GetValue(BorderThicknessProperty); } set { SetValue(BorderThicknessProperty, value); } }
        public CornerRadius CornerRadius { get { return (CornerRadius)GetValue(CornerRadiusProperty); } set { SetValue(CornerRadiusProperty, value); } }
        public Thickness Padding { get { return (Thickness)GetValue(PaddingProperty); } set { SetValue(PaddingProperty, value); } }

        Thickness Inset()
        {
            var b = BorderThickness;
            var p = Padding;
            return new Thickness(b.Left + p.Left, b.Top + p.Top, b.Right + p.Right, b.Bottom + p.Bottom);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var t = Inset();
            var size = new Size(t.Left + t.Right, t.Top + t.Bottom);
            if (Child != null)
            {
                Child.Measure(new Size(Math.Max(0, availableSize.Width - size.Width), Math.Max(0, availableSize.Height - size.Height)));
                size.Width += Child.DesiredSize.Width;
                size.Height += Child.DesiredSize.Height;
            }
            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var t = Inset();
            if (Child != null)
                Child.Arrange(new Rect(t.Left, t.Top, Math.Max(0, finalSize.Width - t.Left - t.Right), Math.Max(0, finalSize.Height - t.Top - t.Bottom)));
            return finalSize;
        }
    }

    [ContentProperty("Text")]
    public sealed class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBlock), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(TextBlock), new PropertyMetadata(TextWrapping.NoWrap));

        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        public TextWrapping TextWrapping { get { return (TextWrapping)GetValue(TextWrappingProperty); } set { SetValue(TextWrappingProperty, value); } }

        protected override Size MeasureOverride(Size availableSize)
        {
            return TextSize(Text, TextWrapping == TextWrapping.Wrap ? availableSize.Width : double.PositiveInfinity);
        }

        /// <summary>No fonts here: each character is taken as 7 pixels wide, a line as 16 high.</summary>
        internal static Size TextSize(string text, double width)
        {
            // For example, "Hello" (5 characters) is 35 wide; wrapped to width 20 it becomes 20 by
            // 32, since Math.Ceiling(35 / 20) gives 2 lines. Lines are counted by width alone,
            // without Silverlight's breaks at word boundaries.
            var w = (text ?? string.Empty).Length * 7.0;
            if (w <= width || width <= 0)
                return new Size(w, 16);
            return new Size(width, 16 * Math.Ceiling(w / width));
        }
    }

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextBox), new PropertyMetadata(string.Empty));

        public string Text { get { return (string)GetValue(TextProperty) ?? string.Empty; } set { SetValue(TextProperty, value); } }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (TemplateRoot != null)
                return base.MeasureOverride(availableSize);
            var s = TextBlock.TextSize(Text, double.PositiveInfinity);
            return new Size(s.Width + 8, 22);
        }
    }

    public sealed class Image : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(Image), null);

        public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Images take no space here, as no picture is loaded; Silverlight sizes an Image from
            // its source's pixel size and its Stretch.
            return new Size(0, 0);
        }
    }

    public sealed class ItemCollection : ObservableCollection<object>
    {
    }

    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ItemsControl), new PropertyMetadata(null, (d, e) => ((ItemsControl)d).OnItemsSourceChanged(e.OldValue as IEnumerable)));
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ItemsControl), new PropertyMetadata(null, (d, e) => ((ItemsControl)d).Regenerate()));
        public static readonly DependencyProperty ItemsPanelProperty =
            DependencyProperty.Register("ItemsPanel", typeof(ItemsPanelTemplate), typeof(ItemsControl), null);

        static readonly ControlTemplate Plain = CodeTemplate(c => new ItemsPresenter { TemplatedParent = c });

        readonly ItemCollection _items = new ItemCollection();
        Panel _host;
        IList<object> _view;

        public ItemsControl()
        {
            _items.CollectionChanged += (s, e) =>
            {
                // While ItemsSource is set, changes to Items are silently ignored here;
                // Silverlight throws InvalidOperationException when Items is changed then.
                if (ItemsSource == null)
                    Regenerate();
            };
        }

        public ItemCollection Items { get { return _items; } }
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }
        public ItemsPanelTemplate ItemsPanel { get { return (ItemsPanelTemplate)GetValue(ItemsPanelProperty); } set { SetValue(ItemsPanelProperty, value); } }

        internal override ControlTemplate BuiltInTemplate
        {
            get { return Plain; }
        }

        /// <summary>The items shown: the ItemsSource when set (read once per change, as Silverlight
        /// copies it), else Items.</summary>
        internal IList<object> ItemList()
        {
            return _view ?? (_view = (ItemsSource ?? _items).Cast<object>().ToList());
        }

        void OnItemsSourceChanged(IEnumerable old)
        {
            var oldNotify = old as INotifyCollectionChanged;
            if (oldNotify != null)
                oldNotify.CollectionChanged -= OnSourceCollectionChanged;
            var notify = ItemsSource as INotifyCollectionChanged;
            if (notify != null)
                notify.CollectionChanged += OnSourceCollectionChanged;
            Regenerate();
        }

        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Regenerate();
        }

        internal void AttachHost(Panel host)
        {
            _host = host;
            Regenerate();
        }

        internal IEnumerable<UIElement> Containers()
        {
            return _host == null ? Enumerable.Empty<UIElement>() : _host.Children;
        }

        /// <summary>Builds a container for every item again.</summary>
        internal void Regenerate()
        {
            // Every container is built anew on each change, so any value set on an old container
            // is lost; Silverlight keeps the containers of items that stay.
            _view = null;
            if (_host != null)
            {
                _host.Children.Clear();
                foreach (var item in ItemList())
                {
                    var container = IsItemItsOwnContainerOverride(item) ? (DependencyObject)item : GetContainerForItemOverride();
                    PrepareContainerForItemOverride(container, item);
                    _host.Children.Add((UIElement)container);
                }
            }
            OnItemsChanged();
        }

        internal virtual void OnItemsChanged()
        {
        }

        protected virtual DependencyObject GetContainerForItemOverride()
        {
            return new ContentPresenter();
        }

        protected virtual bool IsItemItsOwnContainerOverride(object item)
        {
            return item is UIElement;
        }

        protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var presenter = element as ContentPresenter;
            if (presenter != null)
            {
                presenter.ContentTemplate = ItemTemplate;
                presenter.Content = item;
                return;
            }
            var cc = element as ContentControl;
            if (cc != null && !ReferenceEquals(cc, item))
            {
                cc.ContentTemplate = ItemTemplate;
                cc.Content = item;
            }
        }
    }

    public sealed class ItemsPresenter : FrameworkElement
    {
        Panel _panel;

        internal override void EnsureTemplate()
        {
            var owner = TemplatedParent as ItemsControl;
            if (_panel != null || owner == null)
                return;
            _panel = (owner.ItemsPanel == null ? null : owner.ItemsPanel.Build(null) as Panel) ?? new StackPanel();
            AddVisualChild(_panel);
            owner.AttachHost(_panel);
        }
    }

    public class ListBoxItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ListBoxItem), new PropertyMetadata(false));

        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }

        internal Selector Owner;
        internal object Item;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (e.Handled || Owner == null)
                return;
            e.Handled = true;
            Owner.SelectedItem = Item;
        }
    }

    public class ListBox : Selector
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ListBoxItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var li = (ListBoxItem)element;
            li.Owner = this;
            li.Item = item;
            li.IsSelected = Equals(item, SelectedItem);
        }
    }

    /// <summary>
    /// TabItem derives from ListBoxItem here, and TabControl from ListBox, so tab selection runs
    /// through Selector; in Silverlight TabItem derives from ContentControl and TabControl from
    /// ItemsControl.
    /// </summary>
    public class TabItem : ListBoxItem
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(TabItem), null);

        static readonly ControlTemplate Plain = CodeTemplate(c =>
        {
            var header = new ContentPresenter();
            header.SetBinding(ContentPresenter.ContentProperty, new Binding("Header") { Source = c });
            return header;
        });

        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }

        internal override ControlTemplate BuiltInTemplate
        {
            get { return Plain; }
        }
    }

    /// <summary>Its items are TabItems; the selected one's Content shows below the headers.</summary>
    public class TabControl : ListBox
    {
        /// <summary>
        /// Headers always sit in a row above the content here; Silverlight's TabControl can also
        /// place them left, right or below through TabStripPlacement.
        /// </summary>
        static readonly ControlTemplate Plain = CodeTemplate(c =>
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            var headers = new ItemsPresenter { TemplatedParent = c };
            var content = new ContentPresenter();
            Grid.SetRow(content, 1);
            grid.Children.Add(headers);
            grid.Children.Add(content);
            ((TabControl)c)._content = content;
            ((TabControl)c).ShowSelected();
            return grid;
        });

        ContentPresenter _content;

        public TabControl()
        {
            ItemsPanel = new ItemsPanelTemplate { Content = new XamlTemplateContent(p => new StackPanel { Orientation = Orientation.Horizontal }) };
        }

        internal override ControlTemplate BuiltInTemplate
        {
            get { return Plain; }
        }

        public object SelectedContent
        {
            get
            {
                var tab = SelectedItem as TabItem;
                return tab == null ? null : tab.Content;
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TabItem;
        }

        internal override void OnItemsChanged()
        {
            base.OnItemsChanged();
            if (SelectedIndex < 0 && ItemList().Count > 0)
                SelectedIndex = 0;
        }

        internal override void OnSelected()
        {
            base.OnSelected();
            ShowSelected();
        }

        void ShowSelected()
        {
            if (_content != null)
                _content.Content = SelectedContent;
        }
    }
}
