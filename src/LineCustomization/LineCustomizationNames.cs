namespace LineCustomization
{
    /// <summary>
    /// The skins of the line.
    /// </summary>
    public enum LineCustomizationNames
    {
        Robot
    }
}
