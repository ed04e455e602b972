// Stand-in for the Cheetah Mobile consent (CMP) SDK binding: no consent card is pending. Part of stubs/, see README.md.
namespace Cheetah
{
    public static class CMPSDKBindings
    {
        /// <summary>Whether the settings button should show its red dot for a pending consent card: none is pending.</summary>
        public static bool CMPCanShowSettingCardRedDot()
        {
            return false;
        }
    }
}
