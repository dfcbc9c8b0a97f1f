#pragma warning disable 1591

namespace UIFace.TransferSvc {
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DownloadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Download", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.DownloadRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class DownloadRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public UIFace.MediaData.MediaInfo media;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string title;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string folder;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DownloadResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DownloadResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.DownloadResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class DownloadResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool DownloadResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PauseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Pause", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.PauseRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class PauseRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PauseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PauseResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.PauseResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class PauseResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ResumeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Resume", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.ResumeRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class ResumeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ResumeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ResumeResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.ResumeResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class ResumeResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RemoveRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Remove", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.RemoveRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class RemoveRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RemoveResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RemoveResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.RemoveResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class RemoveResponseBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetStatusRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetStatus", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.GetStatusRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class GetStatusRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetStatusResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetStatusResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.GetStatusResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class GetStatusResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int GetStatusResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string detail;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ThisMediaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ThisMedia", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.ThisMediaRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class ThisMediaRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ThisMediaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ThisMediaResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.ThisMediaResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class ThisMediaResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ThisMediaResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class NextMediaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="NextMedia", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.NextMediaRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class NextMediaRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class NextMediaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="NextMediaResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.NextMediaResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class NextMediaResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string NextMediaResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrevMediaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrevMedia", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.PrevMediaRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class PrevMediaRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrevMediaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrevMediaResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.PrevMediaResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class PrevMediaResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string PrevMediaResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryList", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.QueryListRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class QueryListRequestBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryListResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.QueryListResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class QueryListResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string QueryListResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryPartListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryPartList", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.QueryPartListRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class QueryPartListRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string mediaUri;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryPartListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryPartListResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.QueryPartListResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class QueryPartListResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string QueryPartListResult;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IsUsableRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IsUsable", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.IsUsableRequestBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class IsUsableRequestBody {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IsUsableResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IsUsableResponse", Namespace="http://client.lewo/", Order=0)]
        public UIFace.TransferSvc.IsUsableResponseBody Body;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://client.lewo/")]
    public partial class IsUsableResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool IsUsableResult;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DownloadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public DownloadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string detail {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        public int Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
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
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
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
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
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
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QueryListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public QueryListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TransferSoapClient : System.ServiceModel.ClientBase<UIFace.TransferSvc.TransferSoap>, UIFace.TransferSvc.TransferSoap {
        
        private BeginOperationDelegate onBeginDownloadDelegate;
        
        private EndOperationDelegate onEndDownloadDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadCompletedDelegate;
        
        private BeginOperationDelegate onBeginPauseDelegate;
        
        private EndOperationDelegate onEndPauseDelegate;
        
        private System.Threading.SendOrPostCallback onPauseCompletedDelegate;
        
        private BeginOperationDelegate onBeginResumeDelegate;
        
        private EndOperationDelegate onEndResumeDelegate;
        
        private System.Threading.SendOrPostCallback onResumeCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveDelegate;
        
        private EndOperationDelegate onEndRemoveDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetStatusDelegate;
        
        private EndOperationDelegate onEndGetStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginThisMediaDelegate;
        
        private EndOperationDelegate onEndThisMediaDelegate;
        
        private System.Threading.SendOrPostCallback onThisMediaCompletedDelegate;
        
        private BeginOperationDelegate onBeginNextMediaDelegate;
        
        private EndOperationDelegate onEndNextMediaDelegate;
        
        private System.Threading.SendOrPostCallback onNextMediaCompletedDelegate;
        
        private BeginOperationDelegate onBeginPrevMediaDelegate;
        
        private EndOperationDelegate onEndPrevMediaDelegate;
        
        private System.Threading.SendOrPostCallback onPrevMediaCompletedDelegate;
        
        private BeginOperationDelegate onBeginQueryListDelegate;
        
        private EndOperationDelegate onEndQueryListDelegate;
        
        private System.Threading.SendOrPostCallback onQueryListCompletedDelegate;

        public TransferSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) 
                : base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<DownloadCompletedEventArgs> DownloadCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PauseCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ResumeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveCompleted;
        
        public event System.EventHandler<GetStatusCompletedEventArgs> GetStatusCompleted;
        
        public event System.EventHandler<ThisMediaCompletedEventArgs> ThisMediaCompleted;
        
        public event System.EventHandler<NextMediaCompletedEventArgs> NextMediaCompleted;
        
        public event System.EventHandler<PrevMediaCompletedEventArgs> PrevMediaCompleted;
        
        public event System.EventHandler<QueryListCompletedEventArgs> QueryListCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginDownload(UIFace.TransferSvc.DownloadRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownload(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginDownload(UIFace.MediaData.MediaInfo media, string title, string folder, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.DownloadRequest inValue = new UIFace.TransferSvc.DownloadRequest();
            inValue.Body = new UIFace.TransferSvc.DownloadRequestBody();
            inValue.Body.media = media;
            inValue.Body.title = title;
            inValue.Body.folder = folder;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginDownload(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.DownloadResponse UIFace.TransferSvc.TransferSoap.EndDownload(System.IAsyncResult result) {
            return base.Channel.EndDownload(result);
        }
        
        private bool EndDownload(System.IAsyncResult result) {
            UIFace.TransferSvc.DownloadResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndDownload(result);
            return retVal.Body.DownloadResult;
        }
        
        private System.IAsyncResult OnBeginDownload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UIFace.MediaData.MediaInfo media = ((UIFace.MediaData.MediaInfo)(inValues[0]));
            string title = ((string)(inValues[1]));
            string folder = ((string)(inValues[2]));
            return this.BeginDownload(media, title, folder, callback, asyncState);
        }
        
        private object[] OnEndDownload(System.IAsyncResult result) {
            bool retVal = this.EndDownload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDownloadCompleted(object state) {
            if ((this.DownloadCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DownloadCompleted(this, new DownloadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DownloadAsync(UIFace.MediaData.MediaInfo media, string title, string folder) {
            this.DownloadAsync(media, title, folder, null);
        }
        
        public void DownloadAsync(UIFace.MediaData.MediaInfo media, string title, string folder, object userState) {
            if ((this.onBeginDownloadDelegate == null)) {
                this.onBeginDownloadDelegate = new BeginOperationDelegate(this.OnBeginDownload);
            }
            if ((this.onEndDownloadDelegate == null)) {
                this.onEndDownloadDelegate = new EndOperationDelegate(this.OnEndDownload);
            }
            if ((this.onDownloadCompletedDelegate == null)) {
                this.onDownloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadDelegate, new object[] {
                        media,
                        title,
                        folder}, this.onEndDownloadDelegate, this.onDownloadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginPause(UIFace.TransferSvc.PauseRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPause(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginPause(string mediaUri, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.PauseRequest inValue = new UIFace.TransferSvc.PauseRequest();
            inValue.Body = new UIFace.TransferSvc.PauseRequestBody();
            inValue.Body.mediaUri = mediaUri;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginPause(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.PauseResponse UIFace.TransferSvc.TransferSoap.EndPause(System.IAsyncResult result) {
            return base.Channel.EndPause(result);
        }
        
        private void EndPause(System.IAsyncResult result) {
            UIFace.TransferSvc.PauseResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndPause(result);
        }
        
        private System.IAsyncResult OnBeginPause(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mediaUri = ((string)(inValues[0]));
            return this.BeginPause(mediaUri, callback, asyncState);
        }
        
        private object[] OnEndPause(System.IAsyncResult result) {
            this.EndPause(result);
            return null;
        }
        
        private void OnPauseCompleted(object state) {
            if ((this.PauseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PauseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PauseAsync(string mediaUri) {
            this.PauseAsync(mediaUri, null);
        }
        
        public void PauseAsync(string mediaUri, object userState) {
            if ((this.onBeginPauseDelegate == null)) {
                this.onBeginPauseDelegate = new BeginOperationDelegate(this.OnBeginPause);
            }
            if ((this.onEndPauseDelegate == null)) {
                this.onEndPauseDelegate = new EndOperationDelegate(this.OnEndPause);
            }
            if ((this.onPauseCompletedDelegate == null)) {
                this.onPauseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPauseCompleted);
            }
            base.InvokeAsync(this.onBeginPauseDelegate, new object[] {
                        mediaUri}, this.onEndPauseDelegate, this.onPauseCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginResume(UIFace.TransferSvc.ResumeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResume(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginResume(string mediaUri, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.ResumeRequest inValue = new UIFace.TransferSvc.ResumeRequest();
            inValue.Body = new UIFace.TransferSvc.ResumeRequestBody();
            inValue.Body.mediaUri = mediaUri;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginResume(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.ResumeResponse UIFace.TransferSvc.TransferSoap.EndResume(System.IAsyncResult result) {
            return base.Channel.EndResume(result);
        }
        
        private void EndResume(System.IAsyncResult result) {
            UIFace.TransferSvc.ResumeResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndResume(result);
        }
        
        private System.IAsyncResult OnBeginResume(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mediaUri = ((string)(inValues[0]));
            return this.BeginResume(mediaUri, callback, asyncState);
        }
        
        private object[] OnEndResume(System.IAsyncResult result) {
            this.EndResume(result);
            return null;
        }
        
        private void OnResumeCompleted(object state) {
            if ((this.ResumeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResumeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResumeAsync(string mediaUri) {
            this.ResumeAsync(mediaUri, null);
        }
        
        public void ResumeAsync(string mediaUri, object userState) {
            if ((this.onBeginResumeDelegate == null)) {
                this.onBeginResumeDelegate = new BeginOperationDelegate(this.OnBeginResume);
            }
            if ((this.onEndResumeDelegate == null)) {
                this.onEndResumeDelegate = new EndOperationDelegate(this.OnEndResume);
            }
            if ((this.onResumeCompletedDelegate == null)) {
                this.onResumeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResumeCompleted);
            }
            base.InvokeAsync(this.onBeginResumeDelegate, new object[] {
                        mediaUri}, this.onEndResumeDelegate, this.onResumeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginRemove(UIFace.TransferSvc.RemoveRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemove(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginRemove(string mediaUri, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.RemoveRequest inValue = new UIFace.TransferSvc.RemoveRequest();
            inValue.Body = new UIFace.TransferSvc.RemoveRequestBody();
            inValue.Body.mediaUri = mediaUri;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginRemove(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.RemoveResponse UIFace.TransferSvc.TransferSoap.EndRemove(System.IAsyncResult result) {
            return base.Channel.EndRemove(result);
        }
        
        private void EndRemove(System.IAsyncResult result) {
            UIFace.TransferSvc.RemoveResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndRemove(result);
        }
        
        private System.IAsyncResult OnBeginRemove(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mediaUri = ((string)(inValues[0]));
            return this.BeginRemove(mediaUri, callback, asyncState);
        }
        
        private object[] OnEndRemove(System.IAsyncResult result) {
            this.EndRemove(result);
            return null;
        }
        
        private void OnRemoveCompleted(object state) {
            if ((this.RemoveCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveAsync(string mediaUri) {
            this.RemoveAsync(mediaUri, null);
        }
        
        public void RemoveAsync(string mediaUri, object userState) {
            if ((this.onBeginRemoveDelegate == null)) {
                this.onBeginRemoveDelegate = new BeginOperationDelegate(this.OnBeginRemove);
            }
            if ((this.onEndRemoveDelegate == null)) {
                this.onEndRemoveDelegate = new EndOperationDelegate(this.OnEndRemove);
            }
            if ((this.onRemoveCompletedDelegate == null)) {
                this.onRemoveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveDelegate, new object[] {
                        mediaUri}, this.onEndRemoveDelegate, this.onRemoveCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginGetStatus(UIFace.TransferSvc.GetStatusRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStatus(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginGetStatus(string mediaUri, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.GetStatusRequest inValue = new UIFace.TransferSvc.GetStatusRequest();
            inValue.Body = new UIFace.TransferSvc.GetStatusRequestBody();
            inValue.Body.mediaUri = mediaUri;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginGetStatus(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.GetStatusResponse UIFace.TransferSvc.TransferSoap.EndGetStatus(System.IAsyncResult result) {
            return base.Channel.EndGetStatus(result);
        }
        
        private int EndGetStatus(out string detail, System.IAsyncResult result) {
            UIFace.TransferSvc.GetStatusResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndGetStatus(result);
            detail = retVal.Body.detail;
            return retVal.Body.GetStatusResult;
        }
        
        private System.IAsyncResult OnBeginGetStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mediaUri = ((string)(inValues[0]));
            return this.BeginGetStatus(mediaUri, callback, asyncState);
        }
        
        private object[] OnEndGetStatus(System.IAsyncResult result) {
            string detail = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndGetStatus(out detail, result);
            return new object[] {
                    detail,
                    retVal};
        }
        
        private void OnGetStatusCompleted(object state) {
            if ((this.GetStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetStatusCompleted(this, new GetStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetStatusAsync(string mediaUri) {
            this.GetStatusAsync(mediaUri, null);
        }
        
        public void GetStatusAsync(string mediaUri, object userState) {
            if ((this.onBeginGetStatusDelegate == null)) {
                this.onBeginGetStatusDelegate = new BeginOperationDelegate(this.OnBeginGetStatus);
            }
            if ((this.onEndGetStatusDelegate == null)) {
                this.onEndGetStatusDelegate = new EndOperationDelegate(this.OnEndGetStatus);
            }
            if ((this.onGetStatusCompletedDelegate == null)) {
                this.onGetStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetStatusDelegate, new object[] {
                        mediaUri}, this.onEndGetStatusDelegate, this.onGetStatusCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginThisMedia(UIFace.TransferSvc.ThisMediaRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginThisMedia(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginThisMedia(string mediaUri, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.ThisMediaRequest inValue = new UIFace.TransferSvc.ThisMediaRequest();
            inValue.Body = new UIFace.TransferSvc.ThisMediaRequestBody();
            inValue.Body.mediaUri = mediaUri;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginThisMedia(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.ThisMediaResponse UIFace.TransferSvc.TransferSoap.EndThisMedia(System.IAsyncResult result) {
            return base.Channel.EndThisMedia(result);
        }
        
        private string EndThisMedia(System.IAsyncResult result) {
            UIFace.TransferSvc.ThisMediaResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndThisMedia(result);
            return retVal.Body.ThisMediaResult;
        }
        
        private System.IAsyncResult OnBeginThisMedia(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mediaUri = ((string)(inValues[0]));
            return this.BeginThisMedia(mediaUri, callback, asyncState);
        }
        
        private object[] OnEndThisMedia(System.IAsyncResult result) {
            string retVal = this.EndThisMedia(result);
            return new object[] {
                    retVal};
        }
        
        private void OnThisMediaCompleted(object state) {
            if ((this.ThisMediaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ThisMediaCompleted(this, new ThisMediaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ThisMediaAsync(string mediaUri) {
            this.ThisMediaAsync(mediaUri, null);
        }
        
        public void ThisMediaAsync(string mediaUri, object userState) {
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
                        mediaUri}, this.onEndThisMediaDelegate, this.onThisMediaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginNextMedia(UIFace.TransferSvc.NextMediaRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginNextMedia(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginNextMedia(string mediaUri, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.NextMediaRequest inValue = new UIFace.TransferSvc.NextMediaRequest();
            inValue.Body = new UIFace.TransferSvc.NextMediaRequestBody();
            inValue.Body.mediaUri = mediaUri;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginNextMedia(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.NextMediaResponse UIFace.TransferSvc.TransferSoap.EndNextMedia(System.IAsyncResult result) {
            return base.Channel.EndNextMedia(result);
        }
        
        private string EndNextMedia(System.IAsyncResult result) {
            UIFace.TransferSvc.NextMediaResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndNextMedia(result);
            return retVal.Body.NextMediaResult;
        }
        
        private System.IAsyncResult OnBeginNextMedia(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mediaUri = ((string)(inValues[0]));
            return this.BeginNextMedia(mediaUri, callback, asyncState);
        }
        
        private object[] OnEndNextMedia(System.IAsyncResult result) {
            string retVal = this.EndNextMedia(result);
            return new object[] {
                    retVal};
        }
        
        private void OnNextMediaCompleted(object state) {
            if ((this.NextMediaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.NextMediaCompleted(this, new NextMediaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void NextMediaAsync(string mediaUri) {
            this.NextMediaAsync(mediaUri, null);
        }
        
        public void NextMediaAsync(string mediaUri, object userState) {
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
                        mediaUri}, this.onEndNextMediaDelegate, this.onNextMediaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginPrevMedia(UIFace.TransferSvc.PrevMediaRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPrevMedia(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginPrevMedia(string mediaUri, System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.PrevMediaRequest inValue = new UIFace.TransferSvc.PrevMediaRequest();
            inValue.Body = new UIFace.TransferSvc.PrevMediaRequestBody();
            inValue.Body.mediaUri = mediaUri;
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginPrevMedia(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.PrevMediaResponse UIFace.TransferSvc.TransferSoap.EndPrevMedia(System.IAsyncResult result) {
            return base.Channel.EndPrevMedia(result);
        }
        
        private string EndPrevMedia(System.IAsyncResult result) {
            UIFace.TransferSvc.PrevMediaResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndPrevMedia(result);
            return retVal.Body.PrevMediaResult;
        }
        
        private System.IAsyncResult OnBeginPrevMedia(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mediaUri = ((string)(inValues[0]));
            return this.BeginPrevMedia(mediaUri, callback, asyncState);
        }
        
        private object[] OnEndPrevMedia(System.IAsyncResult result) {
            string retVal = this.EndPrevMedia(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPrevMediaCompleted(object state) {
            if ((this.PrevMediaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PrevMediaCompleted(this, new PrevMediaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PrevMediaAsync(string mediaUri) {
            this.PrevMediaAsync(mediaUri, null);
        }
        
        public void PrevMediaAsync(string mediaUri, object userState) {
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
                        mediaUri}, this.onEndPrevMediaDelegate, this.onPrevMediaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginQueryList(UIFace.TransferSvc.QueryListRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryList(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginQueryList(System.AsyncCallback callback, object asyncState) {
            UIFace.TransferSvc.QueryListRequest inValue = new UIFace.TransferSvc.QueryListRequest();
            inValue.Body = new UIFace.TransferSvc.QueryListRequestBody();
            return ((UIFace.TransferSvc.TransferSoap)(this)).BeginQueryList(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.QueryListResponse UIFace.TransferSvc.TransferSoap.EndQueryList(System.IAsyncResult result) {
            return base.Channel.EndQueryList(result);
        }
        
        private string EndQueryList(System.IAsyncResult result) {
            UIFace.TransferSvc.QueryListResponse retVal = ((UIFace.TransferSvc.TransferSoap)(this)).EndQueryList(result);
            return retVal.Body.QueryListResult;
        }
        
        private System.IAsyncResult OnBeginQueryList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginQueryList(callback, asyncState);
        }
        
        private object[] OnEndQueryList(System.IAsyncResult result) {
            string retVal = this.EndQueryList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryListCompleted(object state) {
            if ((this.QueryListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.QueryListCompleted(this, new QueryListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryListAsync() {
            this.QueryListAsync(null);
        }
        
        public void QueryListAsync(object userState) {
            if ((this.onBeginQueryListDelegate == null)) {
                this.onBeginQueryListDelegate = new BeginOperationDelegate(this.OnBeginQueryList);
            }
            if ((this.onEndQueryListDelegate == null)) {
                this.onEndQueryListDelegate = new EndOperationDelegate(this.OnEndQueryList);
            }
            if ((this.onQueryListCompletedDelegate == null)) {
                this.onQueryListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryListCompleted);
            }
            base.InvokeAsync(this.onBeginQueryListDelegate, null, this.onEndQueryListDelegate, this.onQueryListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginQueryPartList(UIFace.TransferSvc.QueryPartListRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryPartList(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.QueryPartListResponse UIFace.TransferSvc.TransferSoap.EndQueryPartList(System.IAsyncResult result) {
            return base.Channel.EndQueryPartList(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UIFace.TransferSvc.TransferSoap.BeginIsUsable(UIFace.TransferSvc.IsUsableRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsUsable(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UIFace.TransferSvc.IsUsableResponse UIFace.TransferSvc.TransferSoap.EndIsUsable(System.IAsyncResult result) {
            return base.Channel.EndIsUsable(result);
        }
    }
}
