namespace evdelix.javax.microedition.lcdui
{
    /// <summary>
    /// An object that can be placed on the display (MIDP Displayable).
    /// </summary>
    public abstract class Displayable
    {
        internal abstract void onDraw(Graphics g);

        /// <summary>
        /// Empty by default; subclasses override these to react when they are shown or hidden.
        /// </summary>
        internal virtual void onShowNotify()
        {
        }

        internal virtual void onHideNotify()
        {
        }
    }
}
