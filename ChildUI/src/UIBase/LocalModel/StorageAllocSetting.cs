using UIFace;

namespace UIBase.LocalModel
{
    /// <summary>
    /// Where downloads go: a folder of the user's choice when IsSpecial, else the shell's common
    /// folder.
    /// </summary>
    public class StorageAllocSetting
    {
        private const string FileName = "StorageAlloc.xml";

        public bool IsSpecial { get; set; }
        public string SpecialFolder { get; set; }

        public static StorageAllocSetting Load()
        {
            return Store.Load<StorageAllocSetting>(FileName) ?? new StorageAllocSetting();
        }

        public static void SaveSetting(StorageAllocSetting setting)
        {
            Store.Save(FileName, setting);
        }

        /// <summary>
        /// The folder downloads go to.
        /// </summary>
        public string Read()
        {
            if (IsSpecial && !string.IsNullOrEmpty(SpecialFolder))
                return SpecialFolder;
            return HostFaceService.Current.CommonFolder + "Download\\";
        }
    }
}
