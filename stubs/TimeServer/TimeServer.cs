/*
 * Stand-in for the time server that SocialUser.GetUnixTimeServer asks. It listens on 127.0.0.1
 * only and answers any HTTP GET, also in the absolute form that a proxy receives, with the
 * current Unix time as plain text. SocialUser reaches it through the .NET proxy setting.
 * Run: dotnet run --project stubs/TimeServer -- PORT
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace TimeServer
{
    public sealed class TimeServer : IDisposable
    {
        private readonly TcpListener listener;

        /// <summary>Starts listening on 127.0.0.1; port 0 takes a free port.</summary>
        public TimeServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public int Port { get; }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(client));
            }
        }

        private static void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                bool isGet = requestLine.StartsWith("GET ");
                string body = isGet ? DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() : "GET only";
                string head = (isGet ? "HTTP/1.1 200 OK" : "HTTP/1.1 405 Method Not Allowed") +
                    $"\r\nContent-Type: text/plain\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
                byte[] answer = Encoding.ASCII.GetBytes(head + body);
                stream.Write(answer, 0, answer.Length);
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        public static void Main(string[] args)
        {
            using (var server = new TimeServer(int.Parse(args[0])))
            {
                Console.WriteLine($"Time server on 127.0.0.1:{server.Port}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
