/*
 * Starts the ProductsService program once for the ProductsService collection and points
 * HOST_PAGE_URI at it, so clients built afterwards resolve their relative service address there.
 * It also supplies the shared timeout, a free-port helper and a wait for a load to complete.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.DomainServices.Client;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace AutocompleteBox.Tests
{
    /// <summary>
    /// One ProductsService stand-in for the whole run, on a free loopback port, with HOST_PAGE_URI
    /// pointing at it.
    /// </summary>
    public sealed class ProductsServiceFixture : IDisposable
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly Process service;

        public ProductsServiceFixture()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProductsService.exe");
            string prefix = "http://127.0.0.1:" + FreePort() + "/";
            this.service = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + prefix)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The service prints a line once its listener has started; a null line means the
            // process ended first.
            Task<string> started = this.service.StandardOutput.ReadLineAsync();
            if (!started.Wait(Timeout) || started.Result == null)
            {
                throw new InvalidOperationException("The ProductsService stand-in did not start.");
            }
            // This is set only after the listener is up, so tests don't reach a closed port.
            Environment.SetEnvironmentVariable("HOST_PAGE_URI", prefix);
        }

        /// <summary>
        /// A loopback port that nothing listens on once this returns.
        /// </summary>
        public static int FreePort()
        {
            // Port 0 makes the system choose an unused port, which is read back before the
            // listener stops.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static LoadOperation WaitForCompleted(LoadOperation operation)
        {
            using (ManualResetEventSlim completed = new ManualResetEventSlim())
            {
                // Completed runs a handler added after the load has ended at once, so a load that
                // already finished is still seen.
                operation.Completed += delegate { completed.Set(); };
                Assert.True(completed.Wait(Timeout), "Completed was not raised.");
            }
            return operation;
        }

        public void Dispose()
        {
            this.service.Kill();
            this.service.Dispose();
        }
    }

    /// <summary>
    /// xUnit creates one fixture for this collection and doesn't run its test classes in parallel.
    /// </summary>
    [CollectionDefinition("ProductsService")]
    public class ProductsServiceCollection : ICollectionFixture<ProductsServiceFixture>
    {
    }
}
