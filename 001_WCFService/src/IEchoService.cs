/*
 * Declares the one echo operation that the per-call, per-session and singleton services implement.
 */
using System.ServiceModel;

namespace WCFService
{
    [ServiceContract(Namespace = "http://echo-samples.example/wcf/example/instancing")]
    public interface IEchoService
    {
        [OperationContract]
        string Echo(string msg);
    }
}
