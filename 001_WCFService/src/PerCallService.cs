/*
 * Echoes a message back under per-call instancing, logging creation, disposal and a call count.
 * WCF builds a fresh instance for each request and disposes it after the reply.
 */
using System;
using System.Threading;
using System.ServiceModel;

namespace WCFService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class PerCallService : IEchoService, IDisposable
    {
        int _CallCount = 0;

        public PerCallService(){
            Console.WriteLine("PerCallService Created...");
        }

        public void Dispose()
        {
            Console.WriteLine("PerCallService Disposing...");
        }

        public string Echo(string msg)
        {
            // simulate heavy duty
            Thread.Sleep(10000);

            // Each instance serves only one call, so this count prints 1 every time.
            _CallCount++;
            Console.WriteLine("PerCallService::Echo() invoked... call count = {0}", _CallCount);
            return "You send : " + msg;
        }
    }
}
