using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace DayLocker.Tests.Jobs
{
    /// <summary>
    /// Runs the programs a job test needs, as a user would: the locker server on 127.0.0.1 and the
    /// app on the device stand-in, driven by a script.
    /// </summary>
    public static class Run
    {
        /// <summary>Signs the seeded user alice in and waits for her reservations.</summary>
        public const string SignIn = @"
waitfor ""Sign in""
type ""User ID"" alice@example.com
type Password Alice#2024
tap ""Sign in""
waitfor ""Locker A12"" 20000
";

        /// <summary>The app's shared preferences on the phone.</summary>
        public static JObject Preferences(string phone) =>
            JObject.Parse(File.ReadAllText(Path.Combine(phone, "RunningAssistant.preferences.json")));

        public static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        private static readonly string Root = FindRoot();
        private static readonly string Configuration = AppContext.BaseDirectory.Contains("/Release/") ? "Release" : "Debug";

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "DayLocker.slnx")))
                dir = dir.Parent;
            return dir.FullName;
        }

        internal static string Program(string project, string name) =>
            Path.Combine(Root, "stubs", project, "bin", Configuration, "net10.0", name + ".dll");

        private static Process Start(string dll, string args, string workingDirectory)
        {
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\" {args}")
            {
                WorkingDirectory = workingDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            return Process.Start(info);
        }

        /// <summary>
        /// Starts the app on a phone whose data folder is dataDir (kept between runs) and runs the
        /// script; returns what the phone printed. deviceArgs go to the device as they are (e.g.
        /// "--app-type Personal").
        /// </summary>
        public static string Phone(LockerServer server, string dataDir, string script, string deviceArgs = null)
        {
            var config = Path.Combine(dataDir + "-config.json");
            File.WriteAllText(config, "{\"BaseUrl\": \"" + server.ApiUrl + "\"}");
            using var device = Start(Program("Device", "Device"), $"--data \"{dataDir}\" --config \"{config}\" {deviceArgs}", Path.GetTempPath());
            var error = device.StandardError.ReadToEndAsync();
            device.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
            device.StandardInput.Close();
            var output = device.StandardOutput.ReadToEndAsync();
            if (!device.WaitForExit(180000))
            {
                device.Kill(true);
            }
            return output.Result + error.Result;
        }

        public static string NewPhone() => Path.Combine(Path.GetTempPath(), "daylocker-test-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// The locker server on a free port of 127.0.0.1, with its seeded data.
    /// </summary>
    public sealed class LockerServer : IDisposable
    {
        private readonly Process _process;
        private readonly HttpClient _http = new HttpClient();
        private readonly StringWriter _log = new StringWriter();

        public LockerServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}/";
            var dll = Run.Program("LockerServer", "LockerServer");
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Url.TrimEnd('/')}")
            {
                WorkingDirectory = Path.GetDirectoryName(dll),
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            _process = Process.Start(info);
            _process.OutputDataReceived += (s, e) => { lock (_log) _log.WriteLine(e.Data); };
            _process.BeginOutputReadLine();
            for (var i = 0; i < 200 && !Log.Contains("Now listening"); i++)
                Thread.Sleep(100);
        }

        public string Url { get; }

        public string ApiUrl => Url + "api/";

        /// <summary>Every request the server took, one a line (METHOD path -> status).</summary>
        public string Log
        {
            get { lock (_log) return _log.ToString(); }
        }

        /// <summary>The server's in-memory state as JSON.</summary>
        public string State() => _http.GetStringAsync(Url + "test/state").Result;

        public void Dispose()
        {
            _process.Kill(true);
            _process.Dispose();
        }
    }
}
