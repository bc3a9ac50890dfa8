/*
 * Runs a J2ME MIDlet inside the XNA game loop. The constructor only stores the assembly and class
 * name. Initialize gives Core the device, a scissor-enabled rasterizer state and a
 * SpriteBatch-backed Graphics, then creates the MIDlet by reflection and starts it. Each Update
 * passes Core the touch state (with the mouse merged in) and the pad state (with the keyboard
 * merged in), then runs at most one runnable queued in Core.m_callSerially. Draw hands painting to
 * Core. Losing focus pauses the MIDlet, regaining focus restarts it through Core.onStart, and
 * exiting destroys it.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace evdelix
{
    using javax.microedition.midlet;

    /// <summary>
    /// The XNA Game that runs a MIDlet: it creates the MIDlet by name and drives Core
    /// with the input, the MIDlet's serial calls and the painting.
    /// </summary>
    public class J2MEStart : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Set by the constructor, so it holds the most recently constructed instance.
        /// </summary>
        public static J2MEStart instance;

        private GraphicsDeviceManager graphics;
        private Assembly assembly;
        private string midletClassName;
        /// <summary>
        /// Whether the left button was down on the previous mouseTouchState call; it decides
        /// between Pressed, Moved and Released for the mouse touch.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// The id given to the touch built from the mouse.
        /// </summary>
        private const int MOUSE_TOUCH_ID = -1;

        public J2MEStart(Assembly assembly, string midletClassName)
        {
            instance = this;
            this.assembly = assembly;
            this.midletClassName = midletClassName;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Core receives the device and the Graphics before the MIDlet is constructed and
            // before onStart runs it.
            Core.init(this, graphics, GraphicsDevice, new RasterizerState { ScissorTestEnable = true, CullMode = CullMode.None });
            Core.setGraphics(new javax.microedition.lcdui.Graphics(new SpriteBatch(GraphicsDevice)));
            // CreateInstance needs a public parameterless constructor; when the assembly has no
            // type of that name it returns null, and null is what Core receives.
            Core.setMidlet((MIDlet)assembly.CreateInstance(midletClassName));
            Core.onStart();
        }

        protected override void Update(GameTime gameTime)
        {
            Core.onTouchEvents(mouseTouchState());
            Core.onKeyEvents(keyGamePadState());

            // The pending call is taken and cleared before it runs, so a runnable that queues
            // another one leaves that one for the next Update instead of having it wiped.
            IThreadRunnable runnable = Core.m_callSerially;
            Core.m_callSerially = null;
            if (runnable != null)
                runnable.Run();

            base.Update(gameTime);
        }

        /// <summary>
        /// The touch panel, with the left mouse button folded in as one more finger
        /// (DesktopGL's TouchPanel does not turn the mouse into touches).
        /// </summary>
        private TouchCollection mouseTouchState()
        {
            // Copies the panel's touches into a list so the mouse touch can be appended.
            System.Collections.Generic.List<TouchLocation> touches = new System.Collections.Generic.List<TouchLocation>(TouchPanel.GetState());
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            Vector2 position = new Vector2(mouse.X, mouse.Y);
            // A mouse touch is reported while the button is down and on the one frame after it is
            // released. Example: button states up, down, down, up give nothing, Pressed, Moved,
            // Released.
            if (down || mouseDown)
                touches.Add(new TouchLocation(MOUSE_TOUCH_ID, !mouseDown ? TouchLocationState.Pressed : down ? TouchLocationState.Moved : TouchLocationState.Released, position));
            mouseDown = down;
            return new TouchCollection(touches.ToArray());
        }

        /// <summary>
        /// The pad of player one, with the keyboard folded in: Escape is Back,
        /// the arrows the pad, Space or Enter the A button.
        /// </summary>
        private static GamePadState keyGamePadState()
        {
            GamePadState pad = GamePad.GetState(PlayerIndex.One);
            KeyboardState keys = Keyboard.GetState();
            // Buttons is a flags enum, and the pad bits and keyboard bits are ORed together, so
            // either source presses a button.
            Buttons buttons = 0;
            // Only these six buttons are copied from the real pad; sticks and triggers are
            // dropped.
            foreach (Buttons b in new[] { Buttons.Back, Buttons.A, Buttons.DPadLeft, Buttons.DPadRight, Buttons.DPadUp, Buttons.DPadDown })
                if (pad.IsButtonDown(b))
                    buttons |= b;
            if (keys.IsKeyDown(Keys.Escape)) buttons |= Buttons.Back;
            if (keys.IsKeyDown(Keys.Space) || keys.IsKeyDown(Keys.Enter)) buttons |= Buttons.A;
            if (keys.IsKeyDown(Keys.Left)) buttons |= Buttons.DPadLeft;
            if (keys.IsKeyDown(Keys.Right)) buttons |= Buttons.DPadRight;
            if (keys.IsKeyDown(Keys.Up)) buttons |= Buttons.DPadUp;
            if (keys.IsKeyDown(Keys.Down)) buttons |= Buttons.DPadDown;
            // Sticks and triggers are zero and only the gathered button bits are set. This
            // constructor derives the DPad state from the DPad button bits, which is what
            // Canvas._callKeyEvents reads.
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
        }

        protected override void Draw(GameTime gameTime)
        {
            Core.onPaint(gameTime);
            base.Draw(gameTime);
        }

        protected override void OnDeactivated(object sender, System.EventArgs args)
        {
            // Skipped while Core holds no MIDlet, such as before Initialize has set one.
            if (Core.m_midlet != null)
                Core.m_midlet.pauseApp();
            base.OnDeactivated(sender, args);
        }

        protected override void OnActivated(object sender, System.EventArgs args)
        {
            // Returning to the foreground goes through Core.onStart, the same call Initialize uses
            // for the first start.
            if (Core.m_midlet != null)
                Core.onStart();
            base.OnActivated(sender, args);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            // destroyApp(true) is MIDP's unconditional form, so the MIDlet is not given the choice
            // to keep running.
            if (Core.m_midlet != null)
                Core.m_midlet.destroyApp(true);
            base.OnExiting(sender, args);
        }
    }
}
