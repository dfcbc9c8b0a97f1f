// Stand-in for Silverlight 5: the dependency property system (values in three layers - local,
// style, theme - then the inherited value, then the default; change callbacks; bindings).
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Threading;

namespace System.Windows
{
    /// <summary>
    /// Mimics the Silverlight dependency property system. Register stores each property in a static
    /// table keyed by owner type and name, and Find walks up through the base types, running each
    /// class constructor first so that their static registrations exist. A value is read from the
    /// local layer, then the style layer, then the theme layer, then from InheritanceParent for
    /// inheriting properties, then the default. SetLayer and ClearLayer compare the effective value
    /// before and after a write, and only on a difference do they call OnPropertyChanged, then the
    /// metadata callback, then ValueChanged.
    /// </summary>
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) : this(defaultValue, null) { }
        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) : this(null, propertyChangedCallback) { }
        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue;
            PropertyChangedCallback = propertyChangedCallback;
        }
        public object DefaultValue { get; private set; }
        public PropertyChangedCallback PropertyChangedCallback { get; private set; }
    }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        internal DependencyPropertyChangedEventArgs(DependencyProperty p, object o, object n)
        {
            Property = p;
            OldValue = o;
            NewValue = n;
        }
        public DependencyProperty Property { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public sealed class DependencyProperty
    {
        public static readonly object UnsetValue = new object();
        static readonly Dictionary<Type, Dictionary<string, DependencyProperty>> Registry = new Dictionary<Type, Dictionary<string, DependencyProperty>>();

        internal string Name;
        internal Type PropertyType;
        internal Type OwnerType;
        internal PropertyMetadata Metadata;
        internal bool Inherits;
        internal bool AffectsLayout = true;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            var dp = new DependencyProperty { Name = name, PropertyType = propertyType, OwnerType = ownerType, Metadata = typeMetadata };
            lock (Registry)
            {
                Dictionary<string, DependencyProperty> byName;
                if (!Registry.TryGetValue(ownerType, out byName))
                    Registry[ownerType] = byName = new Dictionary<string, DependencyProperty>();
                byName[name] = dp;
            }
            return dp;
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Register(name, propertyType, ownerType, defaultMetadata);
        }

        /// <summary>The property of this name declared by the type or one of its bases.</summary>
        internal static DependencyProperty Find(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                lock (Registry)
                {
                    Dictionary<string, DependencyProperty> byName;
                    DependencyProperty dp;
                    if (Registry.TryGetValue(t, out byName) && byName.TryGetValue(name, out dp))
                        return dp;
                }
            }
            return null;
        }

        internal object DefaultValue
        {
            get
            {
                var v = Metadata == null ? null : Metadata.DefaultValue;
                if (v == null && PropertyType.IsValueType && Nullable.GetUnderlyingType(PropertyType) == null)
                    v = Activator.CreateInstance(PropertyType);
                return v;
            }
        }

        public override string ToString()
        {
            return OwnerType.Name + "." + Name;
        }
    }

    internal enum ValueLayer { Local, Style, Theme }

    public class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object>[] _layers = new Dictionary<DependencyProperty, object>[3];
        internal Dictionary<DependencyProperty, BindingExpression> Bindings;
        /// <summary>Raised after any property of this object changes (bindings listen to it).</summary>
        internal event Action<DependencyProperty> ValueChanged;
        /// <summary>The control whose template created this object.</summary>
        internal DependencyObject TemplatedParent;
        readonly Dispatcher _dispatcher = Deployment.Current.Dispatcher;

        /// <summary>The UI thread's dispatcher of the app this object was made in.</summary>
        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
        }

        public bool CheckAccess()
        {
            return Dispatcher.CheckAccess();
        }

        public object GetValue(DependencyProperty dp)
        {
            for (var i = 0; i < _layers.Length; i++)
            {
                object v;
                if (_layers[i] != null && _layers[i].TryGetValue(dp, out v))
                    return v;
            }
            if (dp.Inherits)
            {
                var parent = InheritanceParent;
                if (parent != null)
                    return parent.GetValue(dp);
            }
            return dp.DefaultValue;
        }

        public object ReadLocalValue(DependencyProperty dp)
        {
            object v;
            // For a bound property this stub returns the stored value. Silverlight would return
            // the BindingExpression instead.
            return _layers[0] != null && _layers[0].TryGetValue(dp, out v) ? v : DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// This stub does no thread check. Silverlight throws UnauthorizedAccessException when this
        /// is called off the UI thread.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            BindingExpression b;
            if (Bindings != null && Bindings.TryGetValue(dp, out b))
            {
                if (b.ParentBinding.Mode == BindingMode.TwoWay)
                {
                    SetLayer(dp, value, ValueLayer.Local);
                    b.UpdateSource();
                    return;
                }
                // A one-way binding is replaced by the value set in code, as in Silverlight.
                b.Detach();
                Bindings.Remove(dp);
            }
            SetLayer(dp, value, ValueLayer.Local);
        }

        public void ClearValue(DependencyProperty dp)
        {
            BindingExpression b;
            if (Bindings != null && Bindings.TryGetValue(dp, out b))
            {
                b.Detach();
                Bindings.Remove(dp);
            }
            ClearLayer(dp, ValueLayer.Local);
        }

        internal void SetLayer(DependencyProperty dp, object value, ValueLayer layer)
        {
            var old = GetValue(dp);
            var dict = _layers[(int)layer] ?? (_layers[(int)layer] = new Dictionary<DependencyProperty, object>());
            dict[dp] = value;
            Changed(dp, old);
        }

        internal void ClearLayer(DependencyProperty dp, ValueLayer layer)
        {
            var dict = _layers[(int)layer];
            if (dict == null || !dict.ContainsKey(dp))
                return;
            var old = GetValue(dp);
            dict.Remove(dp);
            Changed(dp, old);
        }

        internal void ClearAllOfLayer(ValueLayer layer)
        {
            var dict = _layers[(int)layer];
            if (dict == null)
                return;
            foreach (var dp in new List<DependencyProperty>(dict.Keys))
                ClearLayer(dp, layer);
        }

        internal void Changed(DependencyProperty dp, object old)
        {
            var now = GetValue(dp);
            if (Equals(old, now))
                return;
            var args = new DependencyPropertyChangedEventArgs(dp, old, now);
            OnPropertyChanged(args);
            if (dp.Metadata != null && dp.Metadata.PropertyChangedCallback != null)
                dp.Metadata.PropertyChangedCallback(this, args);
            var h = ValueChanged;
            if (h != null)
                h(dp);
        }

        /// <summary>The parent an inherited value comes from.</summary>
        internal virtual DependencyObject InheritanceParent
        {
            get { return null; }
        }

        internal virtual void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        internal void SetBindingExpression(DependencyProperty dp, Binding binding)
        {
            if (Bindings == null)
                Bindings = new Dictionary<DependencyProperty, BindingExpression>();
            BindingExpression old;
            if (Bindings.TryGetValue(dp, out old))
                old.Detach();
            var expr = new BindingExpression(this, dp, binding);
            Bindings[dp] = expr;
            expr.Refresh();
        }

        /// <summary>Re-reads every binding whose source depends on where this object stands.</summary>
        internal void RefreshBindings()
        {
            if (Bindings == null)
                return;
            foreach (var b in new List<BindingExpression>(Bindings.Values))
                b.Refresh();
        }

        internal static PropertyInfo ClrProperty(Type type, string name)
        {
            try
            {
                return type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            }
            catch (AmbiguousMatchException)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (p != null)
                        return p;
                }
                return null;
            }
        }
    }
}
