// Plain stand-in for the chat HTTP endpoint that ChatHttpAPI (and HttpRequest) talk to, an HttpListener on
// 127.0.0.1, on a free port. It reads the form of each request (the url-encoded
// body of a POST, else the query string) and answers with JSON text built from it:
// {"code":0,"method":"POST","path":"/chat/send","data":{"field":"value",...}}, in the fields' order. It keeps
// what it received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    public class ChatHttpServer : IDisposable
    {
        // One request as the stand-in read it.
        public class Request
        {
            public string Method;
            public string Path;
            public string ContentType;
            public List<KeyValuePair<string, string>> Form = new List<KeyValuePair<string, string>>();
        }

        readonly HttpListener listener = new HttpListener();
        readonly List<Request> received = new List<Request>();

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        public ChatHttpServer()
        {
            Port = FreePort();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "ChatHttpServer" }.Start();
        }

        public Request[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; } // stopped
                try { Answer(context); }
                catch (Exception) { } // the client went away
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            var request = new Request { Method = req.HttpMethod, Path = req.Url.AbsolutePath, ContentType = req.ContentType };
            string form = req.Url.Query.TrimStart('?');
            if (req.HasEntityBody)
            {
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) form = reader.ReadToEnd();
            }
            foreach (string pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                request.Form.Add(new KeyValuePair<string, string>(Decode(eq < 0 ? pair : pair.Substring(0, eq)), eq < 0 ? "" : Decode(pair.Substring(eq + 1))));
            }
            lock (received) received.Add(request);

            var json = new StringBuilder("{\"code\":0,\"method\":").Append(Quote(request.Method))
                .Append(",\"path\":").Append(Quote(request.Path)).Append(",\"data\":{");
            for (int i = 0; i < request.Form.Count; i++)
            {
                if (i > 0) json.Append(',');
                json.Append(Quote(request.Form[i].Key)).Append(':').Append(Quote(request.Form[i].Value));
            }
            json.Append("}}");

            byte[] body = Encoding.UTF8.GetBytes(json.ToString());
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        static string Decode(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        static string Quote(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
