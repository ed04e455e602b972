/*
 * Sharing provider with no behaviour: Initialize, both OpenSharePanel overloads and SendEmail
 * return immediately. The only other member is FalseBackFromBackgroundEvent with its private
 * raiser.
 */
using UnityEngine;

namespace WSA_PluginManager
{
    public class WSASharingProvider
    {
        public event AdAction FalseBackFromBackgroundEvent;
        void OnFalseBackFromBackground()
        {
            if (FalseBackFromBackgroundEvent != null)
                FalseBackFromBackgroundEvent();
        }

        // IProvider methods
        public void Initialize()
        {
            return;
        }

        public void OpenSharePanel(string[] shareItems)
        {
            return;
        }

        public void OpenSharePanel(string[] shareItems, string mailTitle)
        {
            return;
        }

        public void SendEmail(string body, string email, string subject)
        {
            return;
        }
    }
}
