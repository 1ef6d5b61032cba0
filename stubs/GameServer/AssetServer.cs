// Stand-in for the game's asset-bundle web server: GET /upload_ab/<name>.unity3d answers a zip of {assetsRoot}/Bundles/<name>/ (HTTP/1.1 on 127.0.0.1).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    // One request a connection: reads the request head, answers 200 (the zip) or 404, closes.
    internal sealed class AssetServer : IDisposable
    {
        static readonly Regex Path = new Regex(@"^/upload_ab/([A-Za-z0-9_\-]+)\.unity3d(\?.*)?$");
        readonly string root;
        TcpListener listener;

        internal AssetServer(string assetsRoot) { root = assetsRoot; }
        internal int Port { get; private set; }

        internal void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var l = listener;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                    Task.Run(() => Serve(c));
                }
            }) { IsBackground = true, Name = "GameServer http" }.Start();
        }

        void Serve(TcpClient c)
        {
            using (c)
                try
                {
                    var s = c.GetStream();
                    s.ReadTimeout = 10000;
                    string head = ReadHead(s);
                    if (head == null) return;
                    var line = head.Substring(0, Math.Max(0, head.IndexOf("\r\n", StringComparison.Ordinal))).Split(' ');
                    var m = line.Length == 3 && line[0] == "GET" ? Path.Match(line[1]) : Match.Empty;
                    string dir = m.Success ? System.IO.Path.Combine(root, "Bundles", m.Groups[1].Value) : null;
                    if (dir != null && Directory.Exists(dir)) Reply(s, "200 OK", "application/zip", Zip(dir));
                    else Reply(s, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("Not found\n"));
                }
                catch (Exception) { }
        }

        // The request line and headers, up to the blank line (null if the client closes first or sends too much).
        static string ReadHead(NetworkStream s)
        {
            var sb = new StringBuilder();
            var buf = new byte[1];
            while (sb.Length < 16384 && s.Read(buf, 0, 1) == 1)
            {
                sb.Append((char)buf[0]);
                if (sb.Length >= 4 && sb[^1] == '\n' && sb[^2] == '\r' && sb[^3] == '\n' && sb[^4] == '\r') return sb.ToString();
            }
            return null;
        }

        static void Reply(NetworkStream s, string status, string type, byte[] body)
        {
            var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            s.Write(head, 0, head.Length);
            s.Write(body, 0, body.Length);
            s.Flush();
            s.Socket.Shutdown(SocketShutdown.Send);
        }

        // The folder's files (not its subfolders) as entries at the zip root, in file-name order (the first is the bundle's mainAsset).
        static byte[] Zip(string dir)
        {
            var files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (var f in files) zip.CreateEntryFromFile(f, System.IO.Path.GetFileName(f));
            return ms.ToArray();
        }

        public void Dispose() => listener?.Stop();
    }
}
