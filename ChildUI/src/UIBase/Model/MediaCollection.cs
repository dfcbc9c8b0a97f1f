using System;
using System.Collections.ObjectModel;
using UIFace.Helper;
using UIFace.MediaData;
using UIFace.ServiceExt;

namespace UIBase.Model
{
    /// <summary>
    /// The catalogue's first page of media for a category, type mask and name. While unlocked, each
    /// change loads it again.
    /// </summary>
    public class MediaCollection : ObservableCollection<MediaItem>, IMediaFilter
    {
        private const int PageSize = 50;
        private string _nameFilter = string.Empty;
        private UInt64 _typeMask;
        private MediaCategory _category;
        private bool _locked;
        private int _loading;

        public string NameFilter
        {
            set
            {
                _nameFilter = value ?? string.Empty;
                Changed();
            }
        }

        public UInt64 TypeMask
        {
            set
            {
                _typeMask = value;
                Changed();
            }
        }

        public MediaCategory Category
        {
            get { return _category; }
            set
            {
                _category = value;
                Changed();
            }
        }

        public void LockLoad()
        {
            _locked = true;
        }

        public void UnlockLoad()
        {
            _locked = false;
            Load();
        }

        private void Changed()
        {
            if (!_locked)
                Load();
        }

        /// <summary>
        /// An answer to an earlier load that comes after a later one's is dropped.
        /// </summary>
        private async void Load()
        {
            var loading = ++_loading;
            var list = await ServiceCreator.CreateMedia().QueryMediaList((int)_category, _typeMask, _nameFilter, PageSize, 0);
            if (loading != _loading)
                return;
            Clear();
            if (list != null && list.Items != null)
                foreach (var m in list.Items)
                    Add(m);
        }
    }
}
