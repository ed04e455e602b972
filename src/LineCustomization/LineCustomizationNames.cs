namespace LineCustomization
{
    /// <summary>
    /// The skins of the line; Line is the free one that every player has.
    /// </summary>
    public enum LineCustomizationNames
    {
        Line = 0,
        Headphones,
        Light,
        PaintBrush,
        Stalagmite,
        Particle2,
        Mountains,
        Chaos,
        Snowball,
        Arrow,
        Particle3,
        Jelly,
        Balloon,
        Cloud,
        Witch,
        Snake,
        Slither,
        Mascot,
        Robot
    }
}
