/*
 * Echoes messages back with a prefix and logs construction, disposal and a per-instance call
 * count; deriving from MarshalByRefObject lets callers in other app domains use an instance by
 * reference.
 */
using System;

namespace RemotingLibrary
{
    public class ClientActivatedObject : MarshalByRefObject, IDisposable
    {
        private int _CallCount = 0;

        public ClientActivatedObject()
        {
            Console.WriteLine("ClientActivatedObject created...");
        }

        public void Dispose()
        {
            Console.WriteLine("ClientActivatedObject disposed...");
        }

        public string Echo(string msg)
        {
            _CallCount++;

            Console.WriteLine("ClientActivatedObject::Echo Invoked... call count = {0}", _CallCount);

            // For example, Echo("hi") returns "You send, hi".
            return "You send, " + msg;
        }
    }
}
