/*
 * Abstract Control with mute and level operations; every member is left to subclasses.
 */
namespace evdelix.javax.microedition.media.control
{
    public abstract class VolumeControl : Control
    {
        public abstract void setMute(bool mute);
        public abstract bool isMuted();
        public abstract int setLevel(int level);
        public abstract int getLevel();
    }

}
