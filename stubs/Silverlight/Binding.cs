// Stand-in for Silverlight 5: data binding - one-way and two-way, a dotted path from the
// DataContext, a Source, an ElementName or the templated parent, with converters.
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Markup;

namespace System.Windows.Data
{
    public enum BindingMode { OneWay = 1, OneTime = 2, TwoWay = 3 }
    public enum RelativeSourceMode { TemplatedParent = 1, Self = 2 }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class RelativeSource
    {
        public RelativeSource()
        {
        }

        public RelativeSource(RelativeSourceMode mode)
        {
            Mode = mode;
        }

        public RelativeSourceMode Mode { get; set; }
    }

    public class Binding
    {
        public Binding()
        {
            Mode = BindingMode.OneWay;
        }

        public Binding(string path) : this()
        {
            Path = new PropertyPath(path);
        }

        public PropertyPath Path { get; set; }
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
        public string ElementName { get; set; }
        public RelativeSource RelativeSource { get; set; }
    }

    /// <summary>Follows the path from the source, listening at each step, and writes the target.</summary>
    public class BindingExpression
    {
        readonly DependencyObject _target;
        readonly DependencyProperty _property;
        readonly List<Action> _unhook = new List<Action>();
        object _leaf;
        PropertyInfo _leafProperty;
        bool _detached;

        internal BindingExpression(DependencyObject target, DependencyProperty property, Binding binding)
        {
            _target = target;
            _property = property;
            ParentBinding = binding;
        }

        public Binding ParentBinding { get; private set; }

        internal void Detach()
        {
            _detached = true;
            Unhook();
        }

        void Unhook()
        {
            foreach (var u in _unhook)
                u();
            _unhook.Clear();
        }

        object Source()
        {
            var b = ParentBinding;
            if (b.Source != null)
                return b.Source;
            var fe = _target as FrameworkElement;
            if (b.ElementName != null)
                return fe == null ? null : fe.FindName(b.ElementName);
            if (b.RelativeSource != null)
                return b.RelativeSource.Mode == RelativeSourceMode.Self ? _target : _target.TemplatedParent;
            if (fe == null)
                return null;
            // A binding on DataContext itself reads the parent's.
            if (_property == FrameworkElement.DataContextProperty)
                return fe.VisualParent == null ? null : fe.VisualParent.GetValue(FrameworkElement.DataContextProperty);
            return fe.DataContext;
        }

        /// <summary>Reads the source again and writes the target.</summary>
        internal void Refresh()
        {
            if (_detached)
                return;
            Unhook();
            _leaf = null;
            _leafProperty = null;
            var value = Source();
            // Unresolved (no source, or a step missing) leaves the target at its default.
            var resolved = value != null;
            var steps = ParentBinding.Path == null ? new string[0] : ParentBinding.Path.Steps;
            for (var i = 0; i < steps.Length && resolved; i++)
            {
                if (value == null)
                {
                    resolved = false;
                    break;
                }
                // Change notifications are hooked whatever the Mode, so a OneTime binding keeps
                // following its source here, unlike Silverlight, which reads a OneTime source
                // once.
                Listen(value, steps[i]);
                var p = DependencyObject.ClrProperty(value.GetType(), steps[i]);
                if (p == null)
                {
                    resolved = false;
                    break;
                }
                _leaf = value;
                _leafProperty = p;
                value = p.GetValue(value, null);
            }
            object result;
            if (!resolved)
                result = _property.DefaultValue;
            else if (ParentBinding.Converter != null)
                result = ParentBinding.Converter.Convert(value, _property.PropertyType, ParentBinding.ConverterParameter, CultureInfo.CurrentCulture);
            else
                result = XamlLoader.ConvertValue(value, _property.PropertyType);
            if (result == DependencyProperty.UnsetValue)
                result = _property.DefaultValue;
            _target.SetLayer(_property, result, ValueLayer.Local);
        }

        void Listen(object source, string name)
        {
            var npc = source as INotifyPropertyChanged;
            if (npc != null)
            {
                PropertyChangedEventHandler h = (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                        Refresh();
                };
                npc.PropertyChanged += h;
                _unhook.Add(() => npc.PropertyChanged -= h);
            }
            var d = source as DependencyObject;
            var dp = d == null ? null : DependencyProperty.Find(d.GetType(), name);
            if (dp != null)
            {
                Action<DependencyProperty> h = changed =>
                {
                    if (changed == dp)
                        Refresh();
                };
                d.ValueChanged += h;
                _unhook.Add(() => d.ValueChanged -= h);
            }
        }

        /// <summary>Writes the target's value back to the source (two-way bindings).</summary>
        public void UpdateSource()
        {
            if (_leaf == null || _leafProperty == null || !_leafProperty.CanWrite)
                return;
            var value = _target.GetValue(_property);
            if (ParentBinding.Converter != null)
                value = ParentBinding.Converter.ConvertBack(value, _leafProperty.PropertyType, ParentBinding.ConverterParameter, CultureInfo.CurrentCulture);
            else
                value = XamlLoader.ConvertValue(value, _leafProperty.PropertyType);
            if (value == DependencyProperty.UnsetValue)
                return;
            _leafProperty.SetValue(_leaf, value, null);
        }
    }
}

namespace System.Windows
{
    public sealed class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path ?? string.Empty;
            // Only dotted names are understood: a Silverlight path with an indexer such as
            // Items[0] or an attached property such as (Grid.Row) is cut at its dots into plain
            // names here.
            Steps = Path == string.Empty || Path == "." ? new string[0] : Path.Split('.');
        }

        public string Path { get; private set; }
        internal string[] Steps { get; private set; }
    }
}
