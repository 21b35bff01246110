// Part of the server stand-ins: a TCP listener on 127.0.0.1 that serves each client on its own task.
using System.Net;
using System.Net.Sockets;

namespace Servers
{
    static class Loopback
    {
        /// <summary>Listens on the port (0: any free one) and gives the port taken.</summary>
        public static int Listen(int port, Action<TcpClient> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => serve(client));
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }
}
