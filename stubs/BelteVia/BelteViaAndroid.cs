// Stand-in for the BelteVia (renamed NativeX) Unity plugin's Android settings (BelteVia.UnityPlugin.BelteViaAndroid). Part of stubs/, see README.md.
namespace BelteVia.UnityPlugin
{
    public class BelteViaAndroid
    {
        public BelteViaAndroid(string appId, string publisherUserId)
        {
            AppId = appId;
        }

        public string AppId { get; private set; }
        public bool disableLegacyIDs { get; set; }
    }
}
