// Stand-in for Silverlight 5: the XAML reader - elements, attributes, property elements, content
// properties, x:Name/x:Key, events wired to the x:Class root, attached properties, {Binding},
// {StaticResource}, {TemplateBinding}, {RelativeSource}, {x:Null}, styles and deferred templates.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }
        public string Name { get; private set; }
    }

    public static class XamlReader
    {
        public static object Load(string xaml)
        {
            return XamlLoader.Load(xaml, null);
        }
    }

    /// <summary>A template's XAML (or a builder in code) and the resources and root it was read with.</summary>
    internal sealed class XamlTemplateContent
    {
        readonly Func<DependencyObject, FrameworkElement> _factory;
        readonly XElement _element;
        readonly List<object> _scopes;
        readonly object _component;

        internal XamlTemplateContent(Func<DependencyObject, FrameworkElement> factory)
        {
            _factory = factory;
        }

        internal XamlTemplateContent(XElement element, List<object> scopes, object component)
        {
            _element = element;
            _scopes = scopes;
            _component = component;
        }

        internal FrameworkElement Build(DependencyObject templatedParent)
        {
            if (_factory != null)
                return _factory(templatedParent);
            if (_element == null)
                return null;
            var loader = new XamlLoader(_component, templatedParent, _scopes);
            var root = loader.Create(_element, false) as FrameworkElement;
            if (root != null)
                root.NameScope = loader.Names;
            return root;
        }
    }

    internal sealed class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] Presentation = { "http://schemas.microsoft.com/winfx/2006/xaml/presentation", "http://schemas.microsoft.com/client/2007" };
        static readonly string[] PresentationNamespaces =
        {
            "System.Windows.Controls", "System.Windows", "System.Windows.Controls.Primitives", "System.Windows.Shapes",
            "System.Windows.Media", "System.Windows.Media.Animation", "System.Windows.Media.Imaging",
            "System.Windows.Navigation", "System.Windows.Data", "System.Windows.Input"
        };
        static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();

        readonly object _component;
        readonly DependencyObject _templatedParent;
        /// <summary>Objects whose resources a {StaticResource} sees, innermost last.</summary>
        readonly List<object> _scopes;
        readonly Stack<object> _parents = new Stack<object>();
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        internal XamlLoader(object component, DependencyObject templatedParent, List<object> scopes)
        {
            _component = component;
            _templatedParent = templatedParent;
            _scopes = scopes == null ? new List<object>() : new List<object>(scopes);
        }

        /// <summary>Reads the XAML; with a component, the root element's content goes into it.</summary>
        internal static object Load(string xaml, object component)
        {
            var doc = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
            var loader = new XamlLoader(component, null, null);
            var root = loader.Create(doc.Root, true);
            var fe = root as FrameworkElement;
            if (fe != null)
                fe.NameScope = loader.Names;
            return root;
        }

        static Exception Error(XObject at, string message)
        {
            var li = (IXmlLineInfo)at;
            return new XamlParseException(string.Format("{0} [Line: {1} Position: {2}]", message, li.LineNumber, li.LinePosition));
        }

        #region Types

        internal Type ResolveType(XName name, XObject at)
        {
            var key = name.ToString();
            lock (TypeCache)
            {
                Type cached;
                if (TypeCache.TryGetValue(key, out cached))
                    return cached;
            }
            Type type = null;
            var ns = name.NamespaceName;
            if (Presentation.Contains(ns))
            {
                var asm = typeof(UIElement).Assembly;
                type = PresentationNamespaces.Select(n => asm.GetType(n + "." + name.LocalName)).FirstOrDefault(t => t != null);
            }
            else if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                var parts = ns.Substring(14).Split(';');
                var full = parts[0] + "." + name.LocalName;
                var named = parts.Skip(1).Where(p => p.StartsWith("assembly=")).Select(p => Application.FindAssembly(p.Substring(9))).FirstOrDefault();
                type = named == null ? null : named.GetType(full);
                if (type == null)
                    type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(full)).FirstOrDefault(t => t != null);
            }
            if (type == null)
                throw Error(at, "Unknown type " + name);
            lock (TypeCache)
                TypeCache[key] = type;
            return type;
        }

        Type ResolveTypeName(string text, XElement at)
        {
            var colon = text.IndexOf(':');
            var ns = colon < 0 ? at.GetDefaultNamespace() : at.GetNamespaceOfPrefix(text.Substring(0, colon));
            return ResolveType(ns + text.Substring(colon + 1), at);
        }

        static string ContentPropertyOf(Type type)
        {
            var a = (ContentPropertyAttribute)type.GetCustomAttributes(typeof(ContentPropertyAttribute), true).FirstOrDefault();
            return a == null ? null : a.Name;
        }

        #endregion

        #region Elements

        internal object Create(XElement e, bool isRoot)
        {
            var type = ResolveType(e.Name, e);
            if (type == typeof(string) || type.IsPrimitive)
                return ConvertString(e.Value, type, e);
            var obj = isRoot && _component != null ? _component : Activator.CreateInstance(type, true);
            type = obj.GetType();
            var d = obj as DependencyObject;
            if (d != null && _templatedParent != null)
                d.TemplatedParent = _templatedParent;

            var name = (string)e.Attribute(X + "Name") ?? (string)e.Attribute("Name");
            if (name != null)
            {
                var fe = obj as FrameworkElement;
                if (fe != null)
                    fe.Name = name;
                Names[name] = obj;
            }

            _parents.Push(obj);
            try
            {
                // A Setter's Property is read before its Value, whatever their order.
                foreach (var a in e.Attributes().OrderBy(a => a.Name.LocalName == "Property" ? 0 : 1))
                    SetAttribute(obj, type, a, e);

                var template = obj as FrameworkTemplate;
                if (template != null)
                {
                    var content = e.Elements().FirstOrDefault(c => !c.Name.LocalName.Contains("."));
                    template.Content = content == null ? null : new XamlTemplateContent(content, _scopes.ToList(), _component);
                    return obj;
                }

                _scopes.Add(obj);
                try
                {
                    foreach (var node in e.Nodes())
                    {
                        var child = node as XElement;
                        if (child != null)
                        {
                            if (child.Name.LocalName.Contains("."))
                                SetPropertyElement(obj, type, child);
                            else
                                AddContent(obj, type, child);
                        }
                        else
                        {
                            var text = node as XText;
                            if (text != null && !string.IsNullOrWhiteSpace(text.Value))
                                SetMember(obj, type, ContentPropertyOf(type), new[] { (object)text.Value.Trim() }, new[] { (XElement)null }, e);
                        }
                    }
                }
                finally
                {
                    _scopes.RemoveAt(_scopes.Count - 1);
                }
            }
            finally
            {
                _parents.Pop();
            }
            return obj;
        }

        void AddContent(object obj, Type type, XElement child)
        {
            var dict = obj as ResourceDictionary;
            if (dict != null)
            {
                AddResource(dict, child);
                return;
            }
            var content = ContentPropertyOf(type);
            if (content == null)
                throw Error(child, type.Name + " has no content property");
            SetMember(obj, type, content, null, new[] { child }, child);
        }

        void AddResource(ResourceDictionary dict, XElement child)
        {
            var value = Create(child, false);
            var key = (object)(string)child.Attribute(X + "Key") ?? (string)child.Attribute(X + "Name");
            if (key == null && value is Style)
                key = ((Style)value).TargetType;
            if (key == null)
                throw Error(child, "A resource needs an x:Key");
            dict[key] = value;
        }

        void SetPropertyElement(object obj, Type type, XElement pe)
        {
            var local = pe.Name.LocalName;
            var dot = local.IndexOf('.');
            var owner = ResolveType(pe.Name.Namespace + local.Substring(0, dot), pe);
            var prop = local.Substring(dot + 1);
            if (!owner.IsAssignableFrom(type))
            {
                var dp = DependencyProperty.Find(owner, prop);
                if (dp == null)
                    throw Error(pe, "Unknown property " + local);
                ((DependencyObject)obj).SetValue(dp, Create(pe.Elements().First(), false));
                return;
            }
            SetMember(obj, type, prop, null, pe.Elements().ToArray(), pe);
        }

        /// <summary>Sets a property from child elements (or values): a collection or dictionary the
        /// property holds gets them added; otherwise the property takes the single value.</summary>
        void SetMember(object obj, Type type, string member, object[] values, XElement[] elements, XElement at)
        {
            if (member == null)
                throw Error(at, type.Name + " takes no content");
            var clr = DependencyObject.ClrProperty(type, member);
            var dp = DependencyProperty.Find(type, member);
            if (clr == null && dp == null)
                throw Error(at, "Unknown property " + type.Name + "." + member);
            var propertyType = clr != null ? clr.PropertyType : dp.PropertyType;
            var current = clr != null ? clr.GetValue(obj, null) : ((DependencyObject)obj).GetValue(dp);

            var dict = current as ResourceDictionary;
            if (dict != null && elements.All(c => c != null) && !(elements.Length == 1 && ResolveType(elements[0].Name, elements[0]) == typeof(ResourceDictionary)))
            {
                foreach (var c in elements)
                    AddResource(dict, c);
                return;
            }
            var list = current as IList;
            var single = elements.Length == 1 && (values == null || values.Length == 1);
            if (list != null && !(single && clr != null && clr.CanWrite && !typeof(IList).IsAssignableFrom(ElementType(elements, values, 0))))
            {
                for (var i = 0; i < elements.Length; i++)
                    list.Add(values != null ? values[i] : Create(elements[i], false));
                return;
            }
            var value = values != null ? values[0] : Create(elements[0], false);
            var s = value as string;
            if (s != null && propertyType != typeof(string) && propertyType != typeof(object))
                value = ConvertString(s, propertyType, at);
            Assign(obj, clr, dp, value);
        }

        Type ElementType(XElement[] elements, object[] values, int i)
        {
            if (values != null)
                return values[i] == null ? typeof(object) : values[i].GetType();
            return ResolveType(elements[i].Name, elements[i]);
        }

        static void Assign(object obj, PropertyInfo clr, DependencyProperty dp, object value)
        {
            var d = obj as DependencyObject;
            if (dp != null && d != null)
                d.SetValue(dp, value);
            else
                clr.SetValue(obj, value, null);
        }

        void SetAttribute(object obj, Type type, XAttribute a, XElement e)
        {
            if (a.IsNamespaceDeclaration || a.Name.Namespace == X || a.Name.LocalName == "Name" && a.Name.Namespace == XNamespace.None)
                return;
            // Any attribute in a non-default namespace with no dot in its name is dropped,
            // whatever its namespace; Silverlight ignores such attributes only when their prefix
            // is listed in mc:Ignorable and otherwise reports an unknown attribute.
            if (a.Name.Namespace != XNamespace.None && !a.Name.LocalName.Contains("."))
                return; // design-time and markup-compatibility attributes
            var local = a.Name.LocalName;
            var dot = local.IndexOf('.');
            if (dot > 0)
            {
                var ns = a.Name.Namespace == XNamespace.None ? e.GetDefaultNamespace() : a.Name.Namespace;
                var owner = ResolveType(ns + local.Substring(0, dot), a);
                var attached = DependencyProperty.Find(owner, local.Substring(dot + 1));
                if (attached == null)
                    throw Error(a, "Unknown attached property " + local);
                SetValue(obj, null, attached, a.Value, e);
                return;
            }

            var setter = obj as Setter;
            if (setter != null && local == "Property")
            {
                setter.Property = SetterProperty(a.Value, e);
                return;
            }
            if (setter != null && local == "Value")
            {
                var v = Markup(a.Value, e);
                setter.Value = v is string && setter.Property != null ? ConvertString((string)v, setter.Property.PropertyType, e) : v;
                return;
            }
            if ((obj is Style || obj is ControlTemplate) && local == "TargetType")
            {
                DependencyObject.ClrProperty(type, "TargetType").SetValue(obj, ResolveTypeName(a.Value, e), null);
                return;
            }

            var ev = type.GetEvent(local);
            if (ev != null)
            {
                WireEvent(obj, ev, a);
                return;
            }
            var clr = DependencyObject.ClrProperty(type, local);
            var dp = DependencyProperty.Find(type, local);
            if (clr == null && dp == null)
                throw Error(a, "Unknown property " + type.Name + "." + local);
            SetValue(obj, clr, dp, a.Value, e);
        }

        void WireEvent(object obj, EventInfo ev, XAttribute a)
        {
            // Without a component, as with XamlReader.Load, event attributes are silently skipped
            // here; Silverlight's XamlReader.Load rejects XAML that contains event handler
            // attributes with a parse error.
            if (_component == null)
                return;
            var method = _component.GetType().GetMethod(a.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                throw Error(a, "No handler " + a.Value + " on " + _component.GetType().Name);
            ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, _component, method));
        }

        DependencyProperty SetterProperty(string text, XElement e)
        {
            var dot = text.IndexOf('.');
            if (dot > 0)
                return DependencyProperty.Find(ResolveTypeName(text.Substring(0, dot), e), text.Substring(dot + 1));
            var style = _parents.OfType<Style>().FirstOrDefault();
            var target = style == null ? null : style.TargetType;
            var dp = target == null ? null : DependencyProperty.Find(target, text);
            if (dp == null)
                throw Error(e, "Unknown setter property " + text);
            return dp;
        }

        void SetValue(object obj, PropertyInfo clr, DependencyProperty dp, string text, XElement e)
        {
            var value = Markup(text, e);
            var binding = value as Binding;
            if (binding != null)
            {
                if (dp == null || !(obj is DependencyObject))
                    throw Error(e, "A binding needs a dependency property");
                ((DependencyObject)obj).SetBindingExpression(dp, binding);
                return;
            }
            var propertyType = dp != null ? dp.PropertyType : clr.PropertyType;
            if (value is string)
                value = ConvertString((string)value, propertyType, e);
            Assign(obj, clr, dp, value);
        }

        #endregion

        #region Markup extensions

        /// <summary>The value of an attribute: a markup extension's result, or the text itself.</summary>
        object Markup(string text, XElement e)
        {
            if (!text.StartsWith("{"))
                return text;
            if (text.StartsWith("{}"))
                return text.Substring(2);
            var pos = 0;
            return Evaluate(ParseExtension(text, ref pos), e);
        }

        sealed class Extension
        {
            public string Name;
            public readonly List<object> Positional = new List<object>();
            public readonly Dictionary<string, object> Named = new Dictionary<string, object>();
        }

        static Extension ParseExtension(string s, ref int pos)
        {
            pos++; // '{'
            var ext = new Extension();
            var start = pos;
            while (pos < s.Length && !char.IsWhiteSpace(s[pos]) && s[pos] != '}')
                pos++;
            ext.Name = s.Substring(start, pos - start);
            while (pos < s.Length && s[pos] != '}')
            {
                while (pos < s.Length && (char.IsWhiteSpace(s[pos]) || s[pos] == ','))
                    pos++;
                if (pos >= s.Length || s[pos] == '}')
                    break;
                string key = null;
                var value = ParseArgument(s, ref pos);
                if (pos < s.Length && s[pos] == '=')
                {
                    key = ((string)value).Trim();
                    pos++;
                    value = ParseArgument(s, ref pos);
                }
                if (key == null)
                    ext.Positional.Add(value);
                else
                    ext.Named[key] = value;
            }
            pos++; // '}'
            return ext;
        }

        static object ParseArgument(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                pos++;
            if (pos < s.Length && s[pos] == '{')
                return ParseExtension(s, ref pos);
            var sb = new StringBuilder();
            var quote = pos < s.Length && s[pos] == '\'';
            if (quote)
                pos++;
            while (pos < s.Length && (quote ? s[pos] != '\'' : s[pos] != ',' && s[pos] != '=' && s[pos] != '}'))
                sb.Append(s[pos++]);
            if (quote)
                pos++;
            return quote ? sb.ToString() : sb.ToString().Trim();
        }

        object Evaluate(object arg, XElement e)
        {
            var ext = arg as Extension;
            if (ext == null)
                return arg;
            var name = ext.Name.Contains(':') ? ext.Name.Substring(ext.Name.IndexOf(':') + 1) : ext.Name;
            var first = ext.Positional.Count > 0 ? Evaluate(ext.Positional[0], e) : null;
            switch (name)
            {
                case "Null":
                    return null;
                case "Type":
                    return ResolveTypeName((string)first, e);
                case "StaticResource":
                    return FindStatic((string)first, e);
                case "RelativeSource":
                    return new RelativeSource((RelativeSourceMode)Enum.Parse(typeof(RelativeSourceMode), (string)first));
                case "TemplateBinding":
                    return new Binding((string)first) { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) };
                case "Binding":
                    var b = new Binding((string)first);
                    foreach (var p in ext.Named)
                    {
                        var v = Evaluate(p.Value, e);
                        switch (p.Key)
                        {
                            case "Path": b.Path = new PropertyPath((string)v); break;
                            case "Mode": b.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), (string)v); break;
                            case "Converter": b.Converter = (IValueConverter)v; break;
                            case "ConverterParameter": b.ConverterParameter = v; break;
                            case "Source": b.Source = v; break;
                            case "ElementName": b.ElementName = (string)v; break;
                            case "RelativeSource": b.RelativeSource = (RelativeSource)v; break;
                            // Only the settings listed above are accepted, so StringFormat,
                            // FallbackValue, TargetNullValue, UpdateSourceTrigger,
                            // ValidatesOnExceptions or NotifyOnValidationError in a {Binding}
                            // raise a parse error here, while Silverlight's Binding markup
                            // extension accepts them.
                            default: throw Error(e, "Unknown binding setting " + p.Key);
                        }
                    }
                    return b;
            }
            throw Error(e, "Unknown markup extension " + ext.Name);
        }

        object FindStatic(string key, XElement e)
        {
            for (var i = _scopes.Count - 1; i >= 0; i--)
            {
                object v;
                var fe = _scopes[i] as FrameworkElement;
                var dict = fe != null ? fe.Resources : _scopes[i] as ResourceDictionary;
                var app = _scopes[i] as Application;
                if (app != null)
                    dict = app.Resources;
                if (dict != null && dict.TryFind(key, out v))
                    return v;
            }
            var parent = _templatedParent as FrameworkElement;
            if (parent != null)
            {
                var v = parent.FindResource(key);
                if (v != null)
                    return v;
            }
            object found;
            if (Application.Current != null && Application.Current.Resources.TryFind(key, out found))
                return found;
            throw Error(e, "Cannot find a resource named " + key);
        }

        #endregion

        #region Conversion

        /// <summary>A binding's value made fit for the target type, or UnsetValue.</summary>
        internal static object ConvertValue(object value, Type type)
        {
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? DependencyProperty.UnsetValue : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            try
            {
                var s = value as string;
                if (s != null)
                    return ConvertString(s, type, null);
                var target = Nullable.GetUnderlyingType(type) ?? type;
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target) && !target.IsEnum)
                    return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
            }
            return DependencyProperty.UnsetValue;
        }

        static double[] Numbers(string s)
        {
            return s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        }

        internal static object ConvertString(string s, Type type, XElement at)
        {
            var inner = Nullable.GetUnderlyingType(type);
            if (inner != null)
                type = inner;
            if (type == typeof(string) || type == typeof(object))
                return s;
            if (type.IsEnum)
                return Enum.Parse(type, s.Trim(), true);
            if (type == typeof(double))
            {
                var t = s.Trim();
                return t == "Auto" ? double.NaN : double.Parse(t, CultureInfo.InvariantCulture);
            }
            if (type == typeof(bool))
                return bool.Parse(s.Trim());
            if (type == typeof(Thickness))
            {
                var n = Numbers(s);
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(CornerRadius))
            {
                var n = Numbers(s);
                return n.Length == 1 ? new CornerRadius(n[0]) : new CornerRadius(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(GridLength))
            {
                var t = s.Trim();
                if (t == "Auto")
                    return GridLength.Auto;
                if (t.EndsWith("*"))
                    return new GridLength(t == "*" ? 1 : double.Parse(t.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star);
                return new GridLength(double.Parse(t, CultureInfo.InvariantCulture));
            }
            if (type == typeof(Point))
            {
                var n = Numbers(s);
                return new Point(n[0], n[1]);
            }
            if (type == typeof(Color))
                return Color.Parse(s);
            if (type == typeof(Brush))
                return new SolidColorBrush(Color.Parse(s));
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(s, CultureInfo.InvariantCulture);
            // Duration is read only as a TimeSpan, so "Automatic" and "Forever" fail to parse
            // here, unlike Silverlight, which maps them to Duration.Automatic and
            // Duration.Forever.
            if (type == typeof(Duration))
                return new Duration(TimeSpan.Parse(s, CultureInfo.InvariantCulture));
            // RepeatBehavior accepts only "Forever" or an iteration count such as "3x";
            // Silverlight also reads a time span such as "0:0:4" as a repeat duration, which this
            // stub tries to parse as a number and fails.
            if (type == typeof(RepeatBehavior))
                return s.Trim() == "Forever" ? RepeatBehavior.Forever : new RepeatBehavior(double.Parse(s.TrimEnd('x'), CultureInfo.InvariantCulture));
            if (type == typeof(Uri))
                return new Uri(s, UriKind.RelativeOrAbsolute);
            if (type == typeof(ImageSource))
                return new BitmapImage(new Uri(s, UriKind.RelativeOrAbsolute));
            if (type == typeof(PropertyPath))
                return new PropertyPath(s);
            if (type == typeof(Type) && at != null)
                return new XamlLoader(null, null, null).ResolveTypeName(s, at);
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        #endregion
    }

    /// <summary>
    /// The line and position appear only inside the message text here; Silverlight's
    /// XamlParseException also exposes them as LineNumber and LinePosition properties, which this
    /// stub does not have.
    /// </summary>
    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message)
        {
        }
    }
}
