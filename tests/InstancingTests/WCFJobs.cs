/*
 * One WCFService run is shared by every test in WCFJobs. The fixture starts the host, keeps the
 * lines printed up to its prompt, runs WCFClient twice, posts one hand-built SOAP Echo to the
 * single service, then stops the host with a key. The facts check the startup listing and, from
 * the host's later lines, how many service instances each instancing mode created and how their
 * call counts advance.
 */
using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

namespace InstancingTests
{
    /// <summary>
    /// WCFService in a terminal, WCFClient run twice against it, one Echo of the test's own to the
    /// single service, then a key. Each client run takes about 20 s: PerCallService sleeps 10 s a call.
    /// </summary>
    public class WCFRun
    {
        /// <summary>
        /// The host's lines up to and including its prompt, captured before any client runs.
        /// </summary>
        public readonly string[] Listing;
        public readonly string[] HostLines;
        public readonly int HostExitCode;
        public readonly string EchoReply;

        public WCFRun()
        {
            var host = new Programs.Host("001_WCFService", "WCFService", "Press Any Key to Stop Service...");
            Listing = host.Output;
            try
            {
                // The client lines are discarded; RunClient still fails the fixture if a run exits
                // non-zero.
                Programs.RunClient("003_WCFClient", "WCFClient");
                Programs.RunClient("003_WCFClient", "WCFClient");
                // A raw SOAP 1.1 body whose element and namespace match the Echo operation of the
                // service contract.
                var request = new StringContent(
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                    "<Echo xmlns=\"http://echo-samples.example/wcf/example/instancing\"><msg>ping</msg></Echo>" +
                    "</s:Body></s:Envelope>", Encoding.UTF8, "text/xml");
                // The SOAPAction value must equal the operation's Action, or the service cannot
                // dispatch the message to Echo.
                request.Headers.Add("SOAPAction", "\"http://echo-samples.example/wcf/example/instancing/IEchoService/Echo\"");
                using (var http = new HttpClient())
                    EchoReply = http.PostAsync("http://localhost:8083/wcf/instancing/single", request).Result.Content.ReadAsStringAsync().Result;
            }
            finally
            {
                // In finally, so the host stops even if a client run or the post fails.
                HostExitCode = host.Stop();
                HostLines = host.Output;
            }
        }
    }

    public class WCFJobs : IClassFixture<WCFRun>
    {
        readonly WCFRun _run;

        public WCFJobs(WCFRun run)
        {
            _run = run;
        }

        /// <summary>
        /// The listing repeats the header line before each endpoint block, so the header is part of
        /// each block.
        /// </summary>
        static string[] Endpoint(string address, string binding) => new[]
        {
            "Information of Hosted Services....",
            "Endpoint #1",
            "  Contract: WCFService.IEchoService",
            "  Address: " + address,
            "  Binding: " + binding,
            "  Throttling:",
            "    Max Concurrent Sessions: 10",
            "    Max Concurrent Calls: 16",
            "    Max Concurrent Instances: 26",
        };

        [Fact]
        public void HostListsItsThreeEndpointsAndStopsOnAKey()
        {
            var expected = new[]
                {
                    "Listening PerCall Service.......",
                    "Listening PerSession Service.......",
                    "SingleService Created...",
                    "Listening Single Service.......",
                }
                .Concat(Endpoint("http://localhost:8083/wcf/instancing/percall", "BasicHttpBinding"))
                .Concat(Endpoint("net.tcp://localhost:8084/wcf/instancing/persession", "NetTcpBinding"))
                .Concat(Endpoint("http://localhost:8083/wcf/instancing/single", "BasicHttpBinding"))
                .Concat(new[] { "Press Any Key to Stop Service..." });
            // Exact equality also means the host printed nothing else before its prompt.
            Assert.Equal(expected, _run.Listing);
            Assert.Equal(0, _run.HostExitCode);
        }

        [Fact]
        public void EveryPerCallEchoGetsANewService()
        {
            // Two runs with two PerCall echoes each make four instances, each with a count of 1.
            Assert.Equal(
                Programs.Repeat(4, "PerCallService Created...", "PerCallService::Echo() invoked... call count = 1"),
                _run.HostLines.Select("PerCallService Created", "PerCallService::Echo"));
        }

        [Fact]
        public void EachSessionGetsItsOwnServiceDisposedOnClose()
        {
            // In each run two sessions are created and echoed twice apiece, and both disposals
            // come only after the second session's calls.
            Assert.Equal(
                Programs.Repeat(2,
                    "PerSessionService Created...",
                    "PerSessionService::Echo() invoked... call count = 1",
                    "PerSessionService::Echo() invoked... call count = 2",
                    "PerSessionService Created...",
                    "PerSessionService::Echo() invoked... call count = 1",
                    "PerSessionService::Echo() invoked... call count = 2",
                    "PerSessionService Disposing...",
                    "PerSessionService Disposing..."),
                _run.HostLines.Select("PerSessionService"));
        }

        [Fact]
        public void OneSingleServiceCountsOnFromItsBaseAcrossClientRuns()
        {
            // 6 to 9 in the first client run, 10 to 13 in the second, 14 for the test's own Echo
            Assert.Equal(
                new[] { "SingleService Created..." }.Concat(
                    Enumerable.Range(6, 9).Select(count => "SingleService::Echo() invoked... call count = " + count)),
                _run.HostLines.Select("SingleService Created", "SingleService::Echo"));
        }

        [Fact]
        public void EchoAnswersWithTheMessage()
        {
            // Contains checks the message inside the raw SOAP reply, not the whole body.
            Assert.Contains("You send : ping", _run.EchoReply);
        }
    }
}
