namespace Utils
{
    /// <summary>
    /// The line filter of Settings.CardsLineFilter. It is not persisted, and Settings only
    /// constructs it.
    /// </summary>
    public class WildCards
    {
    }
}
