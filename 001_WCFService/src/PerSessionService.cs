/*
 * Echoes a message back under per-session instancing. One instance serves a client's session, so
 * its counter keeps state between that client's calls until the session ends and WCF disposes it.
 */
using System;
using System.ServiceModel;

namespace WCFService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class PerSessionService : IEchoService, IDisposable
    {
        int _CallCount = 0;

        public PerSessionService(){
            Console.WriteLine("PerSessionService Created...");
        }

        public void Dispose()
        {
            Console.WriteLine("PerSessionService Disposing...");
        }

        public string Echo(string msg)
        {
            // Within one session this climbs 1, 2, 3 across the client's calls, and each new
            // session starts again from 1.
            _CallCount++;
            Console.WriteLine("PerSessionService::Echo() invoked... call count = {0}", _CallCount);
            return "You send : " + msg;
        }
    }
}
