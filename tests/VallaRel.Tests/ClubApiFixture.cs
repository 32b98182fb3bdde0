using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VallaRel.Tests
{
    /// <summary>
    /// The club API stand-in, started once for the run on a free loopback port from a copy of its
    /// data file; the app is pointed at it before its first request.
    /// </summary>
    public class ClubApiFixture : IDisposable
    {
        private readonly string url;
        private WebApplication api;

        public ClubApiFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("VALLAREL_API_URL", url + "/api/v1/");
            Start();
        }

        /// <summary>
        /// Serves the given data, else the stand-in's data file, from a file of its own. Started
        /// and stopped off the app's main thread, whose queue does not run meanwhile.
        /// </summary>
        public void Start(string data = null)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, data ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            api = ClubApi.ClubApi.Create(new[] { "--urls", url, "--data", file, "--Logging:LogLevel:Default=Warning" });
            Task.Run(() => api.StartAsync()).Wait();
        }

        public void Stop()
        {
            Task.Run(() => api.StopAsync()).Wait();
        }

        public void Dispose()
        {
            Stop();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ClubApiFixture>
    {
    }
}
