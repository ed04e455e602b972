// Stand-in for Stan's Assets Android Native: its singletons and its Twitter client, on a phone without a Twitter account. Part of stubs/, see README.md.
using System;
using Device;
using UnityEngine;

namespace SA_Common
{
    /// <summary>The component singleton: found in the scene or made on a new object named after the type.</summary>
    public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null || _instance.gameObject == null)
                {
                    _instance = UnityEngine.Object.FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                        DontDestroyOnLoad(_instance.gameObject);
                    }
                }
                return _instance;
            }
        }
    }
}

namespace TW
{
    public class TWResult
    {
        public TWResult(bool isSucceeded)
        {
            IsSucceeded = isSucceeded;
        }

        public bool IsSucceeded { get; private set; }
    }

    /// <summary>
    /// The Twitter client as on a phone without a Twitter account: Init succeeds, authentication fails (and so
    /// does a post that needs it); every answer comes in the next frame. Each call prints one line [Twitter] ...
    /// </summary>
    public class AndroidTwitterManager : SA_Common.SA_Singleton<AndroidTwitterManager>
    {
        public event Action<TWResult> OnTwitterInitedAction;
        public event Action<TWResult> OnAuthCompleteAction;
        public event Action<TWResult> OnPostingCompleteAction;
#pragma warning disable CS0067 // raised by the user data request, which nothing calls
        public event Action<TWResult> OnUserDataRequestCompleteAction;
#pragma warning restore CS0067

        // No user ever signs in on this phone.
        public bool IsAuthed { get; private set; }

        public void Init(string consumerKey, string consumerSecret)
        {
            Print("Init(\"" + consumerKey + "\", \"" + consumerSecret + "\"): inited, no user signed in");
            Frames.Next(() => Raise(OnTwitterInitedAction, new TWResult(true)));
        }

        public void AuthenticateUser()
        {
            Print("AuthenticateUser(): no account, fails");
            Frames.Next(() => Raise(OnAuthCompleteAction, new TWResult(false)));
        }

        public void PostWithAuthCheck(string status)
        {
            Print("PostWithAuthCheck(\"" + status + "\"): not signed in, authentication fails, not posted");
            Frames.Next(() =>
            {
                Raise(OnAuthCompleteAction, new TWResult(false));
                Raise(OnPostingCompleteAction, new TWResult(false));
            });
        }

        public void LogOut()
        {
            Print("LogOut()");
            IsAuthed = false;
        }

        void Raise(Action<TWResult> handlers, TWResult result)
        {
            if (this != null && gameObject != null && handlers != null)
            {
                handlers(result);
            }
        }

        static void Print(string line)
        {
            Console.WriteLine("[Twitter] " + line);
        }
    }
}
