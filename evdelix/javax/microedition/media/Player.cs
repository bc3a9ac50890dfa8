/*
 * Abstract MIDP Player: the lifecycle, timing, looping and listener methods that a concrete player
 * such as XNAEffectPlayer must implement.
 */
namespace evdelix.javax.microedition.media
{
    /// <summary>
    /// MIDP Player: plays one sound.
    /// </summary>
    public abstract class Player
    {
        public abstract void realize();
        public abstract void prefetch();
        public abstract void start();
        public abstract void stop();
        public abstract void deallocate();
        public abstract void close();
        public abstract long setMediaTime(long now);
        public abstract long getMediaTime();
        public abstract void setLoopCount(int count);
        public abstract void addPlayerListener(PlayerListener playerListener);
        public abstract void removePlayerListener(PlayerListener playerListener);
    }
}
