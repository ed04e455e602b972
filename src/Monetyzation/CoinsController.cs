using Events;
using UnityEngine;

namespace Monetyzation
{
    /// <summary>
    /// The player's coins.
    /// </summary>
    public class CoinsController : SavedCounter
    {
        private static CoinsController instance;

        public static CoinsController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<CoinsController>();
                }
                return instance;
            }
        }

        protected override string DataName
        {
            get { return "coins"; }
        }


        public void IncreaseCoins(int amount, EventsDataNames.CurrencyFields.ProduceSources source, bool sendEvent)
        {
            Count += amount;
            if (sendEvent)
            {
                EventsSender.CoinsProducedReport(amount, source);
            }
        }
    }
}
