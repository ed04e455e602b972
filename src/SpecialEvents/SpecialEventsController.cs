namespace SpecialEvents
{
    /// <summary>
    /// The game's special events (a holiday's gems and gifts): the config's DL_SpecialEvent names the one on now.
    /// </summary>
    public class SpecialEventsController
    {
        private static SpecialEventsController instance;

        public static SpecialEventsController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SpecialEventsController();
                }
                return instance;
            }
        }

        public bool IsEvent()
        {
            return !string.IsNullOrEmpty(PluginManagerUtils.GetKeyValue("DL_SpecialEvent", string.Empty));
        }

        public bool IsEvent(SpecialEventType type)
        {
            return string.Equals(PluginManagerUtils.GetKeyValue("DL_SpecialEvent", string.Empty), type.ToString(), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
