// Stand-in for the TCloud/WTM server, the MiniWtm dictionary host and the E7 term service: the HTTP
// listener on 127.0.0.1. Usage: mono TCloudServer.exe [-port 18080] [-data <folder>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TCloudServer
{
    public class Req
    {
        public string Method;
        public string Path;
        public string Cookie;
        public readonly Dictionary<string, string> Args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string key]
        {
            get { string v; return Args.TryGetValue(key, out v) ? v : ""; }
        }

        public void Parse(string query)
        {
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
                if (!Args.ContainsKey(key)) Args[key] = eq < 0 ? "" : Unescape(pair.Substring(eq + 1));
            }
        }

        private static string Unescape(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }

    public class Reply
    {
        public int Status = 200;
        public string Type;
        public string Body;
        public string SetCookie;
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 18080;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string name = args[i].TrimStart('-').ToLowerInvariant();
                if (name == "port") port = int.Parse(args[i + 1]);
                else if (name == "data") data = Path.GetFullPath(args[i + 1]);
                else { Console.Error.WriteLine("usage: TCloudServer.exe [-port N] [-data DIR]"); return 2; }
            }
            Service service = new Service(new Store(data));
            // A TcpListener rather than HttpListener: Mono's HttpWebRequest sends a POST without a body
            // with no Content-Length, which Mono's HttpListener refuses with 411.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("TCloudServer listening on http://127.0.0.1:{0}/ data={1}", port, data);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client, service));
            }
        }

        private static void Serve(TcpClient client, Service service)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = client.SendTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    Req req = Read(stream);
                    if (req == null) return;
                    Reply reply;
                    try { lock (service) reply = service.Handle(req); }
                    catch (Exception ex) { reply = new Reply { Status = 500, Type = "text/plain; charset=utf-8", Body = ex.Message }; }
                    Console.WriteLine("{0:HH:mm:ss} {1} {2} do={3} i={4} -> {5}", DateTime.Now, req.Method, req.Path, req["do"], req["i"], reply.Status);
                    Write(stream, reply);
                }
                catch (Exception ex) { Console.WriteLine("connection: " + ex.Message); }
            }
        }

        private static Req Read(NetworkStream stream)
        {
            List<byte> head = new List<byte>();
            while (head.Count < 4 || head[head.Count - 1] != '\n' || head[head.Count - 3] != '\n')
            {
                int b = stream.ReadByte();
                if (b < 0) return null;
                head.Add((byte)b);
            }
            string[] lines = Encoding.UTF8.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] first = lines[0].Split(' ');
            if (first.Length < 2) return null;
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string target = Regex.Replace(first[1], "^https?://[^/]*", "");
            int q = target.IndexOf('?');
            Req req = new Req { Method = first[0], Path = q < 0 ? target : target.Substring(0, q) };
            req.Parse(q < 0 ? "" : target.Substring(q + 1));
            string value;
            int length = headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0;
            if (length > 0)
            {
                if (headers.TryGetValue("Expect", out value) && value.ToLowerInvariant() == "100-continue")
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
                byte[] body = new byte[length];
                for (int n = 0, r; n < length; n += r)
                    if ((r = stream.Read(body, n, length - n)) <= 0) return null;
                if (headers.TryGetValue("Content-Type", out value) && value.Contains("x-www-form-urlencoded"))
                    req.Parse(Encoding.UTF8.GetString(body));
            }
            Match m = Regex.Match(headers.TryGetValue("Cookie", out value) ? value : "", @"(?:^|;)\s*E7SID=([^;]*)");
            req.Cookie = m.Success ? m.Groups[1].Value.Trim() : "";
            return req;
        }

        private static void Write(NetworkStream stream, Reply reply)
        {
            byte[] body = Encoding.UTF8.GetBytes(reply.Body);
            string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n{4}\r\n",
                reply.Status, reply.Status == 200 ? "OK" : reply.Status == 403 ? "Forbidden" : reply.Status == 404 ? "Not Found" : "Internal Server Error",
                reply.Type, body.Length, reply.SetCookie == null ? "" : "Set-Cookie: " + reply.SetCookie + "\r\n");
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
