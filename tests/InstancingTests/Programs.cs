/*
 * Runs the built sample programs under Mono and turns their output into clean lines for
 * assertions. Exe walks up from the test's base directory to the folder holding the solution file
 * and builds the path to a net48 executable. RunClient runs a client to its end and returns its
 * lines. Host starts a long-running host through script, collects its lines on a background event,
 * and blocks until the host prints its prompt; Stop then presses a key and returns the exit code.
 * Select and Repeat build and filter the line arrays the tests compare.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace InstancingTests
{
    /// <summary>
    /// Starts the programs that the solution built, under Mono. A host gets a terminal of its own
    /// through script(1), since Mono's Console.ReadKey returns at once without one.
    /// </summary>
    static class Programs
    {
        // the same configuration as this test project's: bin/<Configuration>/net10.0
        static readonly string Configuration = Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')));

        /// <summary>
        /// For folder "003_WCFClient", name "WCFClient" and a Debug build this gives &lt;solution
        /// root&gt;/003_WCFClient/bin/Debug/net48/WCFClient.exe; if no ancestor holds the solution
        /// file, root becomes null and the loop throws.
        /// </summary>
        static string Exe(string folder, string name)
        {
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "Instancing.slnx")))
                root = root.Parent;
            return Path.Combine(root.FullName, folder, "bin", Configuration, "net48", name + ".exe");
        }

        /// <summary>
        /// Terminal output carries CR before each LF and escape sequences, so both are removed;
        /// output ending in a newline leaves a last empty entry.
        /// </summary>
        public static string[] Lines(string output) =>
            output.Split('\n').Select(line => Regex.Replace(line, @"\x1B(\[[0-9;?]*[A-Za-z]|[=>])|\r", "")).ToArray();

        public static string[] RunClient(string folder, string name)
        {
            var start = new ProcessStartInfo("mono", "\"" + Exe(folder, name) + "\"") { RedirectStandardOutput = true };
            using (var client = Process.Start(start))
            {
                // The whole output is read before waiting, so a full pipe cannot stall the child
                // while the test waits for it to exit.
                string output = client.StandardOutput.ReadToEnd();
                client.WaitForExit();
                Assert.Equal(0, client.ExitCode);
                return Lines(output);
            }
        }

        public sealed class Host
        {
            readonly Process _process;
            readonly List<string> _lines = new List<string>();

            public Host(string folder, string name, string prompt)
            {
                // -q drops script's own banner, -f flushes each write, -e passes the child's exit
                // code back, and -c runs the command with the typescript thrown away.
                var start = new ProcessStartInfo("script", new[] { "-qfec", "mono \"" + Exe(folder, name) + "\"", "/dev/null" })
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                };
                _process = Process.Start(start);
                // The handler runs on another thread than Output and Stop, so every access to
                // _lines takes its lock; a null Data marks end of stream.
                _process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (_lines) _lines.AddRange(Lines(e.Data)); };
                _process.BeginOutputReadLine();
                var deadline = DateTime.Now.AddSeconds(60);
                // Contains compares whole cleaned lines, so the prompt must match a line exactly;
                // polling every 100 ms gives up after 60 s or when the host exits early.
                while (!Output.Contains(prompt))
                {
                    Assert.False(_process.HasExited || DateTime.Now > deadline, name + " did not start: " + string.Join("\n", Output));
                    System.Threading.Thread.Sleep(100);
                }
            }

            public string[] Output { get { lock (_lines) return _lines.ToArray(); } }

            /// <summary>Presses a key and gives the host's exit code.</summary>
            public int Stop()
            {
                if (!_process.HasExited)
                {
                    // The key goes through script's terminal, where the host's key wait can see
                    // it.
                    _process.StandardInput.Write('x');
                    _process.StandardInput.Flush();
                }
                if (!_process.WaitForExit(30000))
                    _process.Kill(true);
                // The wait without a timeout also lets the last redirected output events finish
                // before Output is read.
                _process.WaitForExit();
                return _process.ExitCode;
            }
        }

        /// <summary>The lines that start with one of the prefixes, in the order printed.</summary>
        public static string[] Select(this string[] lines, params string[] prefixes) =>
            lines.Where(line => prefixes.Any(line.StartsWith)).ToArray();

        /// <summary>
        /// Repeat(2, "a", "b") gives a, b, a, b.
        /// </summary>
        public static string[] Repeat(int times, params string[] lines) =>
            Enumerable.Repeat(lines, times).SelectMany(run => run).ToArray();
    }
}
