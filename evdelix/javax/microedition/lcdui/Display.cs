/*
 * Keeps one process-wide Display and the Displayable it shows. getDisplay creates the instance on
 * first call, setCurrent swaps the shown Displayable with show and hide notifications, and the
 * static onPaint draws whatever is current. callSerially hands a runnable to Core.
 */
using evdelix.javax.microedition.midlet;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace evdelix.javax.microedition.lcdui
{
    public class Display
    {
        public const int LIST_ELEMENT = 1;
        public const int CHOICE_GROUP_ELEMENT = 2;
        public const int ALERT = 3;

        public const int COLOR_BACKGROUND = 0;
        public const int COLOR_FOREGROUND = 1;
        public const int COLOR_HIGHLIGHTED_BACKGROUND = 2;
        public const int COLOR_HIGHLIGHTED_FOREGROUND = 3;
        public const int COLOR_BORDER = 4;
        public const int COLOR_HIGHLIGHTED_BORDER = 5;

        private MIDlet midlet;

        static private Display instance;

        private Displayable current;

        private MIDlet mIDlet;

        internal Display(MIDlet midlet)
        {
            this.midlet = midlet;
        }

        public static Display getDisplay(MIDlet m)
        {
            lock (m)
            {
                // Later calls return the instance created first, whatever MIDlet they pass.
                if (instance == null)
                {
                    instance = new Display(m);
                }
                return instance;
            }
        }

        /// <summary>
        /// Called by the Screen to display the current Displayable.
        /// </summary>
        /// <param name="g"></param>
        public static void onPaint(Graphics g)
        {
            // Requires getDisplay to have run, since instance is dereferenced unguarded; with
            // nothing current, nothing is drawn.
            if (instance.current != null)
            {
                instance.current.onDraw(g);
            }
        }

        public bool isColor()
        {
            return true;
        }

        public int numAlphaLevels()
        {
            return 2;
        }

        public Displayable getCurrent()
        {
            return current;
        }

        /// <summary>
        /// Sets the current Displayable. 
        /// </summary>
        /// <param name="next"></param>
        public void setCurrent(Displayable next)
        {
            lock (this)
            {
                // Setting the Displayable already shown does nothing, so it gets no repeated
                // notifications; passing null clears the display and only hides the old one.
                if (next != current)
                {
                    if (next != null)
                    {
                        // The incoming Displayable is notified before the outgoing one is hidden.
                        next.onShowNotify();
                    }
                    if (current != null)
                    {
                        current.onHideNotify();
                    }
                    current = next;
                }
            }
        }

        public void callSerially(IThreadRunnable r)
        {
            // A single slot: a later call overwrites any runnable still stored there.
            Core.m_callSerially = r;
        }

    }
}
