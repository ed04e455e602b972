using System;
using System.Globalization;
using BRANODEX.Utils;
using UnityEngine;

namespace Monetyzation
{
    /// <summary>
    /// The gifts of a special event, opened one after the other with special gems. Each gift has a price
    /// (the config's DL_SpecialGiftPrices); on the progress bar a gift sits at its share of all the prices.
    /// The gems the player holds fill the bar towards the next gift.
    /// </summary>
    public class SpecialGiftController : MonoBehaviour
    {
        private static SpecialGiftController instance;

        public static SpecialGiftController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<SpecialGiftController>();
                }
                return instance;
            }
        }

        private const string openedGiftsDataName = "openedSpecialGifts";
        private const string panelShowedDataName = "specialGiftPanelShowed";

        public event Action SpecialGiftInitEvent;

        public int[] SpecialGiftPrices = new int[0];

        /// <summary>Where each gift sits on the progress bar (0-1).</summary>
        public float[] giftPercentages = new float[0];

        /// <summary>How far towards the next gift the bar was last shown (0-1).</summary>
        public float lastPercentToNextGift;

        public int openedGiftsCount
        {
            get { return UserDataManager.Instance.LoadInt(openedGiftsDataName, 0); }
            private set { UserDataManager.Instance.Save(openedGiftsDataName, value); }
        }

        public bool isReachedMaxGifts
        {
            get { return openedGiftsCount >= SpecialGiftPrices.Length; }
        }

        /// <summary>True only the first time it is asked: the gift panel is showing for the first time.</summary>
        public bool isFirstTimeShowed
        {
            get
            {
                bool first = !UserDataManager.Instance.LoadBool(panelShowedDataName, false);
                UserDataManager.Instance.Save(panelShowedDataName, true);
                return first;
            }
        }

        public int specialGiftPrice
        {
            get { return isReachedMaxGifts ? 0 : SpecialGiftPrices[openedGiftsCount]; }
        }

        /// <summary>The gems already spent on the opened gifts.</summary>
        public int spendGemsForActualGifts
        {
            get
            {
                int spent = 0;
                for (int i = 0; i < openedGiftsCount && i < SpecialGiftPrices.Length; i++)
                {
                    spent += SpecialGiftPrices[i];
                }
                return spent;
            }
        }

        public float lastOpenedGiftPercentage
        {
            get { return openedGiftsCount > 0 ? giftPercentages[Math.Min(openedGiftsCount, giftPercentages.Length) - 1] : 0f; }
        }

        /// <summary>The part of the bar between the last opened gift and the next one.</summary>
        public float percentageToNextGift
        {
            get { return isReachedMaxGifts ? 0f : giftPercentages[openedGiftsCount] - lastOpenedGiftPercentage; }
        }

        /// <summary>How far the gems held go towards the next gift (0-1).</summary>
        public float currentPercentToNextGift
        {
            get { return isReachedMaxGifts ? 1f : Mathf.Clamp01((float)SpecialGemsController.Instance.SpecialGems() / specialGiftPrice); }
        }

        public bool canOpenGift
        {
            get { return !isReachedMaxGifts && SpecialGemsController.Instance.SpecialGems() >= specialGiftPrice; }
        }

        private void Start()
        {
            PluginManagerUtils.CallWhenReady(Init);
        }

        private void Init()
        {
            string[] prices = PluginManagerUtils.GetKeyValue("DL_SpecialGiftPrices", "50,100,150").Split(',');
            SpecialGiftPrices = new int[prices.Length];
            int sum = 0;
            for (int i = 0; i < prices.Length; i++)
            {
                SpecialGiftPrices[i] = int.Parse(prices[i].Trim(), CultureInfo.InvariantCulture);
                sum += SpecialGiftPrices[i];
            }
            giftPercentages = new float[prices.Length];
            int cumulative = 0;
            for (int i = 0; i < prices.Length; i++)
            {
                cumulative += SpecialGiftPrices[i];
                giftPercentages[i] = (float)cumulative / sum;
            }

            if (SpecialGiftInitEvent != null)
            {
                SpecialGiftInitEvent();
            }
        }

        public void OpenGift()
        {
            if (!canOpenGift)
            {
                return;
            }
            if (PMLogger.DEBUG) PMLogger.Log("Special gift " + (openedGiftsCount + 1) + " opened");
            SpecialGemsController.Instance.Spend(specialGiftPrice);
            openedGiftsCount++;
            lastPercentToNextGift = 0f;
        }
    }
}
