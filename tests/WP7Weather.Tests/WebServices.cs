using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace WP7Weather.Tests
{
    /// <summary>
    /// The built stubs/WebServices on a free loopback port; this process reaches it as its HTTP proxy.
    /// </summary>
    public sealed class WebServices : IDisposable
    {
        public readonly string Url;
        private readonly Process process;

        public WebServices()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("dotnet", Built("WebServices") + " --urls " + Url) { RedirectStandardOutput = true });
            while (!process.StandardOutput.ReadLine().Contains("Now listening")) { }
            process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            HttpClient.DefaultProxy = new WebProxy(Url);
        }

        /// <summary>A stub's program, built beside the tests in the same configuration.</summary>
        internal static string Built(string project)
        {
            return AppContext.BaseDirectory.Replace(Path.Combine("tests", "WP7Weather.Tests"), Path.Combine("stubs", project)) + project + ".dll";
        }

        public void Dispose()
        {
            process.Kill();
        }
    }
}
