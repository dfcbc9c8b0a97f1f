// Stand-in for Silverlight 5: the HTML bridge's scriptable objects, which the plug-in host calls
// for the page's script.
using System.Collections.Generic;

namespace System.Windows.Browser
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class ScriptableMemberAttribute : Attribute
    {
    }

    public static class HtmlPage
    {
        internal static readonly Dictionary<string, object> Scriptable = new Dictionary<string, object>();

        public static void RegisterScriptableObject(string scriptKey, object instance)
        {
            Scriptable[scriptKey] = instance;
        }
    }
}
