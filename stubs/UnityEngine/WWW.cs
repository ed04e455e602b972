// Stand-in for the Unity engine (UnityEngine): WWW doing a real HTTP GET/POST (or reading a file:// URL)
// without blocking the frame loop; while a request is in flight the loop keeps simulated time no faster
// than the real clock. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<WWW> pending = new List<WWW>();

        readonly Task<(byte[] body, string error)> task;

        public string url { get; private set; }

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Fetch(url, postData, headers);
            lock (pending) pending.Add(this);
        }

        static async Task<(byte[], string)> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                    return File.Exists(path) ? (await File.ReadAllBytesAsync(path), null) : (new byte[0], "Couldn't open file " + path);
                }
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    return (body, error);
                }
            }
            catch (Exception e)
            {
                return (new byte[0], e.InnerException?.Message ?? e.Message);
            }
        }

        /// <summary>Called by the frame loop: with requests in flight, a frame lasts at least its step of real time.</summary>
        internal static void Pace()
        {
            Task[] inFlight;
            lock (pending)
            {
                pending.RemoveAll(w => w.task.IsCompleted);
                inFlight = pending.Select(w => (Task)w.task).ToArray();
            }
            if (inFlight.Length > 0) Task.WaitAny(inFlight, TimeSpan.FromSeconds(Engine.Step));
        }

        internal static void Clear() { lock (pending) pending.Clear(); }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? task.Result.error : null; } }
        public byte[] bytes { get { return isDone ? task.Result.body : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (!t.LoadImage(bytes)) t = new Texture2D(8, 8);
                return t;
            }
        }

        public Texture2D textureNonReadable { get { return texture; } }

        public void Dispose() { }
    }
}
