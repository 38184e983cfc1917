// Stands in for a NIST daytime server (RFC 867): on loopback, answers each connection with one NIST-format line.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Daytime
{
    public class DaytimeServer
    {
        private TcpListener listener;

        public Func<DateTime> Clock { get; set; } = () => DateTime.UtcNow;
        public int Port { get; private set; }

        // Port 0 picks a free port; returns the port listened on.
        public int Start(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _ = Serve(listener);
            return Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        private async Task Serve(TcpListener l)
        {
            try
            {
                while (true)
                {
                    using var client = await l.AcceptTcpClientAsync();
                    await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes(NistLine(Clock())));
                }
            }
            catch (Exception) { }
        }

        // "\nJJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *\n", JJJJJ the Modified Julian Date.
        public static string NistLine(DateTime utc)
        {
            var mjd = (int)(utc.Date - new DateTime(1858, 11, 17)).TotalDays;
            return string.Format(CultureInfo.InvariantCulture, "\n{0} {1:yy-MM-dd HH:mm:ss} 00 0 0  50.0 UTC(NIST) * \n", mjd, utc);
        }
    }
}
