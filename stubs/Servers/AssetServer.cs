// Stand-in for the asset (CDN) server: serves stubs/assets/ over plain HTTP on 127.0.0.1.
// A URL's path maps to a file there once its first segment (the game's folder) is dropped.
using System.Net.Sockets;
using System.Text;

namespace Servers
{
    public class AssetServer
    {
        readonly string m_root = Path.Combine(AppContext.BaseDirectory, "assets");

        public readonly int Port;

        public AssetServer(int port)
        {
            Port = Loopback.Listen(port, Serve);
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                Stream s = client.GetStream();
                StreamReader reader = new StreamReader(s);
                string[] request = reader.ReadLine().Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                string[] segments = request[1].Split('?')[0].TrimStart('/').Split('/', 2);
                string file = segments.Length < 2 ? string.Empty : Path.Combine(m_root, segments[1]);
                bool found = request[0] == "GET" && File.Exists(file);
                byte[] body = found ? File.ReadAllBytes(file) : Array.Empty<byte>();
                string head = $"HTTP/1.1 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
                s.Write(Encoding.ASCII.GetBytes(head));
                s.Write(body);
            }
        }
    }
}
