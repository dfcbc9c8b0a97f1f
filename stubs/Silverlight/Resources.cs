// Stand-in for Silverlight 5: resource dictionaries, styles and templates (a template keeps its
// XAML and builds a new tree each time it is applied).
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Markup;

namespace System.Windows
{
    public class ResourceDictionary : DependencyObject, IDictionary<object, object>
    {
        readonly Dictionary<object, object> _items = new Dictionary<object, object>();
        readonly List<ResourceDictionary> _merged = new List<ResourceDictionary>();

        public IList<ResourceDictionary> MergedDictionaries
        {
            get { return _merged; }
        }

        /// <summary>Reads through the merged dictionaries too; a missing key gives null.</summary>
        public object this[object key]
        {
            get
            {
                object v;
                return TryFind(key, out v) ? v : null;
            }
            set { _items[key] = value; }
        }

        internal bool TryFind(object key, out object value)
        {
            if (_items.TryGetValue(key, out value))
                return true;
            for (var i = _merged.Count - 1; i >= 0; i--)
                if (_merged[i].TryFind(key, out value))
                    return true;
            return false;
        }

        public void Add(object key, object value)
        {
            _items.Add(key, value);
        }

        public bool Contains(object key)
        {
            return _items.ContainsKey(key);
        }

        /// <summary>Removes this dictionary's own entries; the merged dictionaries stay, as in Silverlight.</summary>
        public void Clear()
        {
            _items.Clear();
        }

        public bool Remove(object key)
        {
            return _items.Remove(key);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool TryGetValue(object key, out object value)
        {
            return TryFind(key, out value);
        }

        bool IDictionary<object, object>.ContainsKey(object key) { return _items.ContainsKey(key); }
        ICollection<object> IDictionary<object, object>.Keys { get { return _items.Keys; } }
        ICollection<object> IDictionary<object, object>.Values { get { return _items.Values; } }
        bool ICollection<KeyValuePair<object, object>>.IsReadOnly { get { return false; } }
        void ICollection<KeyValuePair<object, object>>.Add(KeyValuePair<object, object> item) { Add(item.Key, item.Value); }
        bool ICollection<KeyValuePair<object, object>>.Contains(KeyValuePair<object, object> item) { return ((ICollection<KeyValuePair<object, object>>)_items).Contains(item); }
        void ICollection<KeyValuePair<object, object>>.CopyTo(KeyValuePair<object, object>[] array, int arrayIndex) { ((ICollection<KeyValuePair<object, object>>)_items).CopyTo(array, arrayIndex); }
        bool ICollection<KeyValuePair<object, object>>.Remove(KeyValuePair<object, object> item) { return _items.Remove(item.Key); }
        IEnumerator<KeyValuePair<object, object>> IEnumerable<KeyValuePair<object, object>>.GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public abstract class SetterBase : DependencyObject
    {
    }

    public sealed class SetterBaseCollection : Collection<SetterBase>
    {
    }

    public sealed class Setter : SetterBase
    {
        public Setter()
        {
        }

        public Setter(DependencyProperty property, object value)
        {
            Property = property;
            Value = value;
        }

        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty("Setters")]
    public sealed class Style : DependencyObject
    {
        readonly SetterBaseCollection _setters = new SetterBaseCollection();

        public Style()
        {
        }

        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; set; }
        public Style BasedOn { get; set; }

        public SetterBaseCollection Setters
        {
            get { return _setters; }
        }

        /// <summary>
        /// This stub never checks TargetType; Silverlight refuses a style whose TargetType does not
        /// match the element's type.
        /// </summary>
        internal void ApplyTo(DependencyObject target, ValueLayer layer)
        {
            if (BasedOn != null)
                BasedOn.ApplyTo(target, layer);
            foreach (var s in _setters.OfType<Setter>())
                if (s.Property != null)
                    target.SetLayer(s.Property, s.Value, layer);
        }
    }

    /// <summary>Keeps its XAML; each application builds a new tree with its own names.</summary>
    public abstract class FrameworkTemplate : DependencyObject
    {
        internal XamlTemplateContent Content;

        internal FrameworkElement Build(DependencyObject templatedParent)
        {
            return Content == null ? null : Content.Build(templatedParent);
        }
    }

    public sealed class ControlTemplate : FrameworkTemplate
    {
        public Type TargetType { get; set; }
    }

    public class DataTemplate : FrameworkTemplate
    {
    }

    public sealed class ItemsPanelTemplate : FrameworkTemplate
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TemplatePartAttribute : Attribute
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }
}
