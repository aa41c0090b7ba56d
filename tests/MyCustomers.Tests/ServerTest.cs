using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyCustomers.Tests
{
    /// <summary>
    /// Each test gets a fresh replacement server on a free loopback port, and SYMEREX_URL points at it.
    /// </summary>
    public abstract class ServerTest : IDisposable
    {
        /// <summary>
        /// Port 0 has the OS pick a free port. Urls.First() then holds the real address once the
        /// server has started.
        /// </summary>
        private readonly WebApplication _server = SymeRexServer.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });

        protected ServerTest()
        {
            _server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("SYMEREX_URL", _server.Urls.First());
        }

        public void Dispose() => _server.StopAsync().Wait();
    }
}
