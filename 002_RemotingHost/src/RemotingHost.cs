/*
 * Hosts remoting objects over TCP port 8082. It registers the channel, publishes two
 * server-activated types under fixed URIs and one client-activated type, then blocks so they stay
 * reachable.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;

namespace RemotingHost
{
  class RemotingHost
  {
    static void Main(string[] args)
    {
      Console.WriteLine("Service Instance Management Test for .NET Remoting...");

      //Register Listening Channel [Register TCP Listeninng Channel]
      TcpChannel tcpChannel = new TcpChannel(8082);
      // The second argument asks the channel not to enforce its security setting.
      ChannelServices.RegisterChannel(tcpChannel, false);

      //Register Remote Object -> SAO
      RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingLibrary.SingleCallObject), "SingleCallObject.rem", WellKnownObjectMode.SingleCall);
      // SingleCall builds a fresh object for each call, while Singleton shares one instance across
      // all clients.
      RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingLibrary.SingletonObject), "SingletonObject.rem", WellKnownObjectMode.Singleton);

      //Register Remote Object -> CAO
      RemotingConfiguration.RegisterActivatedServiceType(typeof(RemotingLibrary.ClientActivatedObject));

      Console.WriteLine("Press Any Key for Stop......");
      // Registrations last only while this process runs, so returning from Main would stop
      // hosting.
      Console.ReadKey();
    }
  }
}
