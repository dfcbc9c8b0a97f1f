// Stand-in for Silverlight 5: selection, buttons, toggles, ranges and popups.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace System.Windows.Controls.Primitives
{
    public abstract class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(Selector), new PropertyMetadata(-1, (d, e) => ((Selector)d).OnIndexChanged()));
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(Selector), new PropertyMetadata(null, (d, e) => ((Selector)d).OnItemChanged()));

        bool _syncing;
        object _selected;

        public int SelectedIndex { get { return (int)GetValue(SelectedIndexProperty); } set { SetValue(SelectedIndexProperty, value); } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        public event SelectionChangedEventHandler SelectionChanged;

        void OnIndexChanged()
        {
            if (_syncing)
                return;
            var items = ItemList();
            var i = SelectedIndex;
            Select(i >= 0 && i < items.Count ? items[i] : null);
        }

        void OnItemChanged()
        {
            if (_syncing)
                return;
            Select(SelectedItem);
        }

        /// <summary>An item that is not (yet) among the items stays selected with index -1.</summary>
        void Select(object item)
        {
            var old = _selected;
            var index = item == null ? -1 : ItemList().IndexOf(item);
            _selected = item;
            _syncing = true;
            try
            {
                if (SelectedIndex != index)
                    SetValue(SelectedIndexProperty, index);
                if (!Equals(SelectedItem, item))
                    SetValue(SelectedItemProperty, item);
            }
            finally
            {
                _syncing = false;
            }
            foreach (var li in Containers().OfType<ListBoxItem>())
                li.IsSelected = item != null && Equals(li.Item, item);
            if (Equals(old, item) || (item != null && index < 0))
                return;
            OnSelected();
            var h = SelectionChanged;
            if (h != null)
                h(this, new SelectionChangedEventArgs(old == null ? new List<object>() : new List<object> { old },
                                                       item == null ? new List<object>() : new List<object> { item }) { OriginalSource = this });
        }

        internal virtual void OnSelected()
        {
        }

        internal override void OnItemsChanged()
        {
            var items = ItemList();
            if (_selected == null)
                return;
            var index = items.IndexOf(_selected);
            if (index >= 0)
            {
                _syncing = true;
                SetValue(SelectedIndexProperty, index);
                _syncing = false;
                foreach (var li in Containers().OfType<ListBoxItem>())
                    li.IsSelected = Equals(li.Item, _selected);
            }
            else if (SelectedIndex >= 0)
                Select(null);
        }
    }

    public abstract class ButtonBase : ContentControl
    {
        bool _pressed;

        public event RoutedEventHandler Click;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (e.Handled || !IsEnabled)
                return;
            e.Handled = true;
            _pressed = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (e.Handled || !_pressed)
                return;
            e.Handled = true;
            _pressed = false;
            OnClick();
        }

        /// <summary>
        /// A click comes only from a mouse release after a press on this button; Silverlight's
        /// ButtonBase also clicks from the keyboard (Space, Enter) and honours ClickMode.
        /// </summary>
        protected virtual void OnClick()
        {
            var h = Click;
            if (h != null)
                h(this, new RoutedEventArgs { OriginalSource = this });
        }
    }

    public class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton), new PropertyMetadata(false));

        public bool? IsChecked { get { return (bool?)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
        protected override void OnClick()
        {
            // This stub toggles only between true and false, and null becomes true; Silverlight's
            // ToggleButton also passes through null when IsThreeState is set, and raises Checked
            // and Unchecked.
            IsChecked = IsChecked != true;
            base.OnClick();
        }
    }

    public abstract class RangeBase : Control
    {
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(RangeBase), new PropertyMetadata(0.0));
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(RangeBase), new PropertyMetadata(1.0));
        /// <summary>
        /// Value is not coerced into Minimum..Maximum and raises no ValueChanged in this stub,
        /// unlike Silverlight's RangeBase.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(RangeBase), new PropertyMetadata(0.0));

        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
        public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
    }

    /// <summary>Not in the visual tree's layout: its child is laid out over the window at its offsets
    /// (from where the popup stands, when it stands in a tree).</summary>
    [Markup.ContentProperty("Child")]
    public sealed class Popup : FrameworkElement
    {
        public static readonly DependencyProperty ChildProperty =
            DependencyProperty.Register("Child", typeof(UIElement), typeof(Popup), new PropertyMetadata(null, (d, e) =>
            {
                var p = (Popup)d;
                p.RemoveVisualChild(e.OldValue as UIElement);
                p.AddVisualChild(e.NewValue as UIElement);
            }));
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(Popup), new PropertyMetadata(false, (d, e) =>
            {
                var p = (Popup)d;
                if ((bool)e.NewValue)
                    Layout.Overlays.Add(p);
                else
                    Layout.Overlays.Remove(p);
                p.TreeChanged();
            }));
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(Popup), new PropertyMetadata(0.0));
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", typeof(double), typeof(Popup), new PropertyMetadata(0.0));

        public UIElement Child { get { return (UIElement)GetValue(ChildProperty); } set { SetValue(ChildProperty, value); } }
        public bool IsOpen { get { return (bool)GetValue(IsOpenProperty); } set { SetValue(IsOpenProperty, value); } }
        public double HorizontalOffset { get { return (double)GetValue(HorizontalOffsetProperty); } set { SetValue(HorizontalOffsetProperty, value); } }
        public double VerticalOffset { get { return (double)GetValue(VerticalOffsetProperty); } set { SetValue(VerticalOffsetProperty, value); } }

        protected override Size MeasureOverride(Size availableSize)
        {
            return new Size(0, 0);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            return finalSize;
        }

        internal void LayoutChild()
        {
            var child = Child;
            if (child == null)
                return;
            child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            child.Arrange(new Rect(HorizontalOffset, VerticalOffset, child.DesiredSize.Width, child.DesiredSize.Height));
        }
    }
}

namespace System.Windows.Controls
{
    using System.Windows.Controls.Primitives;

    public class Button : ButtonBase
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    public class Slider : RangeBase
    {
        public Slider()
        {
            Maximum = 10;
        }

        /// <summary>The thumb takes the press; the base marks it handled.</summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A press changes nothing here; Silverlight's Slider moves Value by LargeChange when
            // the track is pressed and follows a dragged thumb.
            e.Handled = true;
        }
    }

    /// <summary>A dialog over the window; setting DialogResult closes it.</summary>
    public class ChildWindow : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(ChildWindow), null);

        bool? _dialogResult;

        public object Title { get { return GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }

        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                _dialogResult = value;
                Close();
            }
        }

        public event EventHandler Closed;

        public void Show()
        {
            if (Layout.Overlays.Contains(this))
                return;
            Layout.Overlays.Add(this);
            TreeChanged();
            Layout.Invalidate();
            OnOpened();
        }

        /// <summary>
        /// This stub raises no cancellable Closing event before Closed, unlike Silverlight's
        /// ChildWindow.
        /// </summary>
        public void Close()
        {
            if (!Layout.Overlays.Remove(this))
                return;
            TreeChanged();
            Layout.Invalidate();
            OnClosed(EventArgs.Empty);
        }

        protected virtual void OnOpened()
        {
        }

        protected virtual void OnClosed(EventArgs e)
        {
            var h = Closed;
            if (h != null)
                h(this, e);
        }
    }
}
