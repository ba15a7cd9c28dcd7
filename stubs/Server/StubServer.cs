// Stand-in for the app's content server: answers a request for path P with the file DATA_DIR/P.json.
// Any method; the query string is ignored; 404 with an empty body when there is no such file or the
// path would leave DATA_DIR. Nothing is recorded. Tests may include this file and start it in-process.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Server
{
    public class StubServer : IDisposable
    {
        readonly string dataDir;
        readonly HttpListener listener = new HttpListener();
        Thread loop;

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port + "/";

        public StubServer(string dataDir, int port)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            Port = port;
            listener.Prefixes.Add(Url);
        }

        public void Start()
        {
            listener.Start();
            loop = new Thread(Serve) { IsBackground = true, Name = "StubServer" };
            loop.Start();
        }

        public void Stop()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }

        public void Dispose() => Stop();

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string file = FileFor(context.Request.Url.AbsolutePath);
                if (file == null || !File.Exists(file))
                {
                    response.StatusCode = 404;
                    response.ContentLength64 = 0;
                }
                else
                {
                    byte[] body = File.ReadAllBytes(file);
                    response.StatusCode = 200;
                    response.ContentType = "application/json";
                    response.ContentLength64 = body.Length;
                    if (context.Request.HttpMethod != "HEAD")
                    {
                        response.OutputStream.Write(body, 0, body.Length);
                    }
                }
                response.Close();
            }
            catch (Exception)
            {
                try { response.Abort(); } catch (Exception) { }
            }
        }

        /// <summary>DATA_DIR/P.json for the URL path P, or null when P is empty or leaves DATA_DIR.</summary>
        string FileFor(string urlPath)
        {
            string path = Uri.UnescapeDataString(urlPath ?? "").Trim('/');
            if (path.Length == 0 || path.Contains('\0'))
            {
                return null;
            }
            string full = Path.GetFullPath(Path.Combine(dataDir, path + ".json"));
            string root = dataDir.EndsWith(Path.DirectorySeparatorChar) ? dataDir : dataDir + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.Ordinal) ? full : null;
        }
    }
}
