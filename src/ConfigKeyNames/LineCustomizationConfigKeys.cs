using LineCustomization;

namespace ConfigKeyNames
{
    /// <summary>
    /// The config's settings of the line's skins.
    /// </summary>
    public static class LineCustomizationConfigKeys
    {
        private const string AvailableFromLuckyBoxKey = "DL_LineFromLuckyBox_";

        /// <summary>
        /// Whether the lucky box can give the skin: the config's DL_LineFromLuckyBox_NAME (true/false), else the default.
        /// </summary>
        public static bool IsAvailableFromLuckyBox(LineCustomizationSettings settings, bool defaultValue)
        {
            return PluginManagerUtils.GetKeyValue(AvailableFromLuckyBoxKey + settings.Type, defaultValue);
        }
    }
}
