/*
 * Echoes each message back with a prefix and logs creation, disposal and a running call count; as
 * a MarshalByRefObject, one instance can serve callers in other app domains by reference.
 */
using System;
using System.Threading;

namespace RemotingLibrary
{
    public class SingletonObject : MarshalByRefObject, IDisposable
    {
        private int _CallCount = 0;

        public SingletonObject()
        {
            Console.WriteLine("SingletonObject created...");
        }

        public void Dispose()
        {
            Console.WriteLine("SingletonObject disposed...");
        }

        public string Echo(string msg)
        {
            // Concurrent callers share this one instance, so the count is taken atomically.
            int callCount = Interlocked.Increment(ref _CallCount);

            // Logging the value Increment returned, rather than rereading the field, keeps each
            // caller's printed count its own when calls overlap.
            Console.WriteLine("SingletonObject::Echo Invoked... call count = {0}", callCount);

            return "You send, " + msg;
        }
    }
}
