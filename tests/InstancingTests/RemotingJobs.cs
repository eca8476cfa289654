/*
 * One RemotingHost run is shared by every test in RemotingJobs: the fixture starts the host, runs
 * RemotingClient twice against it, then stops the host with a key. The facts check the client
 * lines and count the host's created and Echo lines for each of the three object kinds.
 */
using Xunit;

namespace InstancingTests
{
    /// <summary>RemotingHost in a terminal, RemotingClient run twice against it, then a key.</summary>
    public class RemotingRun
    {
        /// <summary>
        /// Cleaned lines of each client run, in run order.
        /// </summary>
        public readonly string[][] ClientRuns;
        public readonly string[] HostLines;
        public readonly int HostExitCode;

        public RemotingRun()
        {
            // The constructor returns only once this exact line has been printed, so the clients
            // never start before the host is ready.
            var host = new Programs.Host("002_RemotingHost", "RemotingHost", "Press Any Key for Stop......");
            try
            {
                ClientRuns = new[]
                {
                    Programs.RunClient("004_RemotingClient", "RemotingClient"),
                    Programs.RunClient("004_RemotingClient", "RemotingClient"),
                };
            }
            finally
            {
                // Stopping in finally ends the host even when a client run fails its exit-code
                // check.
                HostExitCode = host.Stop();
                HostLines = host.Output;
            }
        }
    }

    /// <summary>
    /// xUnit builds one RemotingRun for the class, so the host and clients run once for all four
    /// facts.
    /// </summary>
    public class RemotingJobs : IClassFixture<RemotingRun>
    {
        readonly RemotingRun _run;

        public RemotingJobs(RemotingRun run)
        {
            _run = run;
        }

        [Fact]
        public void HostServesEveryObjectToTheClientAndStopsOnAKey()
        {
            Assert.Equal("Service Instance Management Test for .NET Remoting...", _run.HostLines[0]);
            // Each run sends two messages to each object kind; the last empty entry comes from the
            // trailing newline.
            foreach (var output in _run.ClientRuns)
                Assert.Equal(new[]
                {
                    ".NET Remoting Test Client...",
                    "You send, Hello SingleCallObject...",
                    "You send, Hello SingleCallObject Again...",
                    "You send, Hello SingletonObject...",
                    "You send, Hello SingletonObject Again...",
                    "You send, Hello ClientActivatedObject...",
                    "You send, Hello ClientActivatedObject Again...",
                    "",
                }, output);
            Assert.Equal(0, _run.HostExitCode);
        }

        [Fact]
        public void EverySingleCallEchoGetsANewObject()
        {
            // Two runs with two SingleCall echoes each give four objects, each reaching a count of
            // only 1.
            Assert.Equal(
                Programs.Repeat(4, "SingleCallObject created...", "SingleCallObject::Echo Invoked... call count = 1"),
                _run.HostLines.Select("SingleCallObject created", "SingleCallObject::Echo"));
        }

        [Fact]
        public void OneSingletonServesBothClientRuns()
        {
            // One creation and counts rising to 4 show the same object kept its state across both
            // client processes.
            Assert.Equal(new[]
            {
                "SingletonObject created...",
                "SingletonObject::Echo Invoked... call count = 1",
                "SingletonObject::Echo Invoked... call count = 2",
                "SingletonObject::Echo Invoked... call count = 3",
                "SingletonObject::Echo Invoked... call count = 4",
            }, _run.HostLines.Select("SingletonObject created", "SingletonObject::Echo"));
        }

        [Fact]
        public void EachClientRunCreatesItsOwnClientActivatedObject()
        {
            // Two CAO echoes per run, with the count starting again at 1, show each client run got
            // its own object.
            Assert.Equal(
                Programs.Repeat(2,
                    "ClientActivatedObject created...",
                    "ClientActivatedObject::Echo Invoked... call count = 1",
                    "ClientActivatedObject::Echo Invoked... call count = 2"),
                _run.HostLines.Select("ClientActivatedObject created", "ClientActivatedObject::Echo"));
        }
    }
}
