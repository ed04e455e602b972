/*
 * Pushwoosh provider that keeps only the provider surface. It declares push, push-with-params and
 * local-notification events with private methods that raise them. Initialize and
 * SetPushwooshAlertEnable return at once, and IsProviderEnable just stores a flag.
 */
using UnityEngine;

using BRANODEX.Utils;
using BRANODEX.WSA;

namespace WSA_PluginManager
{
    public class WSAPushwooshProvider : IProvider
    {
        bool isProviderEnable = true;

        public event AdActionDoubleString RecivePushEvent;
        public event AdActionTripleString RecivePushWithParamsEvent;
        public event AdActionString RecivedLocalNotifEvent;

        void OnRecivePush(string json, string when)
        {
            if (RecivePushEvent != null)
                RecivePushEvent(json, when);
        }

        void OnRecivePushWithParams(string text, string additionalData, string type)
        {
            if (RecivePushWithParamsEvent != null)
                RecivePushWithParamsEvent(text, additionalData, type);
        }

        void OnReciveLocalNotif(string when)
        {
            if (RecivedLocalNotifEvent != null)
                RecivedLocalNotifEvent(when);
        }

        public event AdAction FalseBackFromBackgroundEvent;

        /// <summary>
        /// Returns immediately, so parent and ids are ignored.
        /// </summary>
        public void Initialize(Transform parent, string[] ids)
        {
            return;
        }

        public bool IsProviderEnable { get { return isProviderEnable; } set { isProviderEnable = value; } }

        public void SetPushwooshAlertEnable(bool enable)
        {
            return;
        }
    }
}
