/*
 * Facebook provider that does no work itself. Each public operation forwards to a static Action
 * hook that outside code assigns, and does nothing while that hook is null. State is static and
 * shared by all instances. The getters return userID, accessToken or logedIn after running their
 * hooks, so a hook must update its field before returning for the value to be current. Login
 * completion arrives through the static FacebookLoginSuccess, which passes a
 * WSAFacebookLoginResult to onFacebookLoginCompletedWithResult and then raises
 * facebookLoginSuccess.
 */
using System;
using System.Collections.Generic;

using Facebook.Unity;

using UnityEngine;

using BRANODEX.Utils;

namespace WSA_PluginManager
{
    public class WSAFacebookProvider : IProvider
    {
        /// <summary>
        /// Static, so every instance reads the same value. It stays empty until outside code writes
        /// it.
        /// </summary>
        public static string userID = string.Empty;
        public static string accessToken = string.Empty;

        /// <summary>
        /// Set only by Initialize and read by IsFacebookInitialized.
        /// </summary>
        bool initialized;

        public static Action initialize = null;
        public static Action facebookLogin = null;
        public static Action facebookLogout = null;
        public static Action facebookUserId = null;
        public static Action facebookAccessToken = null;
        public static Action facebookIsLoggedIn = null;
        /// <summary>
        /// Receives only message, title and completion handler; FacebookAppRequest drops its other
        /// arguments.
        /// </summary>
        public static Action<string,string, Action<string,object>> facebookAppRequest = null;
        /// <summary>
        /// Receives path, parameters and handler. No overload passes the HTTP method on.
        /// </summary>
        public static Action<string, Dictionary<string,object>, Action<string,object>> facebookGraphRequest = null;
        public static Action<string, string, string, string> facebookShare = null;
        public static Action<string, string, string, List<string>> facebookInvite = null;
        public static Action facebookLoginSuccess = null;
        public static Action facebookLoginFail = null;
        public static bool logedIn = false;
        public static Action<ILoginResult> onFacebookLoginCompletedWithResult;

        bool isProviderEnable = true;
        public bool IsProviderEnable { get { return isProviderEnable; } set { isProviderEnable = value; } }

        public event AdAction FalseBackFromBackgroundEvent;
        public event AdAction FacebookInviteFailEvent;
        public event AdAction FacebookInviteCompletedEvent;


        public void FacebookInviteFail()
        {
            if (FacebookInviteFailEvent != null)
                FacebookInviteFailEvent();
        }

        public void FacebookInviteCompleted()
        {
            if(FacebookInviteCompletedEvent!=null)
                FacebookInviteCompletedEvent();
        }

        void OnFalseBackFromBackground()
        {
            if (FalseBackFromBackgroundEvent != null)
                FalseBackFromBackgroundEvent();
        }

        // IProvider methods
        public void Initialize(Transform parent, string[] ids)
        {
            initialized = true;
        }

        public void FacebookLogin()
        {
            if (facebookLogin != null)
                facebookLogin();
        }

        public void FacebookInvite ( string subject, string inviteMessage, string inviteLink, List<string> toFBUsers = null ) {
            // A null recipient list becomes an empty one, so the hook never receives null.
            if (toFBUsers == null)
                toFBUsers = new List<string>();

            if (facebookInvite != null)
                facebookInvite (subject, inviteMessage, inviteLink, toFBUsers);
        }

        public void FacebookShare ( string subject, string link, string picture, string shareMessage )
        {
            if (facebookShare != null)
                facebookShare (subject, link, picture, shareMessage);
        }

        /// <summary>
        /// Parses the JSON text with MiniJSON into nested dictionaries, lists and plain values.
        /// </summary>
        public static object DeserializeJson( string json ) {
            return MiniJSON.Json.Deserialize( json );
        }
        
        public static void FacebookLoginSuccess() {
            Debug.Log("FACEBOOK LOGIN SUCESS");

            ILoginResult loginResult = new WSAFacebookLoginResult();

            // The result callback runs before the plain success action.
            if ( onFacebookLoginCompletedWithResult != null )
                onFacebookLoginCompletedWithResult(loginResult);

            if (facebookLoginSuccess != null)
                facebookLoginSuccess();
        }

        public void FacebookLogout() {
            if (facebookLogout != null)
                facebookLogout();
        }

        public string FacebookUserId() {
            // Calls the hook first so it can refresh userID, then returns the static field.
            // Without a hook this returns the last stored value.
            if (facebookUserId != null)
                facebookUserId();
            return userID;
        }

        public string FacebookAccessToken() {
            if (facebookAccessToken != null)
                facebookAccessToken();
            return accessToken;
        }

        public bool IsFacebookLoggedIn() {
            if (facebookIsLoggedIn != null)
                facebookIsLoggedIn();
            return logedIn;
        }

        public bool IsFacebookInitialized() {
            return initialized;
        }

        public void FacebookGraphRequest( string path, HTTPMethod httpMethod, Dictionary<string,object> parameters, Action<string,object> completionHandler) {
            if (facebookGraphRequest != null)
                facebookGraphRequest(path, parameters, completionHandler);
        }

        /// <summary>
        /// This overload and the next pass null parameters to the hook.
        /// </summary>
        public void FacebookGraphRequest( string path, HTTPMethod httpMethod, Action<string,object> completionHandler)
        {
            if (facebookGraphRequest != null)
                facebookGraphRequest(path,null,completionHandler);
        }

        public void FacebookGraphRequest( string path, Action<string,object> completionHandler)
        {
            if (facebookGraphRequest != null)
                facebookGraphRequest(path,null,completionHandler);
        }

        public void FacebookAppRequest( string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string,object> completionHandler)
        {
            if (facebookAppRequest != null)
                facebookAppRequest(message, title, completionHandler);
        }
    }

    /// <summary>
    /// Result used for every successful login: Cancelled is false, and AccessToken, Error,
    /// RawResult and ResultDictionary are all null.
    /// </summary>
    public class WSAFacebookLoginResult : ILoginResult {

        public AccessToken AccessToken {
            get {
                return null;
            }
        }

        public bool Cancelled {
            get {
                return false;
            }
        }

        public string Error {
            get {
                return null;
            }
        }

        public string RawResult {
            get {
                return null;
            }
        }

        public IDictionary<string, object> ResultDictionary {
            get {
                return null;
            }
        }
    }
}
