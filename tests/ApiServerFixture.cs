using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SYRERIX.Stubs;
using Xunit;

namespace SYRERIX.Tests
{
    /// <summary>
    /// Starts the web-service stand-in on a free loopback port and points the client at it,
    /// before anything reads UrlFactory.API_BASE.
    /// </summary>
    public class ApiServerFixture : IDisposable
    {
        public ApiServer Server { get; }

        public ApiServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new ApiServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            Server.Start(port);
            Environment.SetEnvironmentVariable("SYRERIX_API_BASE", Server.BaseAddress);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiServerFixture> { }
}
