using System;
using System.Diagnostics;
using System.Net.Sockets;

namespace Mirolor.Utils.Tcping
{
    public static class TcpingClient
    {
        private const int TimeoutMs = 2000;

        /// <summary>Tempo di apertura di una connessione TCP; <see cref="TimeSpan.Zero"/> se non raggiungibile</summary>
        public static TimeSpan Ping(string host, int port)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                using (var client = new TcpClient())
                {
                    // Stops waiting after two seconds. A refused or failed connection surfaces as
                    // an exception from Wait and also yields zero.
                    if (!client.ConnectAsync(host, port).Wait(TimeoutMs)) return TimeSpan.Zero;
                    var elapsed = watch.Elapsed;
                    // A connection faster than the timer resolution still reports one tick, so
                    // zero always means unreachable.
                    return elapsed > TimeSpan.Zero ? elapsed : TimeSpan.FromTicks(1);
                }
            }
            catch (Exception)
            {
                return TimeSpan.Zero;
            }
        }
    }
}
