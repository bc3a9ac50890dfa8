using Microsoft.Xna.Framework.Content;

namespace evdelix.javax.microedition.media
{
    /// <summary>
    /// MIDP Manager: creates the Players, whose sounds come from the game's content.
    /// </summary>
    public static class Manager
    {
        internal static ContentManager Content
        {
            get { return Core.m_game.Content; }
        }

        /// <summary>
        /// Each call makes a new player, but the loaded sound is shared through the pool in
        /// XNAEffectPlayer.
        /// </summary>
        public static Player createPlayer(string locator)
        {
            return new XNAEffectPlayer(locator);
        }
    }
}
