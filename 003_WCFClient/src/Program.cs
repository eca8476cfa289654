/*
 * Sends pairs of Echo requests through WCF proxies from three service namespaces in turn: one
 * per-call client, then two per-session clients, then two single clients. Each proxy is created
 * with its parameterless constructor, so its endpoint comes from client configuration, and the
 * Echo replies are discarded. Proxies are closed by casting to ICommunicationObject, because the
 * contract interface exposes only Echo.
 */
using System.ServiceModel;
using System.ServiceModel.Description;

namespace WCFClient
{
    class WCFClientApp
    {
        static void Main(string[] args)
        {
            PerCallService.IEchoService perCallClient = new PerCallService.EchoServiceClient();
            perCallClient.Echo("Hello, PerCallService");
            perCallClient.Echo("Hello again, PerCallService");
            ((System.ServiceModel.ICommunicationObject)(perCallClient)).Close();

            PerSessionService.IEchoService sessionClient1 = new PerSessionService.EchoServiceClient();
            sessionClient1.Echo("Hello, PerCallService");
            sessionClient1.Echo("Hello again, PerCallService");
            // The second client is created and used before the first is closed, so both proxies
            // are open together.
            PerSessionService.IEchoService sessionClient2 = new PerSessionService.EchoServiceClient();
            sessionClient2.Echo("Hello, PerCallService");
            sessionClient2.Echo("Hello again, PerCallService");
            ((System.ServiceModel.ICommunicationObject)(sessionClient1)).Close();
            ((System.ServiceModel.ICommunicationObject)(sessionClient2)).Close();

            SingleService.IEchoService singleClient1 = new SingleService.EchoServiceClient();
            singleClient1.Echo("Hello, PerCallService");
            singleClient1.Echo("Hello again, PerCallService");
            // As with the session clients, both single clients stay open until both have made
            // their calls.
            SingleService.IEchoService singleClient2 = new SingleService.EchoServiceClient();
            singleClient2.Echo("Hello, PerCallService");
            singleClient2.Echo("Hello again, PerCallService");
            ((System.ServiceModel.ICommunicationObject)(singleClient1)).Close();
            ((System.ServiceModel.ICommunicationObject)(singleClient2)).Close();
        }
    }
}
