/*
 * Acts as an HTTPS proxy on a loopback port so the app's HttpClients get canned answers. The
 * constructor starts the listener, points HttpClient.DefaultProxy at it and starts an accept loop
 * that serves each connection on its own task. Serving one connection reads the CONNECT head and
 * answers it, then switches the stream to TLS with the certificate loaded from the state
 * directory. It passes the tunnelled request's path to the answer function and sends one response
 * before closing. Dispose puts back the earlier proxy and stops the listener.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace MyCylenex.Tests
{
    // Answers the app's requests in place of the services' stand-in, for answers its data file
    // doesn't give: the app's HttpClients reach it through HttpClient.DefaultProxy, and it speaks
    // TLS with the certificate that stubs/servers/start made for the three names.
    public sealed class Services : IDisposable
    {
        const string State = "/var/tmp/mycylenex-services/";
        /// <summary>
        /// Port 0 lets the system choose a free port, which the constructor reads back from
        /// LocalEndpoint.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Kept so that Dispose can restore the proxy that was in place before this object existed.
        /// </summary>
        readonly IWebProxy before = HttpClient.DefaultProxy;
        readonly X509Certificate2 certificate = X509Certificate2.CreateFromPemFile(State + "server.pem", State + "server.key");
        readonly Func<string, string> answer;

        // answer: the body for a request's path, or null for 404.
        public Services(Func<string, string> answer)
        {
            this.answer = answer;
            listener.Start();
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Task.Run(Accept);
        }

        async Task Accept()
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                // Not awaited, so a slow connection never holds up accepting the next one.
                _ = Task.Run(() => Serve(client));
            }
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                // This first head is the CONNECT request, and its target host is ignored, so every
                // host gets the same certificate.
                await ReadHead(stream);
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
                using var tls = new SslStream(stream);
                await tls.AuthenticateAsServerAsync(certificate);
                // For a head of "GET /x?y HTTP/1.1", index 1 is "/x?y", query included.
                var body = answer((await ReadHead(tls)).Split(' ')[1]);
                var bytes = Encoding.UTF8.GetBytes(body ?? "");
                var head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
                    + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
                await tls.WriteAsync(Encoding.ASCII.GetBytes(head).Concat(bytes).ToArray());
            }
        }

        static async Task<string> ReadHead(Stream stream)
        {
            var head = new StringBuilder();
            var one = new byte[1];
            // Reading one byte at a time means nothing after the blank line is consumed, which
            // matters after CONNECT, where the TLS handshake follows at once. If the stream ends
            // early, the partial head is returned.
            while (!head.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(one) == 1)
                head.Append((char)one[0]);
            return head.ToString();
        }

        public void Dispose()
        {
            HttpClient.DefaultProxy = before;
            listener.Stop();
        }
    }
}
