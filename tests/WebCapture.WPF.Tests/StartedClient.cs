using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Security;
using WebSocketSharp;
using Xunit;

namespace WebCapture.WPF.Tests
{
    /// <summary>
    /// The desktop client started as its own process (under Mono, with its stores in a folder of their own), and a page
    /// connected to it over the web socket.
    /// </summary>
    [CollectionDefinition("Started client")]
    public class StartedClientCollection : ICollectionFixture<StartedClient>
    {
    }

    public class StartedClient : IDisposable
    {
        public const string Origin = "https://capture.example";
        private readonly Process _process;
        private readonly BlockingCollection<JObject> _events = new BlockingCollection<JObject>();

        public StartedClient()
        {
            Home = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid());
            ScanDirectory = Path.Combine(Home, "Scan");
            Directory.CreateDirectory(ScanDirectory);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var folder = Path.GetDirectoryName(typeof(StartedClient).Assembly.Location);
            File.WriteAllText(Path.Combine(folder, "WebCapture.WPF.exe.config"),
                "<configuration><appSettings><add key=\"ScanDirectory\" value=\"" + ScanDirectory + "\" /><add key=\"Port\" value=\"" + Port + "\" /></appSettings></configuration>");
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "WebCapture.WPF.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            };
            start.EnvironmentVariables["HOME"] = Home;
            _process = Process.Start(start);
            var output = new BlockingCollection<string>();
            _process.OutputDataReceived += (s, e) => { if (e.Data != null) { Console.WriteLine("client: " + e.Data); output.Add(e.Data); Log.Add(e.Data); } };
            _process.BeginOutputReadLine();
            while (output.TryTake(out var line, TimeSpan.FromSeconds(30)) && !line.StartsWith("Listening"))
            {
            }

            Page = Connect(NewToken());
            Page.OnMessage += (s, e) =>
            {
                if (e.IsText) _events.Add(JObject.Parse(e.Data));
                else _events.Add(new JObject { ["ImageBytes"] = e.RawData.Length });
            };
        }

        /// <summary>
        /// What the client has logged.
        /// </summary>
        public BlockingCollection<string> Log { get; } = new BlockingCollection<string>();

        public string Home { get; }
        public string ScanDirectory { get; }
        public int Port { get; }
        public WebSocket Page { get; }
        public Guid InstanceId { get; } = Guid.NewGuid();

        public static string NewToken() => WebCaptureSecurityToken.Generate("user-1", "server-1", DateTime.UtcNow).ToEncryptedString();

        public WebSocket Connect(string token)
        {
            var socket = new WebSocket("ws://127.0.0.1:" + Port + "/?token=" + Uri.EscapeDataString(token)) { Origin = Origin };
            socket.Connect();
            return socket;
        }

        /// <summary>
        /// Whether the client closes a connection made with this token.
        /// </summary>
        public bool Refuses(string token)
        {
            using (var closed = new ManualResetEventSlim())
            {
                var socket = new WebSocket("ws://127.0.0.1:" + Port + "/?token=" + Uri.EscapeDataString(token)) { Origin = Origin };
                socket.OnClose += (s, e) => closed.Set();
                socket.Connect();
                return closed.Wait(TimeSpan.FromSeconds(5));
            }
        }

        public void Send(ICommand command)
        {
            command.InstanceId = InstanceId;
            while (_events.TryTake(out _))
            {
            }
            Page.Send(JsonConvert.SerializeObject(command));
        }

        /// <summary>
        /// The next event of that kind (the ones before it are passed over); null after the timeout.
        /// </summary>
        public JObject WaitFor(WebCaptureEvent eventId, int seconds = 30)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (_events.TryTake(out var ev, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
            {
                if (ev["EventId"]?.Value<int>() == (int)eventId) return ev;
            }
            return null;
        }

        public JObject Next(int seconds = 30)
        {
            return _events.TryTake(out var ev, TimeSpan.FromSeconds(seconds)) ? ev : null;
        }

        public void Dispose()
        {
            Page.Close();
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit(5000);
        }
    }
}
