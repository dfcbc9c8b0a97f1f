using System;
using System.Collections.Generic;
using System.Linq;

namespace UIFace.Media
{
    /// <summary>
    /// A Local media, read from its index: the absolute URI of a file dropped on the window or of
    /// an address typed in.
    /// </summary>
    public class LocalMediaDetail
    {
        public string Name { get; private set; }
        public IEnumerable<string> Urls { get; private set; }

        /// <summary>
        /// Name is the last path segment, unescaped, without its extension. Urls holds the local
        /// path of a file URI, else the absolute URI. An index that is not an absolute URI throws.
        /// </summary>
        public static LocalMediaDetail Parse(string index)
        {
            var uri = new Uri(index, UriKind.Absolute);
            var segment = uri.AbsolutePath.Split('/').Last();
            var name = Uri.UnescapeDataString(segment);
            int dot = name.LastIndexOf('.');
            if (dot > 0)
                name = name.Substring(0, dot);
            return new LocalMediaDetail
                   {
                       Name = name,
                       Urls = new[] { uri.IsFile ? uri.LocalPath : uri.AbsoluteUri }
                   };
        }
    }
}
