namespace Monetyzation
{
    /// <summary>
    /// How spent energy comes back: one unit at a time, or all of it once the player has run out.
    /// </summary>
    public enum EnergyRechargeMethod
    {
        ByOne,
        ByAll
    }
}
