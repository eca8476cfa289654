/*
 * Echoes a message back from a single shared instance whose counter persists across every client
 * and call for the host's lifetime.
 */
using System;
using System.ServiceModel;

namespace WCFService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SingleService : IEchoService, IDisposable
    {
        int _CallCount = 0;

        /// <summary>
        /// The starting count comes from the caller; the host passes 5, so the first call prints 6.
        /// </summary>
        public SingleService(int baseValue){
            _CallCount = baseValue;
            Console.WriteLine("SingleService Created...");
        }
        
        public void Dispose()
        {
            Console.WriteLine("SingleService Disposing...");
        }

        public string Echo(string msg)
        {
            // All clients share this one counter, and nothing here guards it against concurrent
            // calls.
            _CallCount++;
            Console.WriteLine("SingleService::Echo() invoked... call count = {0}", _CallCount);
            return "You send : " + msg;
        }
    }
}
