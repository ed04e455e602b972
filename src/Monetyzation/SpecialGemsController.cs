using UnityEngine;

namespace Monetyzation
{
    /// <summary>
    /// The special gems of a special event, collected in levels or given for videos and spent on the event's
    /// gifts. It keeps how many came in since the gift panel last showed them.
    /// </summary>
    public class SpecialGemsController : SavedCounter
    {
        private static SpecialGemsController instance;

        public static SpecialGemsController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<SpecialGemsController>();
                }
                return instance;
            }
        }

        private const string lastIncreaseDataName = "lastSpecialGemsIncrease";

        protected override string DataName
        {
            get { return "specialGems"; }
        }

        /// <summary>Gems for a video at the end of a run; 0 gives as many as the run collected.</summary>
        public int GemsByVideoOnEnd
        {
            get { return PluginManagerUtils.GetKeyValue("DL_SpecialGemsByVideoOnEnd", 0); }
        }

        public int GemsByVideoOnMenu
        {
            get { return PluginManagerUtils.GetKeyValue("DL_SpecialGemsByVideoOnMenu", 10); }
        }

        public int SpecialGems()
        {
            return Count;
        }

        public void Increase(int gems)
        {
            Count += gems;
            SetLastSpecialGemsIncreaseAmount(LastSpecialGemsIncreaseAmount() + gems);
        }

        public void Spend(int gems)
        {
            Count -= gems;
        }

        public int LastSpecialGemsIncreaseAmount()
        {
            return UserDataManager.Instance.LoadInt(lastIncreaseDataName, 0);
        }

        public void SetLastSpecialGemsIncreaseAmount(int gems)
        {
            UserDataManager.Instance.Save(lastIncreaseDataName, gems);
        }
    }
}
