using System;

namespace RemotingLibrary
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets remote callers reach this instance through a proxy
    /// rather than a copy.
    /// </summary>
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
            // Unsynchronized increment; concurrent callers sharing one instance may lose counts.
            _CallCount++;

            Console.WriteLine("SingletonObject::Echo Invoked... call count = {0}", _CallCount);

            return "You send, " + msg;
        }
    }
}
