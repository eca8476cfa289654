/*
 * Echoes each message back with a prefix and logs creation, disposal and a call count kept per
 * instance; as a MarshalByRefObject, it is reached by reference across app domains.
 */
using System;

namespace RemotingLibrary
{
    public class SingleCallObject : MarshalByRefObject, IDisposable
    {
        private int _CallCount = 0;

        public SingleCallObject()
        {
            Console.WriteLine("SingleCallObject created...");
        }

        public void Dispose()
        {
            Console.WriteLine("SingleCallObject disposed...");
        }
        
        public string Echo(string msg)
        {
            // The counter starts at zero for each instance, so the first Echo on an object logs 1.
            _CallCount++;

            Console.WriteLine("SingleCallObject::Echo Invoked... call count = {0}", _CallCount);

            return "You send, " + msg;
        }
    }
}
