/*
 * Runs moto_server as a child process on a loopback port chosen at construction, and blocks until
 * the server accepts TCP connections. Dispose kills the process. Reset posts to moto's reset
 * endpoint to clear its stored state.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Shared
{
    /// <summary>
    /// Starts moto_server on a free 127.0.0.1 port for a test class and stops it afterwards.
    /// Use as an xunit class fixture: Endpoint is the value the programs take as -region.
    /// </summary>
    public sealed class MotoServer : IDisposable
    {
        private readonly Process _process;

        public int Port { get; }
        public string Endpoint => "http://127.0.0.1:" + Port;

        public MotoServer()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped right away so
            // moto_server can bind the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _process = Process.Start(new ProcessStartInfo("moto_server", "-H 127.0.0.1 -p " + Port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Both streams are redirected and drained with empty handlers, so the server's output
            // never fills the pipe buffers and stalls it.
            _process.OutputDataReceived += (s, e) => { };
            _process.ErrorDataReceived += (s, e) => { };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // Polls up to 300 times with 100 ms sleeps, about 30 seconds in all, and returns on
            // the first successful connect; otherwise it falls through to the throw.
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("moto_server did not start on port " + Port);
        }

        /// <summary>Resets moto's state, so a test starts from no buckets.</summary>
        public void Reset()
        {
            using (var web = new WebClient())
            {
                web.UploadString(Endpoint + "/moto-api/reset", "POST", "");
            }
        }

        public void Dispose()
        {
            try
            {
                // HasExited and Kill throw InvalidOperationException when the Process has nothing
                // to act on; that case is ignored so disposal does not fail.
                if (!_process.HasExited)
                {
                    _process.Kill();
                    _process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
