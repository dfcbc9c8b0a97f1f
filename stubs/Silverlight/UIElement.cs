// Stand-in for Silverlight 5: UIElement and FrameworkElement - the visual tree, routed events
// that bubble through parents, a simple measure/arrange layout, names, resources, styles and the
// inherited DataContext.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    /// <summary>
    /// TransformToVisual here uses only the layout offsets summed up the parent chain and leaves
    /// out every RenderTransform, so a scaled, rotated or moved element reports its untransformed
    /// position; Silverlight's TransformToVisual includes the render transforms of the element and
    /// its ancestors.
    /// </summary>
    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty IsHitTestVisibleProperty =
            DependencyProperty.Register("IsHitTestVisible", typeof(bool), typeof(UIElement), new PropertyMetadata(true));
        public static readonly DependencyProperty RenderTransformProperty =
            DependencyProperty.Register("RenderTransform", typeof(Transform), typeof(UIElement), null);
        public static readonly DependencyProperty RenderTransformOriginProperty =
            DependencyProperty.Register("RenderTransformOrigin", typeof(Point), typeof(UIElement), null);

        public static readonly RoutedEvent MouseLeftButtonDownEvent = new RoutedEvent("MouseLeftButtonDown");
        public static readonly RoutedEvent MouseLeftButtonUpEvent = new RoutedEvent("MouseLeftButtonUp");
        public static readonly RoutedEvent KeyDownEvent = new RoutedEvent("KeyDown");

        internal UIElement VisualParent;
        internal readonly List<UIElement> VisualChildren = new List<UIElement>();
        /// <summary>Offset from the visual parent (or from the window, for an overlay's root).</summary>
        internal Point VisualOffset;
        Dictionary<RoutedEvent, List<KeyValuePair<Delegate, bool>>> _handlers;

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public bool IsHitTestVisible
        {
            get { return (bool)GetValue(IsHitTestVisibleProperty); }
            set { SetValue(IsHitTestVisibleProperty, value); }
        }

        public Transform RenderTransform
        {
            get { return (Transform)GetValue(RenderTransformProperty); }
            set { SetValue(RenderTransformProperty, value); }
        }

        public Point RenderTransformOrigin
        {
            get { return (Point)GetValue(RenderTransformOriginProperty); }
            set { SetValue(RenderTransformOriginProperty, value); }
        }

        #region Visual tree

        internal override DependencyObject InheritanceParent
        {
            get { return VisualParent; }
        }

        internal void AddVisualChild(UIElement child)
        {
            if (child == null)
                return;
            if (child.VisualParent != null)
                child.VisualParent.RemoveVisualChild(child);
            child.VisualParent = this;
            VisualChildren.Add(child);
            child.TreeChanged();
            Layout.Invalidate();
        }

        internal void RemoveVisualChild(UIElement child)
        {
            if (child == null || !VisualChildren.Remove(child))
                return;
            child.VisualParent = null;
            child.TreeChanged();
            Layout.Invalidate();
        }

        /// <summary>Where this element stands changed: inherited values and bindings are read again.</summary>
        internal void TreeChanged()
        {
            RefreshBindings();
            var fe = this as FrameworkElement;
            if (fe != null && !fe.InLiveTree())
                fe.IsLoaded = false;
            foreach (var c in VisualChildren.ToList())
                c.TreeChanged();
        }

        internal IEnumerable<UIElement> Descendants()
        {
            foreach (var c in VisualChildren)
            {
                yield return c;
                foreach (var d in c.Descendants())
                    yield return d;
            }
        }

        #endregion

        #region Layout

        public Size DesiredSize { get; private set; }
        public Size RenderSize { get; internal set; }

        public void Measure(Size availableSize)
        {
            if (Visibility == Visibility.Collapsed)
            {
                DesiredSize = new Size(0, 0);
                return;
            }
            DesiredSize = MeasureCore(availableSize);
        }

        public void Arrange(Rect finalRect)
        {
            if (Visibility == Visibility.Collapsed)
            {
                RenderSize = new Size(0, 0);
                VisualOffset = new Point(finalRect.X, finalRect.Y);
                return;
            }
            ArrangeCore(finalRect);
        }

        internal virtual Size MeasureCore(Size availableSize)
        {
            return new Size(0, 0);
        }

        internal virtual void ArrangeCore(Rect finalRect)
        {
            VisualOffset = new Point(finalRect.X, finalRect.Y);
            RenderSize = new Size(finalRect.Width, finalRect.Height);
        }

        /// <summary>This element's top-left corner in the window's coordinates.</summary>
        internal Point RootOffset()
        {
            double x = 0, y = 0;
            for (var e = this; e != null; e = e.VisualParent)
            {
                x += e.VisualOffset.X;
                y += e.VisualOffset.Y;
            }
            return new Point(x, y);
        }

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            // The result is always a plain translation by the difference of the two window offsets
            // (for example, an element at (30, 40) against one at (10, 10) gives X = 20, Y = 30),
            // never the composed GeneralTransform Silverlight returns when render transforms are
            // present.
            var me = RootOffset();
            var other = visual == null ? new Point() : visual.RootOffset();
            return new TranslateTransform { X = me.X - other.X, Y = me.Y - other.Y };
        }

        #endregion

        #region Routed events

        public event MouseButtonEventHandler MouseLeftButtonDown
        {
            add { AddHandler(MouseLeftButtonDownEvent, value, false); }
            remove { RemoveHandler(MouseLeftButtonDownEvent, value); }
        }

        public event MouseButtonEventHandler MouseLeftButtonUp
        {
            add { AddHandler(MouseLeftButtonUpEvent, value, false); }
            remove { RemoveHandler(MouseLeftButtonUpEvent, value); }
        }

        public event KeyEventHandler KeyDown
        {
            add { AddHandler(KeyDownEvent, value, false); }
            remove { RemoveHandler(KeyDownEvent, value); }
        }

        public void AddHandler(RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            if (_handlers == null)
                _handlers = new Dictionary<RoutedEvent, List<KeyValuePair<Delegate, bool>>>();
            List<KeyValuePair<Delegate, bool>> list;
            if (!_handlers.TryGetValue(routedEvent, out list))
                _handlers[routedEvent] = list = new List<KeyValuePair<Delegate, bool>>();
            list.Add(new KeyValuePair<Delegate, bool>(handler, handledEventsToo));
        }

        public void RemoveHandler(RoutedEvent routedEvent, Delegate handler)
        {
            List<KeyValuePair<Delegate, bool>> list;
            if (_handlers == null || !_handlers.TryGetValue(routedEvent, out list))
                return;
            var i = list.FindLastIndex(p => p.Key.Equals(handler));
            if (i >= 0)
                list.RemoveAt(i);
        }

        /// <summary>Raises the event on the source and bubbles it through the visual parents.</summary>
        internal static void Raise(UIElement source, RoutedEvent routedEvent, RoutedEventArgs args)
        {
            args.OriginalSource = source;
            for (var e = source; e != null; e = e.VisualParent)
            {
                if (!IsHandled(args))
                    e.OnRoutedEvent(routedEvent, args);
                List<KeyValuePair<Delegate, bool>> list;
                if (e._handlers == null || !e._handlers.TryGetValue(routedEvent, out list))
                    continue;
                foreach (var h in list.ToList())
                {
                    if (IsHandled(args) && !h.Value)
                        continue;
                    try
                    {
                        h.Key.DynamicInvoke(e, args);
                    }
                    catch (Reflection.TargetInvocationException ex)
                    {
                        Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            }
        }

        static bool IsHandled(RoutedEventArgs args)
        {
            var m = args as MouseButtonEventArgs;
            if (m != null)
                return m.Handled;
            var k = args as KeyEventArgs;
            return k != null && k.Handled;
        }

        /// <summary>The class handler, run before the instance handlers (Control's OnXxx methods)
        /// while the event is not handled.</summary>
        internal virtual void OnRoutedEvent(RoutedEvent routedEvent, RoutedEventArgs args)
        {
        }

        #endregion

        internal override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.AffectsLayout)
                Layout.Invalidate();
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty WidthProperty = Register("Width", typeof(double), double.NaN);
        public static readonly DependencyProperty HeightProperty = Register("Height", typeof(double), double.NaN);
        public static readonly DependencyProperty MarginProperty = Register("Margin", typeof(Thickness), null);
        public static readonly DependencyProperty HorizontalAlignmentProperty = Register("HorizontalAlignment", typeof(HorizontalAlignment), HorizontalAlignment.Stretch);
        public static readonly DependencyProperty VerticalAlignmentProperty = Register("VerticalAlignment", typeof(VerticalAlignment), VerticalAlignment.Stretch);
        public static readonly DependencyProperty NameProperty = Register("Name", typeof(string), string.Empty);
        public static readonly DependencyProperty StyleProperty = Register("Style", typeof(Style), null);
        public static readonly DependencyProperty DataContextProperty = Register("DataContext", typeof(object), null);

        static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(FrameworkElement), new PropertyMetadata(defaultValue));
        }

        static FrameworkElement()
        {
            DataContextProperty.Inherits = true;
            DataContextProperty.AffectsLayout = false;
        }

        ResourceDictionary _resources;
        bool _implicitStyleDone;
        /// <summary>The names of the XAML (or template instance) that this element is the root of.</summary>
        internal Dictionary<string, object> NameScope;
        internal bool IsLoaded;

        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
        public double Height { get { return (double)GetValue(HeightProperty); } set { SetValue(HeightProperty, value); } }
        public Thickness Margin { get { return (Thickness)GetValue(MarginProperty); } set { SetValue(MarginProperty, value); } }
        public HorizontalAlignment HorizontalAlignment { get { return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); } set { SetValue(HorizontalAlignmentProperty, value); } }
        public VerticalAlignment VerticalAlignment { get { return (VerticalAlignment)GetValue(VerticalAlignmentProperty); } set { SetValue(VerticalAlignmentProperty, value); } }
        public string Name { get { return (string)GetValue(NameProperty); } set { SetValue(NameProperty, value); } }
        public Style Style { get { return (Style)GetValue(StyleProperty); } set { SetValue(StyleProperty, value); } }
        public object DataContext { get { return GetValue(DataContextProperty); } set { SetValue(DataContextProperty, value); } }

        public double ActualWidth
        {
            get { return RenderSize.Width; }
        }

        public double ActualHeight
        {
            get { return RenderSize.Height; }
        }

        /// <summary>
        /// Parent here is simply the visual parent, so an element built from a template or placed
        /// by a presenter reports that container; in Silverlight, Parent is the logical parent, and
        /// it can be null or different for such elements.
        /// </summary>
        public DependencyObject Parent
        {
            get { return VisualParent; }
        }

        public ResourceDictionary Resources
        {
            get { return _resources ?? (_resources = new ResourceDictionary()); }
            set { _resources = value; }
        }

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            // This lookup climbs every visual ancestor and returns the first match from any name
            // scope on the way, so a template part can find names from the page around it;
            // Silverlight's FindName searches only the XAML namescope the element belongs to.
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                var fe = e as FrameworkElement;
                object found;
                if (fe != null && fe.NameScope != null && fe.NameScope.TryGetValue(name, out found))
                    return found;
            }
            return null;
        }

        public BindingExpression SetBinding(DependencyProperty dp, Binding binding)
        {
            SetBindingExpression(dp, binding);
            return Bindings[dp];
        }

        public virtual void OnApplyTemplate()
        {
        }

        /// <summary>A resource by key: this element's and its parents' resources, then the application's.</summary>
        internal object FindResource(object key)
        {
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                var fe = e as FrameworkElement;
                object v;
                if (fe != null && fe._resources != null && fe._resources.TryFind(key, out v))
                    return v;
            }
            object app;
            if (Application.Current != null && Application.Current.Resources.TryFind(key, out app))
                return app;
            return null;
        }

        internal override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == StyleProperty)
            {
                ClearAllOfLayer(ValueLayer.Style);
                var style = e.NewValue as Style;
                if (style != null)
                    style.ApplyTo(this, ValueLayer.Style);
            }
            else if (e.Property == DataContextProperty)
            {
                foreach (var d in Descendants().ToList())
                    d.RefreshBindings();
            }
        }

        /// <summary>An implicit style (a resource keyed by this element's type) applies once it is in a tree.</summary>
        internal void EnsureImplicitStyle()
        {
            if (_implicitStyleDone || ReadLocalValue(StyleProperty) != DependencyProperty.UnsetValue)
                return;
            var style = FindResource(GetType()) as Style;
            if (style == null)
                return;
            _implicitStyleDone = true;
            style.ApplyTo(this, ValueLayer.Style);
        }

        internal virtual void EnsureTemplate()
        {
        }

        internal bool InLiveTree()
        {
            UIElement top = this;
            while (top.VisualParent != null)
                top = top.VisualParent;
            return Layout.IsRoot(top);
        }

        internal void RaiseLoaded()
        {
            IsLoaded = true;
            var h = Loaded;
            if (h != null)
                h(this, new RoutedEventArgs { OriginalSource = this });
        }

        #region Layout

        internal override Size MeasureCore(Size availableSize)
        {
            EnsureImplicitStyle();
            EnsureTemplate();
            var m = Margin;
            var inner = new Size(Math.Max(0, availableSize.Width - m.Left - m.Right), Math.Max(0, availableSize.Height - m.Top - m.Bottom));
            if (!double.IsNaN(Width))
                inner.Width = Width;
            if (!double.IsNaN(Height))
                inner.Height = Height;
            var desired = MeasureOverride(inner);
            if (!double.IsNaN(Width))
                desired.Width = Width;
            if (!double.IsNaN(Height))
                desired.Height = Height;
            desired.Width = Math.Max(0, Math.Min(desired.Width + m.Left + m.Right, availableSize.Width));
            desired.Height = Math.Max(0, Math.Min(desired.Height + m.Top + m.Bottom, availableSize.Height));
            return desired;
        }

        internal override void ArrangeCore(Rect finalRect)
        {
            var m = Margin;
            var slotW = Math.Max(0, finalRect.Width - m.Left - m.Right);
            var slotH = Math.Max(0, finalRect.Height - m.Top - m.Bottom);
            var w = !double.IsNaN(Width) ? Width
                : HorizontalAlignment == HorizontalAlignment.Stretch ? slotW
                : Math.Min(slotW, Math.Max(0, DesiredSize.Width - m.Left - m.Right));
            var h = !double.IsNaN(Height) ? Height
                : VerticalAlignment == VerticalAlignment.Stretch ? slotH
                : Math.Min(slotH, Math.Max(0, DesiredSize.Height - m.Top - m.Bottom));
            var size = new Size(w, h);
            // The offset is placed before ArrangeOverride, so an override that asks where it is
            // (TransformToVisual) already gets this pass's answer.
            Place(finalRect, m, slotW, slotH, size);
            var arranged = ArrangeOverride(size);
            if (arranged.Width != size.Width || arranged.Height != size.Height)
                Place(finalRect, m, slotW, slotH, arranged);
            RenderSize = arranged;
        }

        void Place(Rect slot, Thickness m, double slotW, double slotH, Size size)
        {
            var x = slot.X + m.Left;
            var y = slot.Y + m.Top;
            if (HorizontalAlignment == HorizontalAlignment.Center || (HorizontalAlignment == HorizontalAlignment.Stretch && size.Width < slotW))
                x += (slotW - size.Width) / 2;
            else if (HorizontalAlignment == HorizontalAlignment.Right)
                x += slotW - size.Width;
            if (VerticalAlignment == VerticalAlignment.Center || (VerticalAlignment == VerticalAlignment.Stretch && size.Height < slotH))
                y += (slotH - size.Height) / 2;
            else if (VerticalAlignment == VerticalAlignment.Bottom)
                y += slotH - size.Height;
            VisualOffset = new Point(x, y);
        }

        protected virtual Size MeasureOverride(Size availableSize)
        {
            var size = new Size(0, 0);
            foreach (var c in VisualChildren)
            {
                c.Measure(availableSize);
                size.Width = Math.Max(size.Width, c.DesiredSize.Width);
                size.Height = Math.Max(size.Height, c.DesiredSize.Height);
            }
            return size;
        }

        protected virtual Size ArrangeOverride(Size finalSize)
        {
            foreach (var c in VisualChildren)
                c.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return finalSize;
        }

        #endregion
    }
}
