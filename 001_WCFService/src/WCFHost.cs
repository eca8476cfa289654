/*
 * Hosts the echo service under three WCF instancing modes on one port, each at its own path. It
 * prints each host's endpoints and then waits. The per-call and per-session hosts get a service
 * type, so WCF creates their instances. The singleton host gets an instance the code builds
 * itself, seeded with 5. After a key press the hosts close in the order they were opened.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace WCFService
{
    class WCFHost
    {
        static void Main(string[] args)
        {
            // launch per call service
            var perCallHost = new ServiceHost(typeof (PerCallService), new Uri("http://localhost:8083/wcf/instancing/percall"));
            perCallHost.Open();
            Console.WriteLine("Listening PerCall Service.......");

            // launch per session service
            var perSessionHost = new ServiceHost(typeof (PerSessionService), new Uri("http://localhost:8083/wcf/instancing/persession"));
            perSessionHost.Open();
            Console.WriteLine("Listening PerSession Service.......");

            // launch per singleton service
            var singleton = new SingleService(5);
            // Passing an object instead of a type makes WCF route every call to that one instance;
            // this constructor requires the class to be marked InstanceContextMode.Single.
            var singleHost = new ServiceHost(singleton, new Uri("http://localhost:8083/wcf/instancing/single"));
            singleHost.Open();
            Console.WriteLine("Listening Single Service.......");

            // diagnosis : show endpoints
            ShowEndPoints(perCallHost);
            ShowEndPoints(perSessionHost);
            ShowEndPoints(singleHost);
                        
            // wait for keydown to end
            Console.WriteLine("Press Any Key to Stop Service...");
            // Blocks the main thread while WCF serves requests on its own threads.
            Console.ReadKey();

            // close services
            perCallHost.Close();
            perSessionHost.Close();
            singleHost.Close();
        }

        /// <summary>
        /// Prints the contract, address and binding of each endpoint, plus reliable-session and
        /// throttling details when present.
        /// </summary>
        static void ShowEndPoints(ServiceHost host)
        {
            // diagnosis : show endpoints
            Console.WriteLine("Information of Hosted Services....");
            int count = 1;
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("Endpoint #{0}", count++);
                Console.WriteLine("  Contract: {0}", endpoint.Contract.ContractType.FullName);
                Console.WriteLine("  Address: {0}", endpoint.Address.Uri.ToString());
                Console.WriteLine("  Binding: {0}", endpoint.Binding.Name);

                // Session settings are read only for WSHttpBinding; other bindings print just the
                // three lines above.
                if (endpoint.Binding is WSHttpBinding)
                {
                    var httpBinding = (WSHttpBinding) endpoint.Binding;
                    Console.WriteLine("    Session: {0}", httpBinding.ReliableSession.Enabled);
                    Console.WriteLine("    Timeout: {0}", httpBinding.ReliableSession.InactivityTimeout);
                }

                // Throttling is set for the whole host, so the same values repeat under every
                // endpoint; Find returns null when no throttling behavior was added, and then this
                // block is skipped.
                var throttle = host.Description.Behaviors.Find<ServiceThrottlingBehavior>();
                if (throttle != null)
                {
                    Console.WriteLine("  Throttling:");
                    Console.WriteLine("    Max Concurrent Sessions: {0}", throttle.MaxConcurrentSessions);
                    Console.WriteLine("    Max Concurrent Calls: {0}", throttle.MaxConcurrentCalls);
                    Console.WriteLine("    Max Concurrent Instances: {0}", throttle.MaxConcurrentInstances);
                }
            }
        }
    }
}
