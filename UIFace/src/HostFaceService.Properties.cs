/*
 * Exposes host settings by forwarding each property to _host. When _host is null, getters return
 * fixed defaults and setters do nothing, so callers can use these properties before a host exists
 * without checking for null.
 */
namespace UIFace {
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Windows;
    using System.ServiceModel;
    
    
    public partial class HostFaceService : System.Windows.IApplicationService, System.ComponentModel.INotifyPropertyChanged {
        
        public string UserFolder {
            get {
                if (_host == null) {
                    // With no host, a fixed local folder path is returned in place of the host's
                    // folder.
                    return "O:\\Work\\Source\\Debug\\User\\";
                }
                return _host.UserFolder;
            }
        }

        public bool FullScreen {
            get {
                if (_host == null) {
                    return false;
                }
                return _host.FullScreen;
            }
            set {
                // A value set while _host is null is discarded, not kept for later, so reading the
                // property afterwards still returns false.
                if (_host != null) {
                    _host.FullScreen = value;
                }
            }
        }
        
        public bool IsMute {
            get {
                if (_host == null) {
                    return false;
                }
                return _host.IsMute;
            }
            set {
                if (_host != null) {
                    _host.IsMute = value;
                }
            }
        }
        
        /// <summary>
        /// This property is read-only here; there is no setter that forwards to the host.
        /// </summary>
        public bool IsWinMax {
            get {
                if (_host == null) {
                    return false;
                }
                return _host.IsWinMax;
            }
        }
        
        public int Volume {
            get {
                if (_host == null) {
                    return 0;
                }
                return _host.Volume;
            }
            set {
                // The value is passed on unchanged, with no range check in this setter.
                if (_host != null) {
                    _host.Volume = value;
                }
            }
        }
    }
}
