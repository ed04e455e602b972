// Stand-in for the maker's config and content servers: one small HTTP server on 127.0.0.1 that serves the
// files of stubs/Servers/data (copied next to the build output) by their path. The host and the tests start
// it on the port that the shipped settings (the plist's xmlUrl) name. Part of stubs/, see README.md.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Servers
{
    public static class LocalServer
    {
        static HttpListener listener;

        public static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "Servers", "data"); } }

        /// <summary>Starts serving on 127.0.0.1:port (once per process); false when the port is taken.</summary>
        public static bool Start(int port)
        {
            if (listener != null) return true;
            HttpListener candidate = new HttpListener();
            candidate.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try { candidate.Start(); }
            catch (HttpListenerException e)
            {
                Console.WriteLine("[Server] can't listen on 127.0.0.1:" + port + ": " + e.Message);
                return false;
            }
            listener = candidate;
            Task.Run(Serve);
            return true;
        }

        static async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        static void Answer(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(DataFolder, path));
            byte[] body;
            if (file.StartsWith(DataFolder) && File.Exists(file))
            {
                body = File.ReadAllBytes(file);
                context.Response.StatusCode = 200;
            }
            else
            {
                body = System.Text.Encoding.UTF8.GetBytes("Not found: " + path);
                context.Response.StatusCode = 404;
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
