namespace SpecialEvents
{
    /// <summary>
    /// The holidays of the game's special events; NONE for what belongs to no event.
    /// </summary>
    public enum SpecialEventType
    {
        NONE,
        ChristmasEve
    }
}
