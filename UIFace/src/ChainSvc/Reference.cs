namespace UIFace.ChainSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ChainSvc.IChain")]
    public interface IChain {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ChainClient : System.ServiceModel.ClientBase<UIFace.ChainSvc.IChain>, UIFace.ChainSvc.IChain {

        public ChainClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) 
                : base(binding, remoteAddress) {
        }
    }
}
