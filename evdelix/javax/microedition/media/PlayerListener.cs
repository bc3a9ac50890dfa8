namespace evdelix.javax.microedition.media
{
    /// <summary>
    /// A player callback whose event is named by a string and whose extra data is an untyped
    /// object.
    /// </summary>
    public interface PlayerListener
    {
        void playerUpdate(Player player, string _event, object _data);
    }
}
