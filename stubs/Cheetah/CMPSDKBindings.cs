// Stand-in for the Cheetah Mobile consent (CMP) SDK binding: no consent card is pending, unless the environment
// variable DANCING_LINE_CONSENT_CARD is "pending" or a test's own call says so (until the next boot). Part of stubs/, see README.md.
namespace Cheetah
{
    public static class CMPSDKBindings
    {
        /// <summary>A consent card waits for the player: as the environment says at boot, or as a test sets it.</summary>
        public static bool SettingCardPendingForTests = System.Environment.GetEnvironmentVariable("DANCING_LINE_CONSENT_CARD") == "pending";


        /// <summary>Whether the settings button should show its red dot for a pending consent card.</summary>
        public static bool CMPCanShowSettingCardRedDot()
        {
            return SettingCardPendingForTests;
        }
    }
}
