// Stands in for the Silverlight SDK's markup compiler: for each .xaml with x:Class it emits the
// partial class with the root element as base type, one field per x:Name and InitializeComponent(),
// which loads the XAML with Application.LoadComponent and then finds the named objects.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Text;

namespace Markup
{
    [Generator(LanguageNames.CSharp)]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string SdkNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk";

        private static readonly HashSet<string> PresentationXmlns = new HashSet<string>
        {
            "http://schemas.microsoft.com/winfx/2006/xaml/presentation",
            "http://schemas.microsoft.com/client/2007",
        };

        private static readonly string[] PresentationClrNamespaces =
        {
            "System.Windows.Controls",
            "System.Windows",
            "System.Windows.Controls.Primitives",
            "System.Windows.Shapes",
            "System.Windows.Media",
            "System.Windows.Media.Animation",
            "System.Windows.Media.Imaging",
            "System.Windows.Navigation",
            "System.Windows.Documents",
            "System.Windows.Data",
            "System.Windows.Input",
        };

        private static readonly string[] SdkClrNamespaces =
        {
            "System.Windows.Controls",
            "System.Windows.Navigation",
            "System.Windows.Controls.Primitives",
            "System.Windows.Data",
        };

        // Names inside these belong to a template's or a style's own namescope, not the class's.
        private static readonly HashSet<string> ScopeElements = new HashSet<string>
        {
            "ControlTemplate", "DataTemplate", "ItemsPanelTemplate", "HierarchicalDataTemplate", "Style", "Setter",
        };

        private static readonly DiagnosticDescriptor BadXml = new DiagnosticDescriptor(
            "SLX001", "Invalid XAML", "{0} is not well-formed XML: {1}",
            "Markup", DiagnosticSeverity.Error, true);

        private static readonly DiagnosticDescriptor UnknownType = new DiagnosticDescriptor(
            "SLX002", "Unknown XAML type", "{0}: the type of element <{1}> cannot be found",
            "Markup", DiagnosticSeverity.Error, true);

        private static readonly DiagnosticDescriptor BadName = new DiagnosticDescriptor(
            "SLX003", "Invalid x:Name", "{0}: x:Name \"{1}\" is not a valid field name or is used twice",
            "Markup", DiagnosticSeverity.Error, true);

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider
                .Where(t => t.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Combine(context.AnalyzerConfigOptionsProvider)
                .Select((pair, ct) =>
                {
                    string resourcePath;
                    if (!pair.Right.GetOptions(pair.Left).TryGetValue("build_metadata.AdditionalFiles.ResourcePath", out resourcePath)
                        || string.IsNullOrEmpty(resourcePath))
                    {
                        resourcePath = Path.GetFileName(pair.Left.Path);
                    }
                    var text = pair.Left.GetText(ct);
                    return (Path: pair.Left.Path, ResourcePath: resourcePath.Replace('\\', '/'), Text: text == null ? "" : text.ToString());
                });
            var assemblyName = context.AnalyzerConfigOptionsProvider.Select((options, ct) =>
            {
                string name;
                return options.GlobalOptions.TryGetValue("build_property.AssemblyName", out name) ? name : null;
            });
            context.RegisterSourceOutput(files.Combine(assemblyName).Combine(context.CompilationProvider), (spc, input) =>
            {
                var file = input.Left.Left;
                var assembly = string.IsNullOrEmpty(input.Left.Right) ? input.Right.AssemblyName : input.Left.Right;
                Generate(spc, input.Right, file.Path, file.ResourcePath, file.Text, assembly);
            });
        }

        private static void Generate(SourceProductionContext spc, Compilation compilation, string path, string resourcePath, string text, string assembly)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(text, LoadOptions.SetLineInfo);
            }
            catch (XmlException e)
            {
                spc.ReportDiagnostic(Diagnostic.Create(BadXml, At(path, e.LineNumber, e.LinePosition), resourcePath, e.Message));
                return;
            }
            var root = document.Root;
            var classAttribute = root.Attribute(XName.Get("Class", XamlNamespace));
            if (classAttribute == null)
            {
                return;
            }
            var baseType = Resolve(compilation, root);
            if (baseType == null)
            {
                spc.ReportDiagnostic(Diagnostic.Create(UnknownType, At(path, root), resourcePath, root.Name.LocalName));
                return;
            }

            var fields = new List<KeyValuePair<string, ITypeSymbol>>();
            if (HasFindName(baseType) && !DerivesFrom(baseType, "System.Windows.Application"))
            {
                var seen = new HashSet<string>();
                CollectNames(spc, compilation, path, resourcePath, root, fields, seen);
            }

            var className = classAttribute.Value.Trim();
            var dot = className.LastIndexOf('.');
            var ns = dot < 0 ? null : className.Substring(0, dot);
            className = className.Substring(dot + 1);

            var source = new StringBuilder();
            var indent = ns == null ? "" : "    ";
            source.AppendLine("// <auto-generated />");
            source.AppendLine("// Made from " + resourcePath + " by the stand-in for the Silverlight SDK's markup compiler.");
            source.AppendLine();
            if (ns != null)
            {
                source.AppendLine("namespace " + ns);
                source.AppendLine("{");
            }
            source.AppendLine(indent + "partial class " + className + " : " + Qualified(baseType));
            source.AppendLine(indent + "{");
            foreach (var field in fields)
            {
                source.AppendLine(indent + "    internal " + Qualified(field.Value) + " " + Identifier(field.Key) + ";");
                source.AppendLine();
            }
            source.AppendLine(indent + "    private bool _contentLoaded;");
            source.AppendLine();
            source.AppendLine(indent + "    /// <summary>");
            source.AppendLine(indent + "    /// InitializeComponent");
            source.AppendLine(indent + "    /// </summary>");
            source.AppendLine(indent + "    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]");
            source.AppendLine(indent + "    public void InitializeComponent()");
            source.AppendLine(indent + "    {");
            source.AppendLine(indent + "        if (_contentLoaded)");
            source.AppendLine(indent + "        {");
            source.AppendLine(indent + "            return;");
            source.AppendLine(indent + "        }");
            source.AppendLine(indent + "        _contentLoaded = true;");
            var uri = SymbolDisplay.FormatLiteral("/" + assembly + ";component/" + resourcePath, true);
            source.AppendLine(indent + "        global::System.Windows.Application.LoadComponent(this, new global::System.Uri(" + uri + ", global::System.UriKind.Relative));");
            foreach (var field in fields)
            {
                source.AppendLine(indent + "        this." + Identifier(field.Key) + " = ((" + Qualified(field.Value) + ")(this.FindName("
                    + SymbolDisplay.FormatLiteral(field.Key, true) + ")));");
            }
            source.AppendLine(indent + "    }");
            source.AppendLine(indent + "}");
            if (ns != null)
            {
                source.AppendLine("}");
            }
            spc.AddSource(HintName(resourcePath), SourceText.From(source.ToString(), Encoding.UTF8));
        }

        private static void CollectNames(SourceProductionContext spc, Compilation compilation, string path, string resourcePath,
            XElement parent, List<KeyValuePair<string, ITypeSymbol>> fields, HashSet<string> seen)
        {
            foreach (var element in parent.Elements())
            {
                if (element.Name.LocalName.IndexOf('.') >= 0)
                {
                    // A property element (<Grid.RowDefinitions>) is no object: look at what it holds.
                    CollectNames(spc, compilation, path, resourcePath, element, fields, seen);
                    continue;
                }
                var type = Resolve(compilation, element);
                if (ScopeElements.Contains(element.Name.LocalName)
                    || (type != null && (DerivesFrom(type, "System.Windows.FrameworkTemplate") || DerivesFrom(type, "System.Windows.Style"))))
                {
                    continue;
                }
                var name = element.Attribute(XName.Get("Name", XamlNamespace));
                if (name != null)
                {
                    if (type == null)
                    {
                        spc.ReportDiagnostic(Diagnostic.Create(UnknownType, At(path, element), resourcePath, element.Name.LocalName));
                    }
                    else if (!SyntaxFacts.IsValidIdentifier(name.Value) || !seen.Add(name.Value))
                    {
                        spc.ReportDiagnostic(Diagnostic.Create(BadName, At(path, element), resourcePath, name.Value));
                    }
                    else
                    {
                        fields.Add(new KeyValuePair<string, ITypeSymbol>(name.Value, type));
                    }
                }
                CollectNames(spc, compilation, path, resourcePath, element, fields, seen);
            }
        }

        // The XAML reader finds a type by its CLR namespace whatever assembly the xmlns names.
        private static INamedTypeSymbol Resolve(Compilation compilation, XElement element)
        {
            var xmlns = element.Name.NamespaceName;
            var name = element.Name.LocalName;
            if (xmlns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                var clrNamespace = xmlns.Substring("clr-namespace:".Length);
                var semicolon = clrNamespace.IndexOf(';');
                if (semicolon >= 0)
                {
                    clrNamespace = clrNamespace.Substring(0, semicolon);
                }
                clrNamespace = clrNamespace.Trim();
                return compilation.GetTypeByMetadataName(clrNamespace.Length == 0 ? name : clrNamespace + "." + name);
            }
            var candidates = PresentationXmlns.Contains(xmlns) ? PresentationClrNamespaces
                : xmlns == SdkNamespace ? SdkClrNamespaces
                : new string[0];
            foreach (var clrNamespace in candidates)
            {
                var type = compilation.GetTypeByMetadataName(clrNamespace + "." + name);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        private static bool DerivesFrom(ITypeSymbol type, string fullName)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.ToDisplayString() == fullName)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool HasFindName(ITypeSymbol type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var member in t.GetMembers("FindName"))
                {
                    if (member is IMethodSymbol)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static string Qualified(ITypeSymbol type)
        {
            return type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
        }

        private static string Identifier(string name)
        {
            return SyntaxFacts.GetKeywordKind(name) != SyntaxKind.None ? "@" + name : name;
        }

        // ASCII file name from the path, made unique by a hash of the whole path (names may be Chinese).
        private static string HintName(string resourcePath)
        {
            var builder = new StringBuilder();
            uint hash = 2166136261;
            foreach (var c in resourcePath)
            {
                builder.Append((c < 128 && char.IsLetterOrDigit(c)) || c == '.' ? c : '_');
                hash = (hash ^ c) * 16777619;
            }
            return builder + "_" + hash.ToString("x8") + ".g.cs";
        }

        private static Location At(string path, XElement element)
        {
            var info = (IXmlLineInfo)element;
            return At(path, info.LineNumber, info.LinePosition);
        }

        private static Location At(string path, int line, int column)
        {
            var position = new LinePosition(Math.Max(line - 1, 0), Math.Max(column - 1, 0));
            return Location.Create(path, default(TextSpan), new LinePositionSpan(position, position));
        }
    }
}
