namespace Events
{
    /// <summary>
    /// The names of the analytics events' fields and values.
    /// </summary>
    public static class EventsDataNames
    {
        public static class CurrencyFields
        {
            public enum ProduceSources
            {
                ByVideo,
                BySocialNetwork
            }
        }
    }
}
