/*
 * Forwards session control calls and folder lookups to the object held in _host, or does nothing
 * while _host is null. Folder properties return fallback values when _host is null, and Guid ids
 * are passed on in their string form.
 */
namespace UIFace {
    using System;
    using System.ComponentModel;
    using System.Windows;

    public partial class HostFaceService : object, IApplicationService, INotifyPropertyChanged {

        // Methods
        public void Stop() {
            if (_host == null) {
                return;
            }
            _host.Stop();
        }

        /// <summary>
        /// Only mediaId is converted, using Guid.ToString's default format; the other arguments
        /// pass through unchanged.
        /// </summary>
        public void StartSession(long category, Guid mediaId, string index, long start, long full) {
            if (_host == null) {
                return;
            }
            _host.StartSession(category, mediaId.ToString(), index, start, full);
        }

        public void StopSession() {
            if (_host == null) {
                return;
            }
            _host.StopSession();
        }

        public void SessionMove(string index) {
            if (_host == null) {
                return;
            }
            _host.SessionMove(index);
        }

        /// <summary>
        /// mediaId is converted the same way as in StartSession before forwarding.
        /// </summary>
        public void ReportFail(Guid mediaId, string partIndex, string url) {
            if (_host == null) {
                return;
            }
            _host.ReportFail(mediaId.ToString(), partIndex, url);
        }

        // Properties
        public string RootFolder {
            get {
                if (_host == null) {
                    return DefaultFolder;
                }
                // The explicit cast throws if the host returns a non-string value.
                return (string)_host.RootFolder;
            }
        }

        public string CommonFolder {
            get {
                // With no host, a fixed literal path is returned rather than DefaultFolder.
                if (_host == null) {
                    return "O:\\Work\\Source\\Debug\\Data\\";
                }
                return (string)_host.CommonFolder;
            }
        }
    }
}
