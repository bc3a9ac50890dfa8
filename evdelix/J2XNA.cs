/*
 * Core connects an XNA game to a MIDlet through static state: init stores the game, device
 * manager, device and rasterizer state, and setMidlet stores the MIDlet. onStart and onDestroy
 * pass lifecycle calls to it, and touch and gamepad input go to the current Canvas. Each paint has
 * Display draw into an offscreen image, which is then copied onto the screen Graphics. The logical
 * screen size can differ from the back buffer, with a scale matrix on the screen Graphics matrix
 * stack bridging the two. setGraphics must run before painting or setScreenResolution, because
 * both use ScreenGraphics.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace evdelix
{
    using javax.microedition.midlet;
    using javax.microedition.lcdui;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    public class Core
    {
        public static GraphicsDevice m_graphicsDevice;
        public static MIDlet m_midlet; 
        public static RasterizerState m_rstate;
        public static IThreadRunnable m_callSerially;

        /// <summary>
        /// A value of -1 means no logical size is set, so the ScreenWidth and ScreenHeight getters
        /// fall back to the back-buffer size.
        /// </summary>
        private static int m_screenHeight = -1;
        private static int m_screenWidth = -1;
        public static int ScreenWidth { get { return (m_screenWidth == -1 ? RealScreenWidth : m_screenWidth); } set { m_screenWidth = value; } }
        public static int ScreenHeight { get { return (m_screenHeight == -1 ? RealScreenHeight : m_screenHeight); } set { m_screenHeight = value; } }

        /// <summary>
        /// These read the device manager's preferred back-buffer size, so init must have run before
        /// any screen size is queried.
        /// </summary>
        public static int RealScreenHeight { get { return m_graphicsDeviceManager.PreferredBackBufferHeight; } }
        public static int RealScreenWidth { get { return m_graphicsDeviceManager.PreferredBackBufferWidth; } }

        public static GraphicsDeviceManager m_graphicsDeviceManager = null;
        public static Microsoft.Xna.Framework.Game m_game = null;

        public static void init(Microsoft.Xna.Framework.Game game, GraphicsDeviceManager graphics, GraphicsDevice graphicsDevice, RasterizerState rstate)
        {
            m_game = game;
            m_graphicsDeviceManager = graphics;
            m_graphicsDevice = graphicsDevice;
            m_rstate = rstate;
        }

        public static void onStart()
        {
            m_midlet.startApp();
        }

        /// <summary>
        /// The MIDlet gets destroyApp(true) before the XNA game exits.
        /// </summary>
        public static void onDestroy()
        {
            m_midlet.destroyApp(true);
            m_game.Exit();
        }

        private static javax.microedition.lcdui.Graphics m_screenGraphics;

        internal static javax.microedition.lcdui.Graphics ScreenGraphics
        {
            get { return m_screenGraphics; }
        }

        static Image m_offscreenBuffer;

        public static void onPaint(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Display draws the frame into the offscreen image first, then the whole image is
            // copied to the screen at the origin.
            javax.microedition.lcdui.Graphics graphics = m_offscreenBuffer.getGraphics();
            Display.onPaint(graphics);

            ScreenGraphics.reset();
            ScreenGraphics.drawImage(m_offscreenBuffer, 0, 0, 0);
            ScreenGraphics.finish();
        }

        public static void setMidlet(MIDlet midlet)
        {
            m_midlet = midlet; 
        }

        public static void onTouchEvents(TouchCollection touchCollection)
        {
            // Input goes only to the current displayable, and nothing is dispatched when there is
            // none.
            Canvas canvas = (Canvas)Display.getDisplay(m_midlet).getCurrent();
            if (canvas != null)
                canvas._callPointerEvents(touchCollection);
        }

        public static void onKeyEvents(GamePadState gamePadState)
        {
            Canvas canvas = (Canvas)Display.getDisplay(m_midlet).getCurrent();
            if (canvas != null)
                canvas._callKeyEvents(gamePadState);
        }

        /// <summary>
        /// Maps a point through the inverse of the current stack matrix, undoing the mapping
        /// real2screen applies. For example, with a scale of 2 on the stack, (20,40,0) maps back to
        /// (10,20,0).
        /// </summary>
        internal static Vector3 screen2real(float x, float y, float z)
        {
            Vector3 a = new Vector3(x, y, z);
            return Vector3.Transform(a, ScreenGraphics.MatrixStack.getInvert());
        }

        internal static Vector3 real2screen(float x, float y, float z)
        {
            Vector3 a = new Vector3(x, y, z);
            return Vector3.Transform(a, ScreenGraphics.MatrixStack.get());
        }

        /// <summary>
        /// The stack is cleared first so repeated calls do not compound scales. Asking for 240x400
        /// on a 480x800 back buffer pushes a scale of (2,2,1). Asking for the exact back-buffer
        /// size resets both sizes to -1 and pushes nothing.
        /// </summary>
        public static void setScreenResolution(int width, int height)
        {
            ScreenGraphics.MatrixStack.clear();
            int realheight = m_graphicsDeviceManager.PreferredBackBufferHeight;
            int realwidth = m_graphicsDeviceManager.PreferredBackBufferWidth;
            if (width == realwidth && height == realheight)
            {
                ScreenWidth = -1;
                ScreenHeight = -1;
            }
            else
            {
                ScreenGraphics.MatrixStack.push(Matrix.CreateScale((float)realwidth / width, (float)realheight / height, 1));
                ScreenWidth = width;
                ScreenHeight = height;
            }
            // The buffer is recreated at the logical size, which is the back-buffer size when the
            // sizes are -1.
            m_offscreenBuffer = Image.createImage(ScreenWidth, ScreenHeight);
        }

        public static void setGraphics(javax.microedition.lcdui.Graphics graphics)
        {
            m_screenGraphics = graphics;

            // A new offscreen buffer is sized to the current logical screen size, replacing any
            // earlier one.
            m_offscreenBuffer = Image.createImage(ScreenWidth, ScreenHeight);
        }
    }
}
