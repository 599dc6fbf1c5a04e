using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DailyNasaImage.Tests
{
    /// <summary>
    /// A fresh device storage and the feed server on a free port with a copy of its data, for
    /// running the app on the device as a user would.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        private readonly HttpListener _server;

        public Phone(string culture = "en-US")
        {
            var root = Directory.CreateTempSubdirectory("phone").FullName;
            Storage = Path.Combine(root, "storage");
            Data = Path.Combine(root, "data");
            var source = Path.Combine(AppContext.BaseDirectory, "data");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(Data, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var baseUrl = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            Environment.SetEnvironmentVariable("DEVICE_STORAGE", Storage);
            Environment.SetEnvironmentVariable("FEEDER_DATA", Data);
            Environment.SetEnvironmentVariable("FEEDER_BASE_URL", baseUrl);
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(culture);
            _server = FeedServer.Program.Start(baseUrl);
        }

        public string Storage { get; }
        public string Data { get; }
        public string Files => Path.Combine(Storage, "files");

        /// <summary>
        /// Starts the app on the device, types the commands and returns all that it printed.
        /// </summary>
        public string Run(params string[] commands) => RunTyping(commands.Select(command => (Func<string>)(() => command)).ToArray());

        /// <summary>
        /// Each command is asked for when the device waits for it, so it can act on the running app.
        /// </summary>
        public string RunTyping(params Func<string>[] commands) => Capture(() => AndroidDevice.Program.Run(new Typing(commands)));

        public static string Capture(Action action)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString().Replace("\r", "");
        }

        public void StopServer() => _server.Stop();

        private class Typing : TextReader
        {
            private readonly Queue<Func<string>> _commands;

            public Typing(Func<string>[] commands)
            {
                _commands = new Queue<Func<string>>(commands);
            }

            public override string ReadLine() => _commands.Count > 0 ? _commands.Dequeue()() : null;
        }

        public void Dispose()
        {
            _server.Close();
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
        }
    }
}
