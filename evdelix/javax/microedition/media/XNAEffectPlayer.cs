/*
 * Plays sounds as XNA SoundEffects drawn from a static pool of eight slots shared by all players.
 * The constructor reuses the slot already holding the same locator, or loads into the slot
 * m_currentPlayer names and evicts its occupant, then points m_currentPlayer at the next slot to
 * fill. start plays the effect and deallocate frees its slot, while stop, close and the listener
 * methods do nothing.
 */
#region usings

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace evdelix.javax.microedition.media
{
    /// <summary>
    /// Corrisponds to the MIDP "Player" type. 
    /// 
    /// Internally uses up to 8 pooled XNA "SoundEffect" objects.
    /// </summary>
    internal class XNAEffectPlayer : Player
    {
        private static SoundEffect[] m_players = new SoundEffect[8];
        private static string[] m_locators = new string[8];

        /// <summary>
        /// Index of the slot the next new locator loads into; every instance shares it.
        /// </summary>
        private static byte m_currentPlayer = 0;
        private SoundEffect m_player;

        private bool isLooped;
        private string locator;

        internal XNAEffectPlayer(string locator)
        {
            this.locator = locator;

            bool found = false;
            for (byte i = 0; i < m_locators.Length; i++)
            {
                if (m_locators[i] == locator)
                {
                    // A sound already loaded is reused, and its slot becomes the current one.
                    m_currentPlayer = i;
                    found = true;
                    break;
                }
            }

            // Eviction only drops the pool's references; players created earlier keep their own
            // SoundEffect.
            if (!found && m_players[m_currentPlayer] != null)
            {
                try
                {
                    m_locators[m_currentPlayer] = null;
                }
                catch (Exception)
                {
                }

                m_players[m_currentPlayer] = null;
            }

            if (!found)
            {
                m_locators[m_currentPlayer] = locator;
                m_players[m_currentPlayer] = Manager.Content.Load<SoundEffect>(SupportClass.getResourceName(locator));
            }
                

            m_player = m_players[m_currentPlayer];

            found = false;
            // The next slot is the first empty one; with all eight full it is the one after the
            // slot just used, wrapping 7 to 0.
            for (byte i = 0; i < m_locators.Length; i++)
            {
                if (m_locators[i] == null)
                {
                    m_currentPlayer = i;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                m_currentPlayer++;

                if (m_currentPlayer > 7)
                    m_currentPlayer = 0;
            }
        }

        public override void realize()
        {
            //nothing needed
        }

        public override void prefetch()
        {
            //nothing needed
        }

        public override void start()
        {
            if (m_player == null)
                return;

            // SoundEffect.Play starts a new fire-and-forget instance, so repeated starts overlap.
            m_player.Play();
        }

        public override void stop()
        {
            //XNA plays until it's paused or done, nothing of use
        }

        public override void deallocate()
        {
            if (m_player == null)
                return;

            // Clears the pool slot holding this effect so a later constructor can refill it; other
            // players sharing that SoundEffect still keep it.
            for (int i = 0; i < m_players.Length; i++)
            {
                if (m_player == m_players[i])
                {
                    m_locators[i] = null;
                    m_players[i] = null;
                    m_player = null;

                    return;
                }
            }
        }

        public override void close()
        {

        }

        public override long setMediaTime(long now)
        {
            return now;
        }

        public override long getMediaTime()
        {
            return 0l; //nothing XNA-sound supports it
        }

        public override void setLoopCount(int count)
        {
            // Only -1 counts as looping; any other count clears the flag.
            isLooped = (count == -1);
        }

        public override void addPlayerListener(PlayerListener playerListener)
        {
        }

        public override void removePlayerListener(PlayerListener playerListener)
        {
        }
    }
}
