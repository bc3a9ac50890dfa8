/*
 * MIDP Canvas mapped onto XNA input and drawing. The internal entry points take a frame's touches
 * and pad state. Touches become pointer callbacks in MIDlet coordinates, and pad buttons become
 * key presses and releases by comparing against the state stored on the previous call. Painting
 * and show/hide notices arrive through the Displayable hooks and are passed to the subclass
 * overrides.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace evdelix.javax.microedition.lcdui
{
    /// <summary>
    /// MIDP Canvas: the Displayable that paints itself and gets the key and pointer events.
    /// </summary>
    public abstract class Canvas : Displayable
    {
        /// <summary>
        /// Game action codes that getGameAction returns.
        /// </summary>
        public const int UP = 1;
        public const int DOWN = 6;
        public const int LEFT = 2;
        public const int RIGHT = 5;
        public const int FIRE = 8;

        /// <summary>
        /// These key codes equal the ASCII digits, for example KEY_NUM2 is '2'.
        /// </summary>
        public const int KEY_NUM2 = 50;
        public const int KEY_NUM4 = 52;
        public const int KEY_NUM5 = 53;
        public const int KEY_NUM6 = 54;
        public const int KEY_NUM8 = 56;

        /// <summary>
        /// The phone's right soft key, which the Back button stands for.
        /// </summary>
        public const int KEY_SOFT_RIGHT = -7;

        /// <summary>
        /// Pad state from the previous _callKeyEvents call; it starts as the default state, in
        /// which every button is released.
        /// </summary>
        private GamePadState m_oldGamePadState;

        protected abstract void paint(Graphics g);

        /// <summary>
        /// The default handlers do nothing, so subclasses override only the events they need.
        /// </summary>
        protected virtual void keyPressed(int keyCode) { }
        protected virtual void keyReleased(int keyCode) { }
        protected virtual void keyRepeated(int keyCode) { }
        protected virtual void pointerPressed(int x, int y) { }
        protected virtual void pointerReleased(int x, int y) { }
        protected virtual void pointerDragged(int x, int y) { }
        protected virtual void showNotify() { }
        protected virtual void hideNotify() { }

        public void setFullScreenMode(bool mode)
        {
        }

        /// <summary>
        /// Painting is driven by the game's Draw, so a repaint request has nothing to do.
        /// </summary>
        public void repaint()
        {
        }

        public int getGameAction(int keyCode)
        {
            // Only the five number keys map to actions; any other code, including the soft key,
            // gives 0.
            switch (keyCode)
            {
                case KEY_NUM2: return UP;
                case KEY_NUM4: return LEFT;
                case KEY_NUM6: return RIGHT;
                case KEY_NUM8: return DOWN;
                case KEY_NUM5: return FIRE;
            }
            return 0;
        }

        internal override void onDraw(Graphics g)
        {
            paint(g);
        }

        internal override void onShowNotify()
        {
            showNotify();
        }

        internal override void onHideNotify()
        {
            hideNotify();
        }

        internal void _callPointerEvents(TouchCollection touchCollection)
        {
            foreach (TouchLocation touch in touchCollection)
            {
                // screen2real converts window coordinates to the MIDlet's, and the int casts drop
                // the fractional part.
                Vector3 p = Core.screen2real(touch.Position.X, touch.Position.Y, 0);
                // Touches in any state other than these three produce no callback.
                switch (touch.State)
                {
                    case TouchLocationState.Pressed:
                        pointerPressed((int)p.X, (int)p.Y);
                        break;
                    case TouchLocationState.Moved:
                        pointerDragged((int)p.X, (int)p.Y);
                        break;
                    case TouchLocationState.Released:
                        pointerReleased((int)p.X, (int)p.Y);
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the buttons that changed since the last call into key events:
        /// Back is the right soft key, the pad the number keys, A the fire key.
        /// </summary>
        internal void _callKeyEvents(GamePadState gamePadState)
        {
            // Each key code follows one button, and several can change in the same call.
            callKeyEvent(gamePadState.Buttons.Back, m_oldGamePadState.Buttons.Back, KEY_SOFT_RIGHT);
            callKeyEvent(gamePadState.DPad.Left, m_oldGamePadState.DPad.Left, KEY_NUM4);
            callKeyEvent(gamePadState.DPad.Right, m_oldGamePadState.DPad.Right, KEY_NUM6);
            callKeyEvent(gamePadState.DPad.Up, m_oldGamePadState.DPad.Up, KEY_NUM2);
            callKeyEvent(gamePadState.DPad.Down, m_oldGamePadState.DPad.Down, KEY_NUM8);
            callKeyEvent(gamePadState.Buttons.A, m_oldGamePadState.Buttons.A, KEY_NUM5);
            // Stored after all the comparisons, so the next call compares against this frame.
            m_oldGamePadState = gamePadState;
        }

        private void callKeyEvent(ButtonState now, ButtonState before, int keyCode)
        {
            // Only changes fire events, so a button held down across calls produces nothing
            // further.
            if (now == ButtonState.Pressed && before == ButtonState.Released)
                keyPressed(keyCode);
            else if (now == ButtonState.Released && before == ButtonState.Pressed)
                keyReleased(keyCode);
        }
    }
}
