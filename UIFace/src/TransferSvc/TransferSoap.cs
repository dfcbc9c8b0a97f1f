#pragma warning disable 1591

namespace UIFace.TransferSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://client.lewo/", ConfigurationName="TransferSvc.TransferSoap")]
    public interface TransferSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/Download", ReplyAction="*")]
        System.IAsyncResult BeginDownload(UIFace.TransferSvc.DownloadRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.DownloadResponse EndDownload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/Pause", ReplyAction="*")]
        System.IAsyncResult BeginPause(UIFace.TransferSvc.PauseRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.PauseResponse EndPause(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/Resume", ReplyAction="*")]
        System.IAsyncResult BeginResume(UIFace.TransferSvc.ResumeRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.ResumeResponse EndResume(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/Remove", ReplyAction="*")]
        System.IAsyncResult BeginRemove(UIFace.TransferSvc.RemoveRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.RemoveResponse EndRemove(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/GetStatus", ReplyAction="*")]
        System.IAsyncResult BeginGetStatus(UIFace.TransferSvc.GetStatusRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.GetStatusResponse EndGetStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/ThisMedia", ReplyAction="*")]
        System.IAsyncResult BeginThisMedia(UIFace.TransferSvc.ThisMediaRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.ThisMediaResponse EndThisMedia(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/NextMedia", ReplyAction="*")]
        System.IAsyncResult BeginNextMedia(UIFace.TransferSvc.NextMediaRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.NextMediaResponse EndNextMedia(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/PrevMedia", ReplyAction="*")]
        System.IAsyncResult BeginPrevMedia(UIFace.TransferSvc.PrevMediaRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.PrevMediaResponse EndPrevMedia(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/QueryList", ReplyAction="*")]
        System.IAsyncResult BeginQueryList(UIFace.TransferSvc.QueryListRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.QueryListResponse EndQueryList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/QueryPartList", ReplyAction="*")]
        System.IAsyncResult BeginQueryPartList(UIFace.TransferSvc.QueryPartListRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.QueryPartListResponse EndQueryPartList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://client.lewo/IsUsable", ReplyAction="*")]
        System.IAsyncResult BeginIsUsable(UIFace.TransferSvc.IsUsableRequest request, System.AsyncCallback callback, object asyncState);
        
        UIFace.TransferSvc.IsUsableResponse EndIsUsable(System.IAsyncResult result);
    }
}
