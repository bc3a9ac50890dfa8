namespace evdelix.javax.microedition.media
{
    /// <summary>
    /// MIDP Control: the base of a Player's controls.
    /// </summary>
    public interface Control
    {
    }
}
