using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using NextTube.Host;
using NextTube.TransitApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NextTube.Tests
{
    /// <summary>
    /// Runs the app on the host's phone stand-in against the transit API stand-in, with the data
    /// and the settings file in a folder of the test's own.
    /// </summary>
    public abstract class AppTestBase : IDisposable
    {
        protected readonly string DataFolder = Directory.CreateTempSubdirectory().FullName;
        readonly StringWriter log = new StringWriter();
        protected readonly TextWriter Output;
        protected Phone Phone;
        readonly string url;
        WebApplication server;

        protected AppTestBase()
        {
            Output = TextWriter.Synchronized(log);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
            listener.Stop();
            Environment.SetEnvironmentVariable("TRANSIT_API_URL", url);
            WriteLines(("Central", "Minor Delays", "Signal failure"), ("Northern", "Part Closure", "Planned works"), ("Victoria", "Good Service", null), ("Jubilee", "Good Service", null));
        }

        protected void WriteLines(params (string Name, string Status, string Reason)[] lines)
        {
            WriteData("lines.json", lines.Select(l => new
            {
                id = l.Name.ToLower(),
                name = l.Name,
                lineStatuses = new[] { new { statusSeverity = l.Status == "Good Service" ? 10 : 6, statusSeverityDescription = l.Status, reason = l.Reason } }
            }));
        }

        protected void WriteData(string name, object data) => File.WriteAllText(Path.Combine(DataFolder, name), JsonConvert.SerializeObject(data));

        protected void StartServer()
        {
            server = TransitApiServer.Build(new[] { "--urls", url, "--data", DataFolder });
            server.StartAsync().Wait();
        }

        protected void StopServer()
        {
            server?.StopAsync().Wait();
            server = null;
        }

        protected void StartApp()
        {
            Phone = new Phone(Output);
            Phone.Start();
        }

        /// <summary>
        /// The app goes to sleep, as it does when a phone leaves it, so its timers stop.
        /// </summary>
        protected void StopApp()
        {
            Phone.Run(Phone.App.SendSleep);
            Phone.Dispose();
            Phone = null;
        }

        protected void Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Phone.Command(command);
            }
        }

        /// <summary>
        /// Waits until the screen shows the text (a regular expression), and returns the screen.
        /// </summary>
        protected string WaitFor(string pattern, int seconds = 10)
        {
            var screen = string.Empty;
            for (var tries = 0; tries < seconds * 20; tries++)
            {
                screen = Phone.Run(Phone.Render);
                if (Regex.IsMatch(screen, pattern))
                {
                    return screen;
                }

                Thread.Sleep(50);
            }

            Assert.Fail($"'{pattern}' not shown on:\n{screen}\n\nOutput:\n{Log}");
            return screen;
        }

        /// <summary>
        /// Waits for a refresh the last command began to end, then for what it queued.
        /// </summary>
        protected string WaitForRefresh()
        {
            WaitFor(@"^(?![\s\S]*\(refreshing\))");
            return Phone.Run(Phone.Render);
        }

        /// <summary>
        /// All the phone printed: screens, alerts and addresses opened.
        /// </summary>
        protected string Log
        {
            get
            {
                lock (Output)
                {
                    return log.ToString();
                }
            }
        }

        protected int Count(string text) => Regex.Matches(Log, Regex.Escape(text)).Count;

        public void Dispose()
        {
            if (Phone != null)
            {
                StopApp();
            }

            StopServer();
        }
    }
}
