/*
 * Registers three types as remote objects on a localhost TCP endpoint, then creates one of each
 * and prints two Echo results per object.
 */
using System;
using System.Runtime.Remoting;
using RemotingLibrary;
namespace RemotingClient
{
    class RemotingClient
    {
        private static void Main(string[] args)
        {
            Console.WriteLine(".NET Remoting Test Client...");
            
            // Well-known registration makes new return a proxy for the object at this URI, so the
            // server decides when instances are created.
            RemotingConfiguration.RegisterWellKnownClientType(typeof(SingleCallObject), "tcp://localhost:8082/SingleCallObject.rem");
            RemotingConfiguration.RegisterWellKnownClientType(typeof(SingletonObject), "tcp://localhost:8082/SingletonObject.rem");
            // Client-activated registration makes each new create its own object on the server at
            // this address.
            RemotingConfiguration.RegisterActivatedClientType(typeof(ClientActivatedObject), "tcp://localhost:8082");
            
            // Registrations must come first; without them this new builds a local object.
            SingleCallObject obj1 = new SingleCallObject();
            Console.WriteLine(obj1.Echo("Hello SingleCallObject..."));
            Console.WriteLine(obj1.Echo("Hello SingleCallObject Again..."));
            
            SingletonObject obj2 = new SingletonObject();
            Console.WriteLine(obj2.Echo("Hello SingletonObject..."));
            Console.WriteLine(obj2.Echo("Hello SingletonObject Again..."));
            
            ClientActivatedObject obj3 = new ClientActivatedObject();
            Console.WriteLine(obj3.Echo("Hello ClientActivatedObject..."));
            Console.WriteLine(obj3.Echo("Hello ClientActivatedObject Again..."));
        }
    }

}
