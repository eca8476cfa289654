namespace WCFClient.SingleService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://echo-samples.example/wcf/example/instancing", ConfigurationName="WCFClient.SingleService.IEchoService")]
    public interface IEchoService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://echo-samples.example/wcf/example/instancing/IEchoService/Echo", ReplyAction="http://echo-samples.example/wcf/example/instancing/IEchoService/EchoResponse")]
        string Echo(string msg);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class EchoServiceClient : System.ServiceModel.ClientBase<WCFClient.SingleService.IEchoService>, WCFClient.SingleService.IEchoService {
        
        public EchoServiceClient() {
        }
        
        public string Echo(string msg) {
            return base.Channel.Echo(msg);
        }
    }
}
