// Stand-in for the Cheetah Mobile consent (CMP) SDK binding: no consent card is pending, unless a test's own call
// says so (until the next boot). Part of stubs/, see README.md.
namespace Cheetah
{
    public static class CMPSDKBindings
    {
        /// <summary>Only a test sets this: a consent card waits for the player.</summary>
        public static bool SettingCardPendingForTests;


        /// <summary>Whether the settings button should show its red dot for a pending consent card.</summary>
        public static bool CMPCanShowSettingCardRedDot()
        {
            return SettingCardPendingForTests;
        }
    }
}
