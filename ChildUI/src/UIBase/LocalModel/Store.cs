/*
 * Keeps one object per XML file, with the name appended to HostFaceService.Current.UserFolder
 * exactly as given. Load gives null for a missing file, and callers fall back to defaults. Save
 * creates the folder first.
 */
using System.IO;
using System.Xml.Serialization;
using UIFace;

namespace UIBase.LocalModel
{
    /// <summary>
    /// Settings and recent plays are kept as XML files in the shell's user folder.
    /// </summary>
    internal static class Store
    {
        public static T Load<T>(string name) where T : class
        {
            var path = HostFaceService.Current.UserFolder + name;
            // A missing file returns null instead of throwing.
            if (!File.Exists(path))
                return null;
            using (var stream = File.OpenRead(path))
                return new XmlSerializer(typeof(T)).Deserialize(stream) as T;
        }

        public static void Save<T>(string name, T value)
        {
            var path = HostFaceService.Current.UserFolder + name;
            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            // File.Create truncates an existing file, so each save replaces everything that was
            // kept.
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(T)).Serialize(stream, value);
        }
    }
}
