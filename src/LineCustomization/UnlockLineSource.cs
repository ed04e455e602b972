namespace LineCustomization
{
    /// <summary>
    /// How the player came by a skin of the line.
    /// </summary>
    public enum UnlockLineSource
    {
        Coins,
        Inapp,
        Video,
        LuckyBox,
        SpecialGems
    }
}
