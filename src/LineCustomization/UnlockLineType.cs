namespace LineCustomization
{
    /// <summary>
    /// Whether a skin of the line is the player's for good or for some minutes.
    /// </summary>
    public enum UnlockLineType
    {
        Temporarily,
        Permanently
    }
}
