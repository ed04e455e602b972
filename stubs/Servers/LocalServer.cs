// Stand-in for the maker's config and content servers: one small HTTP server on 127.0.0.1 that serves the
// files of stubs/Servers/data (copied next to the build output) by their path, and answers the reward-code
// server's endpoint from the data file rewards/codes.json (a code redeemed is used while the server runs, the file
// stays as it is). The host and the tests start it on the port that the shipped settings (the plist's xmlUrl)
// name. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public static class LocalServer
    {
        static HttpListener listener;
        static readonly HashSet<string> redeemed = new HashSet<string>();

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
            if (path == "CodeRewards/Rewards/send")
            {
                body = Encoding.UTF8.GetBytes(RewardForCode(context.Request.QueryString["code"], context.Request.QueryString["t"], context.Request.QueryString["r"]));
                context.Response.StatusCode = 200;
            }
            else if (file.StartsWith(DataFolder) && File.Exists(file))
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

        /// <summary>
        /// The reward server's answer to send?code=C&amp;t=T&amp;r=R, where R is md5(key_C_T) with the key of the data
        /// file; the file lists each code's rewards and the codes already used, and a code redeemed here is used from then on.
        /// </summary>
        static string RewardForCode(string code, string time, string signature)
        {
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(DataFolder, "rewards", "codes.json")));
            string expected = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(data.Value<string>("key") + "_" + code + "_" + time))).ToLowerInvariant();
            string error = null;
            if (signature != expected) error = "AUTHORIZATION_FAILED";
            else if (!data.Value<bool>("enabled")) error = "CAMPAIGN_DISABLED";
            else if (((JArray)data["used"]).Values<string>().Contains(code) || redeemed.Contains(code)) error = "CODE_USED";
            else if (code == null || data["codes"][code] == null) error = "WRONG_CODE";
            if (error != null) return new JObject(new JProperty("Success", false), new JProperty("Error", error)).ToString();
            redeemed.Add(code);
            return new JObject(new JProperty("Success", true), new JProperty("Rewards", data["codes"][code])).ToString();
        }
    }
}
