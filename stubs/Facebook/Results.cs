// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the results its calls answer with, and the access token. Part of stubs/, see README.md.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    /// <summary>The user's access token; there is none on a phone without an account.</summary>
    public class AccessToken
    {
        internal AccessToken()
        {
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }

    /// <summary>A result read from the raw JSON the native side answers with, as the SDK reads it.</summary>
    internal class ResultBase : IResult
    {
        internal ResultBase(string rawResult, string error = null)
        {
            RawResult = rawResult;
            ResultDictionary = MiniJSON.Json.Deserialize(rawResult) as Dictionary<string, object>;
            Error = error;
            object value;
            if (Error == null && ResultDictionary != null && ResultDictionary.TryGetValue("error", out value))
            {
                Error = value as string;
            }
            Cancelled = ResultDictionary != null && ResultDictionary.TryGetValue("cancelled", out value) && value is bool cancelled && cancelled;
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult { get; private set; }

        public bool Cancelled { get; private set; }
    }

    // No answer of a phone without an account carries a token, a request or a post: those stay null; a link only
    // when the app was opened from one (FB.OpenedFromAppLink).
    internal sealed class LoginResult : ResultBase, ILoginResult
    {
        internal LoginResult(string rawResult) : base(rawResult)
        {
        }

        public AccessToken AccessToken { get; private set; }
    }

    internal sealed class AppLinkResult : ResultBase, IAppLinkResult
    {
        internal AppLinkResult(string rawResult) : base(rawResult)
        {
            object url;
            if (ResultDictionary != null && ResultDictionary.TryGetValue("url", out url))
            {
                Url = url as string;
            }
        }

        public string Url { get; private set; }
    }

    internal sealed class GraphResult : ResultBase, IGraphResult
    {
        internal GraphResult(string rawResult, string error) : base(rawResult, error)
        {
        }
    }

    internal sealed class AppRequestResult : ResultBase, IAppRequestResult
    {
        internal AppRequestResult(string rawResult) : base(rawResult)
        {
        }
    }

    internal sealed class ShareResult : ResultBase, IShareResult
    {
        internal ShareResult(string rawResult) : base(rawResult)
        {
        }
    }
}
