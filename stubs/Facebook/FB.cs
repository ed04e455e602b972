// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a phone without a Facebook account. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
    }

    /// <summary>
    /// The SDK's entry point. As on a phone without a Facebook account: Init succeeds in the next frame, a login,
    /// an app request or a share is cancelled by the user, a Graph call answers the Graph API's error for a call
    /// without an access token, GetAppLink answers with no Url (unless a test has set OpenedFromAppLink); every
    /// answer comes in the next frame. Each call prints one line [Facebook] ... As in the SDK, a call that needs the
    /// SDK loaded before Init has completed throws a NullReferenceException.
    /// </summary>
    public static class FB
    {
        /// <summary>The Facebook app link the app was opened with: none, unless a test sets one.</summary>
        public static string OpenedFromAppLink;


        // The SDK keeps its native side on this object; a new Engine.Boot destroys it, so the SDK starts afresh.
        static FacebookGameObject pluginObject;

        static FacebookGameObject plugin
        {
            get { return pluginObject != null && pluginObject.gameObject != null ? pluginObject : null; }
        }

        public static bool IsInitialized
        {
            get { return plugin != null && plugin.initialized; }
        }

        public static bool IsLoggedIn
        {
            get { return plugin != null && plugin.initialized && AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            if (plugin != null)
            {
                Print("Init(): FB.Init() has already been called. You only need to call this once and only once.");
                return;
            }
            Print("Init(): initialized in the next frame");
            GameObject go = new GameObject("UnityFacebookSDKPlugin");
            UnityEngine.Object.DontDestroyOnLoad(go);
            FacebookGameObject loading = go.AddComponent<FacebookGameObject>();
            pluginObject = loading;
            Device.Frames.Next(() =>
            {
                if (loading == null || loading.gameObject == null)
                {
                    return;
                }
                loading.initialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn("LogInWithReadPermissions", permissions, callback);
        }

        public static void LogOut()
        {
            Loaded("LogOut()");
            Print("LogOut()");
            AccessToken.CurrentAccessToken = null;
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            string call = "AppRequest(\"" + message + "\", to: " + List(to) + ", title: \"" + title + "\", data: \"" + data + "\")";
            FacebookGameObject facebook = Loaded(call);
            Print(call + ": no account, cancelled");
            Answer(facebook, callback, new AppRequestResult(Cancelled(facebook)));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            string call = "ShareLink(" + contentURL + ", \"" + contentTitle + "\", \"" + contentDescription + "\", " + photoURL + ")";
            FacebookGameObject facebook = Loaded(call);
            Print(call + ": no account, cancelled");
            Answer(facebook, callback, new ShareResult(Cancelled(facebook)));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            string call = "API(" + method + " " + query + (formData == null ? "" : ", " + string.Join(", ", formData.Select(p => p.Key + "=" + p.Value))) + ")";
            FacebookGameObject facebook = Loaded(call);
            Print(call + ": no access token, error");
            Dictionary<string, object> error = new Dictionary<string, object>
            {
                { "message", "An access token is required to request this resource." },
                { "type", "OAuthException" },
                { "code", 104L }
            };
            Dictionary<string, object> body = new Dictionary<string, object> { { "error", error } };
            string raw = MiniJSON.Json.Serialize(body);
            Answer(facebook, callback, new GraphResult(raw, (string)error["message"]));
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            FacebookGameObject facebook = Loaded("GetAppLink()");
            Print("GetAppLink(): " + (OpenedFromAppLink == null ? "no app link" : OpenedFromAppLink));
            Dictionary<string, object> answer = new Dictionary<string, object>
            {
                { "did_complete", true },
                { "callback_id", facebook.NextCallbackId() }
            };
            if (OpenedFromAppLink != null)
            {
                answer["url"] = OpenedFromAppLink;
            }
            Answer(facebook, callback, new AppLinkResult(MiniJSON.Json.Serialize(answer)));
        }

        static void LogIn(string name, IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            string call = name + "(" + List(permissions) + ")";
            FacebookGameObject facebook = Loaded(call);
            Print(call + ": no account, cancelled");
            Answer(facebook, callback, new LoginResult(Cancelled(facebook)));
        }

        // The SDK's facade is there only once Init has completed; before that its calls throw.
        static FacebookGameObject Loaded(string call)
        {
            if (plugin == null || !plugin.initialized)
            {
                Print(call + ": Facebook object is not yet loaded. Did you call FB.Init()?");
                throw new NullReferenceException("Facebook object is not yet loaded.  Did you call FB.Init()?");
            }
            return plugin;
        }

        static string Cancelled(FacebookGameObject facebook)
        {
            return MiniJSON.Json.Serialize(new Dictionary<string, object>
            {
                { "cancelled", true },
                { "callback_id", facebook.NextCallbackId() }
            });
        }

        static void Answer<T>(FacebookGameObject facebook, FacebookDelegate<T> callback, T result) where T : IResult
        {
            Device.Frames.Next(() =>
            {
                if (facebook != null && facebook.gameObject != null && callback != null)
                {
                    callback(result);
                }
            });
        }

        static string List(IEnumerable<string> items)
        {
            return items == null ? "" : string.Join(", ", items);
        }

        static void Print(string line)
        {
            Console.WriteLine("[Facebook] " + line);
        }
    }

    /// <summary>The object the SDK's native side answers to.</summary>
    internal sealed class FacebookGameObject : MonoBehaviour
    {
        internal bool initialized;
        int callbacks;

        internal string NextCallbackId()
        {
            callbacks++;
            return callbacks.ToString();
        }
    }
}
