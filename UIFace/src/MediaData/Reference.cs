namespace UIFace.MediaData {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MediaList", Namespace="http://api.mediaservice.example/media/")]
    public partial class MediaList : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.ObjectModel.ObservableCollection<MediaData.MediaItem> itemsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.ObjectModel.ObservableCollection<MediaData.MediaItem> Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MediaItem", Namespace="http://api.mediaservice.example/media/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.MediaInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Media))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Image))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Audio))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Video))]
    public partial class MediaItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int categoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid mediaIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int Category {
            get {
                return this.categoryField;
            }
            set {
                if ((this.categoryField.Equals(value) != true)) {
                    this.categoryField = value;
                    this.RaisePropertyChanged("Category");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Guid MediaId {
            get {
                return this.mediaIdField;
            }
            set {
                if ((this.mediaIdField.Equals(value) != true)) {
                    this.mediaIdField = value;
                    this.RaisePropertyChanged("MediaId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MediaInfo", Namespace="http://api.mediaservice.example/media/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Image))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Audio))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Video))]
    public partial class MediaInfo : MediaData.MediaItem {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ulong typeMaskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.ObjectModel.ObservableCollection<MediaData.MediaUrl> urlsField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ulong TypeMask {
            get {
                return this.typeMaskField;
            }
            set {
                if ((this.typeMaskField.Equals(value) != true)) {
                    this.typeMaskField = value;
                    this.RaisePropertyChanged("TypeMask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public System.Collections.ObjectModel.ObservableCollection<MediaData.MediaUrl> Urls {
            get {
                return this.urlsField;
            }
            set {
                if ((object.ReferenceEquals(this.urlsField, value) != true)) {
                    this.urlsField = value;
                    this.RaisePropertyChanged("Urls");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Media", Namespace="http://api.mediaservice.example/media/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Image))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Audio))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Video))]
    public partial class Media : MediaData.MediaInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MediaData.MediaUrl urlField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public MediaData.MediaUrl Url {
            get {
                return this.urlField;
            }
            set {
                if ((object.ReferenceEquals(this.urlField, value) != true)) {
                    this.urlField = value;
                    this.RaisePropertyChanged("Url");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Image", Namespace="http://api.mediaservice.example/media/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Audio))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Video))]
    public partial class Image : MediaData.Media {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MediaData.ImageSize sizeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public MediaData.ImageSize Size {
            get {
                return this.sizeField;
            }
            set {
                if ((object.ReferenceEquals(this.sizeField, value) != true)) {
                    this.sizeField = value;
                    this.RaisePropertyChanged("Size");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Audio", Namespace="http://api.mediaservice.example/media/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.Video))]
    public partial class Audio : MediaData.Media {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int artistField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public int Artist {
            get {
                return this.artistField;
            }
            set {
                if ((this.artistField.Equals(value) != true)) {
                    this.artistField = value;
                    this.RaisePropertyChanged("Artist");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Video", Namespace="http://api.mediaservice.example/media/")]
    public partial class Video : MediaData.Audio {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MediaData.ImageSize sizeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public MediaData.ImageSize Size {
            get {
                return this.sizeField;
            }
            set {
                if ((object.ReferenceEquals(this.sizeField, value) != true)) {
                    this.sizeField = value;
                    this.RaisePropertyChanged("Size");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImageSize", Namespace="http://api.mediaservice.example/media/")]
    public partial class ImageSize : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int widthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int heightField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int Width {
            get {
                return this.widthField;
            }
            set {
                if ((this.widthField.Equals(value) != true)) {
                    this.widthField = value;
                    this.RaisePropertyChanged("Width");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int Height {
            get {
                return this.heightField;
            }
            set {
                if ((this.heightField.Equals(value) != true)) {
                    this.heightField = value;
                    this.RaisePropertyChanged("Height");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartInfo", Namespace="http://api.mediaservice.example/media/")]
    public partial class PartInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int categoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid mediaIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int Category {
            get {
                return this.categoryField;
            }
            set {
                if ((this.categoryField.Equals(value) != true)) {
                    this.categoryField = value;
                    this.RaisePropertyChanged("Category");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Guid MediaId {
            get {
                return this.mediaIdField;
            }
            set {
                if ((this.mediaIdField.Equals(value) != true)) {
                    this.mediaIdField = value;
                    this.RaisePropertyChanged("MediaId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MediaUrl", Namespace="http://api.mediaservice.example/media/")]
    public partial class MediaUrl : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string labelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double sizeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Path {
            get {
                return this.pathField;
            }
            set {
                if ((object.ReferenceEquals(this.pathField, value) != true)) {
                    this.pathField = value;
                    this.RaisePropertyChanged("Path");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Label {
            get {
                return this.labelField;
            }
            set {
                if ((object.ReferenceEquals(this.labelField, value) != true)) {
                    this.labelField = value;
                    this.RaisePropertyChanged("Label");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public double Size {
            get {
                return this.sizeField;
            }
            set {
                if ((this.sizeField.Equals(value) != true)) {
                    this.sizeField = value;
                    this.RaisePropertyChanged("Size");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartList", Namespace="http://api.mediaservice.example/media/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaData.VideoList))]
    public partial class PartList : MediaData.MediaList {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VideoList", Namespace="http://api.mediaservice.example/media/")]
    public partial class VideoList : MediaData.PartList {
    }
}

namespace UIFace.MediaData {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18034")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CategoryType", Namespace="http://api.mediaservice.example/media/")]
    public enum CategoryType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Image = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Audio = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Video = 3,
    }
}

namespace UIFace.MediaData {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MediaData.IMedia")]
    public interface IMedia {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/QuerySize", ReplyAction="http://api.mediaservice.example/media/IMedia/QuerySizeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginQuerySize(System.Guid mediaId, string url, System.AsyncCallback callback, object asyncState);
        
        double EndQuerySize(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/ReportSize", ReplyAction="http://api.mediaservice.example/media/IMedia/ReportSizeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginReportSize(System.Guid mediaId, string url, double size, System.AsyncCallback callback, object asyncState);
        
        void EndReportSize(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/QueryPath", ReplyAction="http://api.mediaservice.example/media/IMedia/QueryPathResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginQueryPath(System.Guid mediaId, string url, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndQueryPath(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/QueryDetail", ReplyAction="http://api.mediaservice.example/media/IMedia/QueryDetailResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginQueryDetail(int category, System.Guid mediaId, System.AsyncCallback callback, object asyncState);
        
        MediaItem EndQueryDetail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/QueryMediaList", ReplyAction="http://api.mediaservice.example/media/IMedia/QueryMediaListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginQueryMediaList(int category, ulong typeMask, string nameFilter, int pageSize, int pageNo, System.AsyncCallback callback, object asyncState);
        
        MediaList EndQueryMediaList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/QueryPartList", ReplyAction="http://api.mediaservice.example/media/IMedia/QueryPartListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginQueryPartList(int category, System.Guid mediaId, int pageSize, int pageNo, System.AsyncCallback callback, object asyncState);
        
        PartList EndQueryPartList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/CurrentMedia", ReplyAction="http://api.mediaservice.example/media/IMedia/CurrentMediaResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginCurrentMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState);
        
        MediaInfo EndCurrentMedia(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/ThisMedia", ReplyAction="http://api.mediaservice.example/media/IMedia/ThisMediaResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginThisMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState);
        
        MediaInfo EndThisMedia(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/NextMedia", ReplyAction="http://api.mediaservice.example/media/IMedia/NextMediaResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginNextMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState);
        
        MediaInfo EndNextMedia(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/PrevMedia", ReplyAction="http://api.mediaservice.example/media/IMedia/PrevMediaResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginPrevMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState);
        
        MediaInfo EndPrevMedia(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://api.mediaservice.example/media/IMedia/SplitUrl", ReplyAction="http://api.mediaservice.example/media/IMedia/SplitUrlResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginSplitUrl(string url, string label, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<MediaUrl> EndSplitUrl(System.IAsyncResult result);
    }
}

namespace UIFace.MediaData {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IMediaChannel : UIFace.MediaData.IMedia, System.ServiceModel.IClientChannel {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QuerySizeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public QuerySizeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public double Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((double)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QueryPathCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public QueryPathCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<string> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<string>)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QueryDetailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public QueryDetailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UIFace.MediaData.MediaItem Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UIFace.MediaData.MediaItem)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QueryMediaListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public QueryMediaListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UIFace.MediaData.MediaList Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UIFace.MediaData.MediaList)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QueryPartListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public QueryPartListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UIFace.MediaData.PartList Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UIFace.MediaData.PartList)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CurrentMediaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CurrentMediaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UIFace.MediaData.MediaInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UIFace.MediaData.MediaInfo)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ThisMediaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ThisMediaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UIFace.MediaData.MediaInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UIFace.MediaData.MediaInfo)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class NextMediaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public NextMediaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UIFace.MediaData.MediaInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UIFace.MediaData.MediaInfo)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PrevMediaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public PrevMediaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UIFace.MediaData.MediaInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UIFace.MediaData.MediaInfo)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SplitUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SplitUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<UIFace.MediaData.MediaUrl> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<UIFace.MediaData.MediaUrl>)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MediaClient : System.ServiceModel.ClientBase<UIFace.MediaData.IMedia>, UIFace.MediaData.IMedia {
        
        private BeginOperationDelegate onBeginQuerySizeDelegate;
        
        private EndOperationDelegate onEndQuerySizeDelegate;
        
        private System.Threading.SendOrPostCallback onQuerySizeCompletedDelegate;
        
        private BeginOperationDelegate onBeginReportSizeDelegate;
        
        private EndOperationDelegate onEndReportSizeDelegate;
        
        private System.Threading.SendOrPostCallback onReportSizeCompletedDelegate;
        
        private BeginOperationDelegate onBeginQueryPathDelegate;
        
        private EndOperationDelegate onEndQueryPathDelegate;
        
        private System.Threading.SendOrPostCallback onQueryPathCompletedDelegate;
        
        private BeginOperationDelegate onBeginQueryDetailDelegate;
        
        private EndOperationDelegate onEndQueryDetailDelegate;
        
        private System.Threading.SendOrPostCallback onQueryDetailCompletedDelegate;
        
        private BeginOperationDelegate onBeginQueryMediaListDelegate;
        
        private EndOperationDelegate onEndQueryMediaListDelegate;
        
        private System.Threading.SendOrPostCallback onQueryMediaListCompletedDelegate;
        
        private BeginOperationDelegate onBeginQueryPartListDelegate;
        
        private EndOperationDelegate onEndQueryPartListDelegate;
        
        private System.Threading.SendOrPostCallback onQueryPartListCompletedDelegate;
        
        private BeginOperationDelegate onBeginCurrentMediaDelegate;
        
        private EndOperationDelegate onEndCurrentMediaDelegate;
        
        private System.Threading.SendOrPostCallback onCurrentMediaCompletedDelegate;
        
        private BeginOperationDelegate onBeginThisMediaDelegate;
        
        private EndOperationDelegate onEndThisMediaDelegate;
        
        private System.Threading.SendOrPostCallback onThisMediaCompletedDelegate;
        
        private BeginOperationDelegate onBeginNextMediaDelegate;
        
        private EndOperationDelegate onEndNextMediaDelegate;
        
        private System.Threading.SendOrPostCallback onNextMediaCompletedDelegate;
        
        private BeginOperationDelegate onBeginPrevMediaDelegate;
        
        private EndOperationDelegate onEndPrevMediaDelegate;
        
        private System.Threading.SendOrPostCallback onPrevMediaCompletedDelegate;
        
        private BeginOperationDelegate onBeginSplitUrlDelegate;
        
        private EndOperationDelegate onEndSplitUrlDelegate;
        
        private System.Threading.SendOrPostCallback onSplitUrlCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public MediaClient() {
        }

        public MediaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) 
                : base(binding, remoteAddress) {
        }

        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an" +
                            " HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<QuerySizeCompletedEventArgs> QuerySizeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReportSizeCompleted;
        
        public event System.EventHandler<QueryPathCompletedEventArgs> QueryPathCompleted;
        
        public event System.EventHandler<QueryDetailCompletedEventArgs> QueryDetailCompleted;
        
        public event System.EventHandler<QueryMediaListCompletedEventArgs> QueryMediaListCompleted;
        
        public event System.EventHandler<QueryPartListCompletedEventArgs> QueryPartListCompleted;
        
        public event System.EventHandler<CurrentMediaCompletedEventArgs> CurrentMediaCompleted;
        
        public event System.EventHandler<ThisMediaCompletedEventArgs> ThisMediaCompleted;
        
        public event System.EventHandler<NextMediaCompletedEventArgs> NextMediaCompleted;
        
        public event System.EventHandler<PrevMediaCompletedEventArgs> PrevMediaCompleted;
        
        public event System.EventHandler<SplitUrlCompletedEventArgs> SplitUrlCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginQuerySize(System.Guid mediaId, string url, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQuerySize(mediaId, url, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        double UIFace.MediaData.IMedia.EndQuerySize(System.IAsyncResult result) {
            return base.Channel.EndQuerySize(result);
        }
        
        private System.IAsyncResult OnBeginQuerySize(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid mediaId = ((System.Guid)(inValues[0]));
            string url = ((string)(inValues[1]));
            return ((UIFace.MediaData.IMedia)(this)).BeginQuerySize(mediaId, url, callback, asyncState);
        }
        
        private object[] OnEndQuerySize(System.IAsyncResult result) {
            double retVal = ((UIFace.MediaData.IMedia)(this)).EndQuerySize(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQuerySizeCompleted(object state) {
            if ((this.QuerySizeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.QuerySizeCompleted(this, new QuerySizeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QuerySizeAsync(System.Guid mediaId, string url) {
            this.QuerySizeAsync(mediaId, url, null);
        }
        
        public void QuerySizeAsync(System.Guid mediaId, string url, object userState) {
            if ((this.onBeginQuerySizeDelegate == null)) {
                this.onBeginQuerySizeDelegate = new BeginOperationDelegate(this.OnBeginQuerySize);
            }
            if ((this.onEndQuerySizeDelegate == null)) {
                this.onEndQuerySizeDelegate = new EndOperationDelegate(this.OnEndQuerySize);
            }
            if ((this.onQuerySizeCompletedDelegate == null)) {
                this.onQuerySizeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQuerySizeCompleted);
            }
            base.InvokeAsync(this.onBeginQuerySizeDelegate, new object[] {
                        mediaId,
                        url}, this.onEndQuerySizeDelegate, this.onQuerySizeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginReportSize(System.Guid mediaId, string url, double size, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportSize(mediaId, url, size, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void UIFace.MediaData.IMedia.EndReportSize(System.IAsyncResult result) {
            base.Channel.EndReportSize(result);
        }
        
        private System.IAsyncResult OnBeginReportSize(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid mediaId = ((System.Guid)(inValues[0]));
            string url = ((string)(inValues[1]));
            double size = ((double)(inValues[2]));
            return ((UIFace.MediaData.IMedia)(this)).BeginReportSize(mediaId, url, size, callback, asyncState);
        }
        
        private object[] OnEndReportSize(System.IAsyncResult result) {
            ((UIFace.MediaData.IMedia)(this)).EndReportSize(result);
            return null;
        }
        
        private void OnReportSizeCompleted(object state) {
            if ((this.ReportSizeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReportSizeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReportSizeAsync(System.Guid mediaId, string url, double size) {
            this.ReportSizeAsync(mediaId, url, size, null);
        }
        
        public void ReportSizeAsync(System.Guid mediaId, string url, double size, object userState) {
            if ((this.onBeginReportSizeDelegate == null)) {
                this.onBeginReportSizeDelegate = new BeginOperationDelegate(this.OnBeginReportSize);
            }
            if ((this.onEndReportSizeDelegate == null)) {
                this.onEndReportSizeDelegate = new EndOperationDelegate(this.OnEndReportSize);
            }
            if ((this.onReportSizeCompletedDelegate == null)) {
                this.onReportSizeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReportSizeCompleted);
            }
            base.InvokeAsync(this.onBeginReportSizeDelegate, new object[] {
                        mediaId,
                        url,
                        size}, this.onEndReportSizeDelegate, this.onReportSizeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginQueryPath(System.Guid mediaId, string url, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryPath(mediaId, url, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> UIFace.MediaData.IMedia.EndQueryPath(System.IAsyncResult result) {
            return base.Channel.EndQueryPath(result);
        }
        
        private System.IAsyncResult OnBeginQueryPath(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid mediaId = ((System.Guid)(inValues[0]));
            string url = ((string)(inValues[1]));
            return ((UIFace.MediaData.IMedia)(this)).BeginQueryPath(mediaId, url, callback, asyncState);
        }
        
        private object[] OnEndQueryPath(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((UIFace.MediaData.IMedia)(this)).EndQueryPath(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryPathCompleted(object state) {
            if ((this.QueryPathCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.QueryPathCompleted(this, new QueryPathCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryPathAsync(System.Guid mediaId, string url) {
            this.QueryPathAsync(mediaId, url, null);
        }
        
        public void QueryPathAsync(System.Guid mediaId, string url, object userState) {
            if ((this.onBeginQueryPathDelegate == null)) {
                this.onBeginQueryPathDelegate = new BeginOperationDelegate(this.OnBeginQueryPath);
            }
            if ((this.onEndQueryPathDelegate == null)) {
                this.onEndQueryPathDelegate = new EndOperationDelegate(this.OnEndQueryPath);
            }
            if ((this.onQueryPathCompletedDelegate == null)) {
                this.onQueryPathCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryPathCompleted);
            }
            base.InvokeAsync(this.onBeginQueryPathDelegate, new object[] {
                        mediaId,
                        url}, this.onEndQueryPathDelegate, this.onQueryPathCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginQueryDetail(int category, System.Guid mediaId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryDetail(category, mediaId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.MediaData.MediaItem UIFace.MediaData.IMedia.EndQueryDetail(System.IAsyncResult result) {
            return base.Channel.EndQueryDetail(result);
        }
        
        private System.IAsyncResult OnBeginQueryDetail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int category = ((int)(inValues[0]));
            System.Guid mediaId = ((System.Guid)(inValues[1]));
            return ((UIFace.MediaData.IMedia)(this)).BeginQueryDetail(category, mediaId, callback, asyncState);
        }
        
        private object[] OnEndQueryDetail(System.IAsyncResult result) {
            UIFace.MediaData.MediaItem retVal = ((UIFace.MediaData.IMedia)(this)).EndQueryDetail(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryDetailCompleted(object state) {
            if ((this.QueryDetailCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.QueryDetailCompleted(this, new QueryDetailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryDetailAsync(int category, System.Guid mediaId) {
            this.QueryDetailAsync(category, mediaId, null);
        }
        
        public void QueryDetailAsync(int category, System.Guid mediaId, object userState) {
            if ((this.onBeginQueryDetailDelegate == null)) {
                this.onBeginQueryDetailDelegate = new BeginOperationDelegate(this.OnBeginQueryDetail);
            }
            if ((this.onEndQueryDetailDelegate == null)) {
                this.onEndQueryDetailDelegate = new EndOperationDelegate(this.OnEndQueryDetail);
            }
            if ((this.onQueryDetailCompletedDelegate == null)) {
                this.onQueryDetailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryDetailCompleted);
            }
            base.InvokeAsync(this.onBeginQueryDetailDelegate, new object[] {
                        category,
                        mediaId}, this.onEndQueryDetailDelegate, this.onQueryDetailCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginQueryMediaList(int category, ulong typeMask, string nameFilter, int pageSize, int pageNo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryMediaList(category, typeMask, nameFilter, pageSize, pageNo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.MediaData.MediaList UIFace.MediaData.IMedia.EndQueryMediaList(System.IAsyncResult result) {
            return base.Channel.EndQueryMediaList(result);
        }
        
        private System.IAsyncResult OnBeginQueryMediaList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int category = ((int)(inValues[0]));
            ulong typeMask = ((ulong)(inValues[1]));
            string nameFilter = ((string)(inValues[2]));
            int pageSize = ((int)(inValues[3]));
            int pageNo = ((int)(inValues[4]));
            return ((UIFace.MediaData.IMedia)(this)).BeginQueryMediaList(category, typeMask, nameFilter, pageSize, pageNo, callback, asyncState);
        }
        
        private object[] OnEndQueryMediaList(System.IAsyncResult result) {
            UIFace.MediaData.MediaList retVal = ((UIFace.MediaData.IMedia)(this)).EndQueryMediaList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryMediaListCompleted(object state) {
            if ((this.QueryMediaListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.QueryMediaListCompleted(this, new QueryMediaListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryMediaListAsync(int category, ulong typeMask, string nameFilter, int pageSize, int pageNo) {
            this.QueryMediaListAsync(category, typeMask, nameFilter, pageSize, pageNo, null);
        }
        
        public void QueryMediaListAsync(int category, ulong typeMask, string nameFilter, int pageSize, int pageNo, object userState) {
            if ((this.onBeginQueryMediaListDelegate == null)) {
                this.onBeginQueryMediaListDelegate = new BeginOperationDelegate(this.OnBeginQueryMediaList);
            }
            if ((this.onEndQueryMediaListDelegate == null)) {
                this.onEndQueryMediaListDelegate = new EndOperationDelegate(this.OnEndQueryMediaList);
            }
            if ((this.onQueryMediaListCompletedDelegate == null)) {
                this.onQueryMediaListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryMediaListCompleted);
            }
            base.InvokeAsync(this.onBeginQueryMediaListDelegate, new object[] {
                        category,
                        typeMask,
                        nameFilter,
                        pageSize,
                        pageNo}, this.onEndQueryMediaListDelegate, this.onQueryMediaListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginQueryPartList(int category, System.Guid mediaId, int pageSize, int pageNo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryPartList(category, mediaId, pageSize, pageNo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.MediaData.PartList UIFace.MediaData.IMedia.EndQueryPartList(System.IAsyncResult result) {
            return base.Channel.EndQueryPartList(result);
        }
        
        private System.IAsyncResult OnBeginQueryPartList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int category = ((int)(inValues[0]));
            System.Guid mediaId = ((System.Guid)(inValues[1]));
            int pageSize = ((int)(inValues[2]));
            int pageNo = ((int)(inValues[3]));
            return ((UIFace.MediaData.IMedia)(this)).BeginQueryPartList(category, mediaId, pageSize, pageNo, callback, asyncState);
        }
        
        private object[] OnEndQueryPartList(System.IAsyncResult result) {
            UIFace.MediaData.PartList retVal = ((UIFace.MediaData.IMedia)(this)).EndQueryPartList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryPartListCompleted(object state) {
            if ((this.QueryPartListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.QueryPartListCompleted(this, new QueryPartListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryPartListAsync(int category, System.Guid mediaId, int pageSize, int pageNo) {
            this.QueryPartListAsync(category, mediaId, pageSize, pageNo, null);
        }
        
        public void QueryPartListAsync(int category, System.Guid mediaId, int pageSize, int pageNo, object userState) {
            if ((this.onBeginQueryPartListDelegate == null)) {
                this.onBeginQueryPartListDelegate = new BeginOperationDelegate(this.OnBeginQueryPartList);
            }
            if ((this.onEndQueryPartListDelegate == null)) {
                this.onEndQueryPartListDelegate = new EndOperationDelegate(this.OnEndQueryPartList);
            }
            if ((this.onQueryPartListCompletedDelegate == null)) {
                this.onQueryPartListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryPartListCompleted);
            }
            base.InvokeAsync(this.onBeginQueryPartListDelegate, new object[] {
                        category,
                        mediaId,
                        pageSize,
                        pageNo}, this.onEndQueryPartListDelegate, this.onQueryPartListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginCurrentMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCurrentMedia(category, mediaId, index, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.MediaData.MediaInfo UIFace.MediaData.IMedia.EndCurrentMedia(System.IAsyncResult result) {
            return base.Channel.EndCurrentMedia(result);
        }
        
        private System.IAsyncResult OnBeginCurrentMedia(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int category = ((int)(inValues[0]));
            System.Guid mediaId = ((System.Guid)(inValues[1]));
            string index = ((string)(inValues[2]));
            return ((UIFace.MediaData.IMedia)(this)).BeginCurrentMedia(category, mediaId, index, callback, asyncState);
        }
        
        private object[] OnEndCurrentMedia(System.IAsyncResult result) {
            UIFace.MediaData.MediaInfo retVal = ((UIFace.MediaData.IMedia)(this)).EndCurrentMedia(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCurrentMediaCompleted(object state) {
            if ((this.CurrentMediaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CurrentMediaCompleted(this, new CurrentMediaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CurrentMediaAsync(int category, System.Guid mediaId, string index) {
            this.CurrentMediaAsync(category, mediaId, index, null);
        }
        
        public void CurrentMediaAsync(int category, System.Guid mediaId, string index, object userState) {
            if ((this.onBeginCurrentMediaDelegate == null)) {
                this.onBeginCurrentMediaDelegate = new BeginOperationDelegate(this.OnBeginCurrentMedia);
            }
            if ((this.onEndCurrentMediaDelegate == null)) {
                this.onEndCurrentMediaDelegate = new EndOperationDelegate(this.OnEndCurrentMedia);
            }
            if ((this.onCurrentMediaCompletedDelegate == null)) {
                this.onCurrentMediaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCurrentMediaCompleted);
            }
            base.InvokeAsync(this.onBeginCurrentMediaDelegate, new object[] {
                        category,
                        mediaId,
                        index}, this.onEndCurrentMediaDelegate, this.onCurrentMediaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginThisMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginThisMedia(category, mediaId, index, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.MediaData.MediaInfo UIFace.MediaData.IMedia.EndThisMedia(System.IAsyncResult result) {
            return base.Channel.EndThisMedia(result);
        }
        
        private System.IAsyncResult OnBeginThisMedia(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int category = ((int)(inValues[0]));
            System.Guid mediaId = ((System.Guid)(inValues[1]));
            string index = ((string)(inValues[2]));
            return ((UIFace.MediaData.IMedia)(this)).BeginThisMedia(category, mediaId, index, callback, asyncState);
        }
        
        private object[] OnEndThisMedia(System.IAsyncResult result) {
            UIFace.MediaData.MediaInfo retVal = ((UIFace.MediaData.IMedia)(this)).EndThisMedia(result);
            return new object[] {
                    retVal};
        }
        
        private void OnThisMediaCompleted(object state) {
            if ((this.ThisMediaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ThisMediaCompleted(this, new ThisMediaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ThisMediaAsync(int category, System.Guid mediaId, string index) {
            this.ThisMediaAsync(category, mediaId, index, null);
        }
        
        public void ThisMediaAsync(int category, System.Guid mediaId, string index, object userState) {
            if ((this.onBeginThisMediaDelegate == null)) {
                this.onBeginThisMediaDelegate = new BeginOperationDelegate(this.OnBeginThisMedia);
            }
            if ((this.onEndThisMediaDelegate == null)) {
                this.onEndThisMediaDelegate = new EndOperationDelegate(this.OnEndThisMedia);
            }
            if ((this.onThisMediaCompletedDelegate == null)) {
                this.onThisMediaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnThisMediaCompleted);
            }
            base.InvokeAsync(this.onBeginThisMediaDelegate, new object[] {
                        category,
                        mediaId,
                        index}, this.onEndThisMediaDelegate, this.onThisMediaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginNextMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginNextMedia(category, mediaId, index, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.MediaData.MediaInfo UIFace.MediaData.IMedia.EndNextMedia(System.IAsyncResult result) {
            return base.Channel.EndNextMedia(result);
        }
        
        private System.IAsyncResult OnBeginNextMedia(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int category = ((int)(inValues[0]));
            System.Guid mediaId = ((System.Guid)(inValues[1]));
            string index = ((string)(inValues[2]));
            return ((UIFace.MediaData.IMedia)(this)).BeginNextMedia(category, mediaId, index, callback, asyncState);
        }
        
        private object[] OnEndNextMedia(System.IAsyncResult result) {
            UIFace.MediaData.MediaInfo retVal = ((UIFace.MediaData.IMedia)(this)).EndNextMedia(result);
            return new object[] {
                    retVal};
        }
        
        private void OnNextMediaCompleted(object state) {
            if ((this.NextMediaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.NextMediaCompleted(this, new NextMediaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void NextMediaAsync(int category, System.Guid mediaId, string index) {
            this.NextMediaAsync(category, mediaId, index, null);
        }
        
        public void NextMediaAsync(int category, System.Guid mediaId, string index, object userState) {
            if ((this.onBeginNextMediaDelegate == null)) {
                this.onBeginNextMediaDelegate = new BeginOperationDelegate(this.OnBeginNextMedia);
            }
            if ((this.onEndNextMediaDelegate == null)) {
                this.onEndNextMediaDelegate = new EndOperationDelegate(this.OnEndNextMedia);
            }
            if ((this.onNextMediaCompletedDelegate == null)) {
                this.onNextMediaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnNextMediaCompleted);
            }
            base.InvokeAsync(this.onBeginNextMediaDelegate, new object[] {
                        category,
                        mediaId,
                        index}, this.onEndNextMediaDelegate, this.onNextMediaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginPrevMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPrevMedia(category, mediaId, index, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.MediaData.MediaInfo UIFace.MediaData.IMedia.EndPrevMedia(System.IAsyncResult result) {
            return base.Channel.EndPrevMedia(result);
        }
        
        private System.IAsyncResult OnBeginPrevMedia(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int category = ((int)(inValues[0]));
            System.Guid mediaId = ((System.Guid)(inValues[1]));
            string index = ((string)(inValues[2]));
            return ((UIFace.MediaData.IMedia)(this)).BeginPrevMedia(category, mediaId, index, callback, asyncState);
        }
        
        private object[] OnEndPrevMedia(System.IAsyncResult result) {
            UIFace.MediaData.MediaInfo retVal = ((UIFace.MediaData.IMedia)(this)).EndPrevMedia(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPrevMediaCompleted(object state) {
            if ((this.PrevMediaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PrevMediaCompleted(this, new PrevMediaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PrevMediaAsync(int category, System.Guid mediaId, string index) {
            this.PrevMediaAsync(category, mediaId, index, null);
        }
        
        public void PrevMediaAsync(int category, System.Guid mediaId, string index, object userState) {
            if ((this.onBeginPrevMediaDelegate == null)) {
                this.onBeginPrevMediaDelegate = new BeginOperationDelegate(this.OnBeginPrevMedia);
            }
            if ((this.onEndPrevMediaDelegate == null)) {
                this.onEndPrevMediaDelegate = new EndOperationDelegate(this.OnEndPrevMedia);
            }
            if ((this.onPrevMediaCompletedDelegate == null)) {
                this.onPrevMediaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPrevMediaCompleted);
            }
            base.InvokeAsync(this.onBeginPrevMediaDelegate, new object[] {
                        category,
                        mediaId,
                        index}, this.onEndPrevMediaDelegate, this.onPrevMediaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.MediaData.IMedia.BeginSplitUrl(string url, string label, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSplitUrl(url, label, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UIFace.MediaData.MediaUrl> UIFace.MediaData.IMedia.EndSplitUrl(System.IAsyncResult result) {
            return base.Channel.EndSplitUrl(result);
        }
        
        private System.IAsyncResult OnBeginSplitUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string url = ((string)(inValues[0]));
            string label = ((string)(inValues[1]));
            return ((UIFace.MediaData.IMedia)(this)).BeginSplitUrl(url, label, callback, asyncState);
        }
        
        private object[] OnEndSplitUrl(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UIFace.MediaData.MediaUrl> retVal = ((UIFace.MediaData.IMedia)(this)).EndSplitUrl(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSplitUrlCompleted(object state) {
            if ((this.SplitUrlCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SplitUrlCompleted(this, new SplitUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SplitUrlAsync(string url, string label) {
            this.SplitUrlAsync(url, label, null);
        }
        
        public void SplitUrlAsync(string url, string label, object userState) {
            if ((this.onBeginSplitUrlDelegate == null)) {
                this.onBeginSplitUrlDelegate = new BeginOperationDelegate(this.OnBeginSplitUrl);
            }
            if ((this.onEndSplitUrlDelegate == null)) {
                this.onEndSplitUrlDelegate = new EndOperationDelegate(this.OnEndSplitUrl);
            }
            if ((this.onSplitUrlCompletedDelegate == null)) {
                this.onSplitUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSplitUrlCompleted);
            }
            base.InvokeAsync(this.onBeginSplitUrlDelegate, new object[] {
                        url,
                        label}, this.onEndSplitUrlDelegate, this.onSplitUrlCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override UIFace.MediaData.IMedia CreateChannel() {
            return new MediaClientChannel(this);
        }
        
        private class MediaClientChannel : ChannelBase<UIFace.MediaData.IMedia>, UIFace.MediaData.IMedia {
            
            public MediaClientChannel(System.ServiceModel.ClientBase<UIFace.MediaData.IMedia> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginQuerySize(System.Guid mediaId, string url, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = mediaId;
                _args[1] = url;
                System.IAsyncResult _result = base.BeginInvoke("QuerySize", _args, callback, asyncState);
                return _result;
            }
            
            public double EndQuerySize(System.IAsyncResult result) {
                object[] _args = new object[0];
                double _result = ((double)(base.EndInvoke("QuerySize", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginReportSize(System.Guid mediaId, string url, double size, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = mediaId;
                _args[1] = url;
                _args[2] = size;
                System.IAsyncResult _result = base.BeginInvoke("ReportSize", _args, callback, asyncState);
                return _result;
            }
            
            public void EndReportSize(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ReportSize", _args, result);
            }
            
            public System.IAsyncResult BeginQueryPath(System.Guid mediaId, string url, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = mediaId;
                _args[1] = url;
                System.IAsyncResult _result = base.BeginInvoke("QueryPath", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<string> EndQueryPath(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("QueryPath", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginQueryDetail(int category, System.Guid mediaId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = category;
                _args[1] = mediaId;
                System.IAsyncResult _result = base.BeginInvoke("QueryDetail", _args, callback, asyncState);
                return _result;
            }
            
            public UIFace.MediaData.MediaItem EndQueryDetail(System.IAsyncResult result) {
                object[] _args = new object[0];
                UIFace.MediaData.MediaItem _result = ((UIFace.MediaData.MediaItem)(base.EndInvoke("QueryDetail", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginQueryMediaList(int category, ulong typeMask, string nameFilter, int pageSize, int pageNo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = category;
                _args[1] = typeMask;
                _args[2] = nameFilter;
                _args[3] = pageSize;
                _args[4] = pageNo;
                System.IAsyncResult _result = base.BeginInvoke("QueryMediaList", _args, callback, asyncState);
                return _result;
            }
            
            public UIFace.MediaData.MediaList EndQueryMediaList(System.IAsyncResult result) {
                object[] _args = new object[0];
                UIFace.MediaData.MediaList _result = ((UIFace.MediaData.MediaList)(base.EndInvoke("QueryMediaList", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginQueryPartList(int category, System.Guid mediaId, int pageSize, int pageNo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = category;
                _args[1] = mediaId;
                _args[2] = pageSize;
                _args[3] = pageNo;
                System.IAsyncResult _result = base.BeginInvoke("QueryPartList", _args, callback, asyncState);
                return _result;
            }
            
            public UIFace.MediaData.PartList EndQueryPartList(System.IAsyncResult result) {
                object[] _args = new object[0];
                UIFace.MediaData.PartList _result = ((UIFace.MediaData.PartList)(base.EndInvoke("QueryPartList", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCurrentMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = category;
                _args[1] = mediaId;
                _args[2] = index;
                System.IAsyncResult _result = base.BeginInvoke("CurrentMedia", _args, callback, asyncState);
                return _result;
            }
            
            public UIFace.MediaData.MediaInfo EndCurrentMedia(System.IAsyncResult result) {
                object[] _args = new object[0];
                UIFace.MediaData.MediaInfo _result = ((UIFace.MediaData.MediaInfo)(base.EndInvoke("CurrentMedia", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginThisMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = category;
                _args[1] = mediaId;
                _args[2] = index;
                System.IAsyncResult _result = base.BeginInvoke("ThisMedia", _args, callback, asyncState);
                return _result;
            }
            
            public UIFace.MediaData.MediaInfo EndThisMedia(System.IAsyncResult result) {
                object[] _args = new object[0];
                UIFace.MediaData.MediaInfo _result = ((UIFace.MediaData.MediaInfo)(base.EndInvoke("ThisMedia", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginNextMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = category;
                _args[1] = mediaId;
                _args[2] = index;
                System.IAsyncResult _result = base.BeginInvoke("NextMedia", _args, callback, asyncState);
                return _result;
            }
            
            public UIFace.MediaData.MediaInfo EndNextMedia(System.IAsyncResult result) {
                object[] _args = new object[0];
                UIFace.MediaData.MediaInfo _result = ((UIFace.MediaData.MediaInfo)(base.EndInvoke("NextMedia", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginPrevMedia(int category, System.Guid mediaId, string index, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = category;
                _args[1] = mediaId;
                _args[2] = index;
                System.IAsyncResult _result = base.BeginInvoke("PrevMedia", _args, callback, asyncState);
                return _result;
            }
            
            public UIFace.MediaData.MediaInfo EndPrevMedia(System.IAsyncResult result) {
                object[] _args = new object[0];
                UIFace.MediaData.MediaInfo _result = ((UIFace.MediaData.MediaInfo)(base.EndInvoke("PrevMedia", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSplitUrl(string url, string label, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = url;
                _args[1] = label;
                System.IAsyncResult _result = base.BeginInvoke("SplitUrl", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<UIFace.MediaData.MediaUrl> EndSplitUrl(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UIFace.MediaData.MediaUrl> _result = ((System.Collections.ObjectModel.ObservableCollection<UIFace.MediaData.MediaUrl>)(base.EndInvoke("SplitUrl", _args, result)));
                return _result;
            }
        }
    }
}
