/*
 * Serves byte bodies by request path for a single test. The constructor picks a free loopback
 * port, starts the listener and begins a background loop that answers each request from Bodies, or
 * with 404 when no body matches. Dispose closes the listener, which ends that loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Mirolor.Tests
{
    /// <summary>Serves fixed bodies by path on a free loopback port for the length of a test.</summary>
    public sealed class LoopbackHttp : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public Dictionary<string, byte[]> Bodies { get; } = new Dictionary<string, byte[]>();
        public Uri BaseUri { get; }

        public LoopbackHttp()
        {
            // Port 0 lets the system choose a free port; the probe is stopped so the HttpListener
            // can bind to that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUri = new Uri($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add(BaseUri.ToString());
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContextAsync fails once Dispose has closed the listener; returning ends the
                // loop.
                try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; }
                // Lookup uses the path only, so a request for "/a.zip?x=1" finds the body stored
                // under "/a.zip".
                if (Bodies.TryGetValue(ctx.Request.Url.AbsolutePath, out var body))
                {
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
                // Closing sends the response; without it the caller would keep waiting.
                ctx.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
