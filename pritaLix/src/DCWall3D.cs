/*
 * Hosts the game on the XNA-backed MIDlet framework. The constructor sets an 800x480 landscape
 * back buffer and a 480x320 orthographic OpenGL view, and the base class's loop then calls
 * logicUpdate and doDraw each frame. Until loading finishes, each logicUpdate runs one step of
 * initialize, which loads graphics, fonts, the menu flow, scroll arrows, softkeys and menus, while
 * doDraw shows a splash image. After that the menu FlowProcessor becomes current at the next
 * update and receives updates, draws and key events. Pointer events are queued in a small buffer
 * and handed on inside the next logic update, together with buffered accelerometer readings.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using evdelix;
using evdelix.javax.microedition.midlet;
using evdelix.javax.microedition.lcdui;
using evdelix.javax.microedition.lcdui.game;
using evdelix.javax.microedition.rms;

public class DCWall3D : WelbeTixMIDlet, ApplicationControl
{
	private const bool HEAP_MONITORING = false;
	private const int MOUSE_EVENT_BUFFER_SIZE = 5;
	public FlowProcessor mGameFlowProcessor;
	/// <summary>
	/// mGameFlowProcessor is the only processor built here. mNextFlowProcessor is the one requested
	/// and mCurrentFlowProcessor the one in use; they are swapped at the start of logicUpdate, so a
	/// switch never happens halfway through a frame.
	/// </summary>
	private FlowProcessor mCurrentFlowProcessor;
	private FlowProcessor mNextFlowProcessor;
	private bool mInitialized;
	private bool mLoading;
	private int mMaxLoadingCount;
	private int mLoadingCounter;
	/// <summary>
	/// After each update this follows the current processor's LoadingPercentage as long as it is
	/// not -1; it starts at 0.
	/// </summary>
	private int mInitialFlowLoadingPercentage;
	private bool mSoftKeysInitialized;
	/// <summary>
	/// These are fixed slots for pointer events. A -1 in mMouseEvents marks a free slot, and
	/// mMouseX and mMouseY hold the position of the event in the same slot.
	/// </summary>
	private int[] mMouseEvents = new int[MOUSE_EVENT_BUFFER_SIZE];
	private int[] mMouseX = new int[MOUSE_EVENT_BUFFER_SIZE];
	private int[] mMouseY = new int[MOUSE_EVENT_BUFFER_SIZE];
	private Image mPreviewImage;
    private String smHeapInfo;
    private int smHeapCounter;

	public DCWall3D()
	{
		// Mark every pointer slot free; otherwise the zero-filled array would look like five
		// pending events of type 0.
		for (int i = 0; i < MOUSE_EVENT_BUFFER_SIZE; i++)
		{
			mMouseEvents[i] = -1;
		}

		// The device back buffer is 800x480 landscape, while the game works on a 480x320 logical
		// screen.
		evdelix.Core.m_graphicsDeviceManager.SupportedOrientations = DisplayOrientation.LandscapeLeft;
		evdelix.Core.m_graphicsDeviceManager.PreferredBackBufferWidth = 800;
		evdelix.Core.m_graphicsDeviceManager.PreferredBackBufferHeight = 480;
		evdelix.Core.m_graphicsDeviceManager.ApplyChanges();

		evdelix.Core.setScreenResolution(480, 320);
		OpenGL.init(evdelix.Core.m_game, evdelix.Core.m_graphicsDevice);
		OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
		OpenGL.glLoadIdentity();
		// The orthographic projection covers the 480x320 logical space with bottom 0 and top 320,
		// so in OpenGL coordinates y grows upward from the bottom-left corner.
		OpenGL.glOrtho(0f, 480f, 0f, 320f, -1f, 1f);
		OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
		OpenGL.glLoadIdentity();
		OpenGL.glViewport(0, 0, 480, 320);
	}

	public override String[][] HighscoreTables
	{
		get
		{
			// Five tables, each with a single heading text looked up by text ID.
			String[][] headings = new String[][]{new String[]{Toolkit.getText(276)}, new String[]{Toolkit.getText(277)}, new String[]{Toolkit.getText(278)}, new String[]{Toolkit.getText(279)}, new String[]{Toolkit.getText(280)}};
			return headings;
		}
	}

	public virtual int Language
	{
		set
		{
			// Before initialization no flow processor exists, so only the toolkit language and the
			// softkeys are updated.
			if (mInitialized)
			{
				mGameFlowProcessor.languageChanged();
			}
			Toolkit.SelectedLanguage = value;
			// Clearing the flag makes initializeSoftkeys read the softkey table again instead of
			// returning at once.
			mSoftKeysInitialized = false;
			initializeSoftkeys();
		}
	}

	/// <summary>  
	/// Updates the game logic.  
	/// </summary>  
	/// <param name="deltaTime">  
	/// The delta time in milliseconds.  
	/// </param>  
	public override void logicUpdate(int deltaTime)
	{
		// Initialize the application.
		if (!mInitialized)
		{
			// Return so that no game logic runs on a loading frame; each call advances loading by
			// exactly one step.
			initialize();
			return;
		}
		
		// Flow processor switching.
		if (mNextFlowProcessor != mCurrentFlowProcessor)
		{
			mCurrentFlowProcessor = mNextFlowProcessor;
		}
		
		// Update the state machine
		if (mCurrentFlowProcessor != null)
		{
			mCurrentFlowProcessor.logicUpdate(deltaTime);
			if (mInitialFlowLoadingPercentage != -1)
			{
				mInitialFlowLoadingPercentage = mCurrentFlowProcessor.LoadingPercentage;
			}
			// Queued pointer and accelerometer input is handed to the processor after its update
			// of this frame.
			handlePointerEvents(deltaTime);
		}
	}

	private void initialize()
	{
		// The first call only sets up the counters. Later calls run step mLoadingCounter and then
		// increment it: step 0 does nothing, steps 1 to 7 load in the order below, and steps 8 and
		// up pass 0, 1, ... to VisualEngine.initGraphics. Example: with VisualEngine.LoadingCount
		// 3, mMaxLoadingCount is 11, steps 0 to 10 run, initGraphics gets 0, 1 and 2, and the call
		// after that finishes loading.
		if (!mLoading)
		{
			mMaxLoadingCount = 8 + VisualEngine.LoadingCount;
			mLoadingCounter = 0;
			mLoading = true;
		}
		else if (mLoadingCounter < mMaxLoadingCount)
		{
			switch (mLoadingCounter)
			{
			case 1:
				iWrapper.initializeGraphics();
				break;
			case 2:
				initializeFonts();
				break;
			case 3:
				// This step needs the fonts from step 2, because the Game is built with them.
				mGameFlowProcessor = new FlowProcessor(ResourceIDs_Fields.RID_MENU_FLOW, new Game(this, Game.smTitleBarImageFont, Game.smTextImageFont, Game.smSelectionImageFont));
				break;
			case 4:
				initializeScrollArrows();
				break;
			case 5:
				initializeSoftkeys();
				break;
			case 6:
			{
				for (int i = 0; i < VelronoUtilities.AdditionalLoadingCount; i++)
				{
					// All additional loads run inside this single frame.
					VelronoUtilities.loadNext();
				}
				break;
			}
			case 7:
				MenusWindowsManager.initMenus();
				break;
			}
			if (mLoadingCounter >= 8)
			{
				VisualEngine.initGraphics(mLoadingCounter - 8);
			}
			mLoadingCounter++;
		}
		else
		{
			// mNextFlowProcessor becomes current only on the next logicUpdate, so doDraw still
			// shows the splash once more.
			mInitialized = true;
			mLoading = false;
			mNextFlowProcessor = mGameFlowProcessor;
			Toolkit.freeHeap();
			// Restarting the frame timer keeps the time spent loading from showing up as one long
			// delta on the first game frame.
			resetTimer();
		}
	}

	/// <summary>
	/// WelbeTixMIDlet.startApp calls this on first start, before any instance loading step runs.
	/// </summary>
	public static void initializeGraphics()
	{
		VelronoUtilities.initialize();
	}

	private void initializeFonts()
	{
		// An IOException from any resource ends the block and leaves the fonts not yet assigned
		// unchanged.
		try
		{
			Image textImage = null;
			Image titleBarImage = null;
			Image iAImage = null;
			Image tutorialImage = null;
			int textFontResourceID = ResourceIDs_Fields.RID_DAT_FONT_LIGHT;
			int titleBarFontResourceID = ResourceIDs_Fields.RID_DAT_FONT_HEADLINES;
			int iAFontResourceID = ResourceIDs_Fields.RID_DAT_FONT_AI;
			int tutorialFontResourceID = ResourceIDs_Fields.RID_DAT_FONT_NOBORDER;
			textImage = Toolkit.getImage(ResourceIDs_Fields.RID_GFX_FONT_LIGHT);
			titleBarImage = Toolkit.getImage(ResourceIDs_Fields.RID_GFX_FONT_HEADLINES);
			iAImage = Toolkit.getImage(ResourceIDs_Fields.RID_GFX_FONT_AI);
			tutorialImage = Toolkit.getImage(ResourceIDs_Fields.RID_GFX_FONT_NOBORDER);
			Game.smTextImageFont = new ImageFont(textImage, Toolkit.getResourceStream(textFontResourceID), null, 0, -1);
			Game.smSelectionImageFont = new ImageFont(titleBarImage, Toolkit.getResourceStream(titleBarFontResourceID), null, 0, 0xFFFFFF);
			// The title bar font and the selection font are one and the same object.
			Game.smTitleBarImageFont = Game.smSelectionImageFont;
			Game.smAIFont = new ImageFont(iAImage, Toolkit.getResourceStream(iAFontResourceID), null, 0x00FF00, -1);
			Game.smTutorialImageFont = new ImageFont(tutorialImage, Toolkit.getResourceStream(tutorialFontResourceID), null, 0x00FF00, -1);
			MenuObject.setDefaultImageFonts(Game.smTitleBarImageFont, Game.smTextImageFont, Game.smSelectionImageFont);
			// softkey image font too.
			Toolkit.SoftkeyImageFont = Game.smSelectionImageFont;
		}
	catch (IOException)
	{
	}
	}

	private void initializeScrollArrows()
	{
        // Each arrow is a sprite built from three copies of the same number passed to
        // ResourceManager.getMultipleAnimations.
        int[] frameNumbers = new int[] { 30, 30, 30 };
		SpriteObject verticalUpArrow = ResourceManager.getMultipleAnimations(frameNumbers);

        frameNumbers = new int[] { 33, 33, 33 };
		SpriteObject verticalDownArrow = ResourceManager.getMultipleAnimations(frameNumbers);
		MenuObject.setScrollArrowsDvc(verticalUpArrow, verticalDownArrow);

        frameNumbers = new int[] { 32, 32, 32 };
		SpriteObject horizontalLeftArrow = ResourceManager.getMultipleAnimations(frameNumbers);
        frameNumbers = new int[] { 29, 29, 29 };
		SpriteObject horizontalRightArrow = ResourceManager.getMultipleAnimations(frameNumbers);
		MenuObject.setHorizontalScrollArrows(horizontalLeftArrow, horizontalRightArrow);
	}

	private void initializeSoftkeys()
	{
		// This runs once per language; the Language setter clears the flag.
		if (mSoftKeysInitialized)
		{
			return;
		}
		// create softkeys
		sbyte[] bytes = iWrapper.readResourceBytes("sk");
		// The "sk" resource begins with a record count byte read as signed, so a count above 127
		// reads as negative and no softkey is created. Each record is 10 bytes: a context ID byte,
		// a 4-byte big-endian text ID, a 4-byte big-endian image resource ID and a type byte.
		int index = bytes[0];
		int offset = 1;
		while (index > 0)
		{
			int contextID = bytes[offset++];
			// Masking with 255 keeps the signed bytes from sign-extending; for example, bytes 0,
			// 0, 1, 2 give 258.
			int text = ((bytes[offset++] & 255) << 24) | ((bytes[offset++] & 255) << 16) | ((bytes[offset++] & 255) << 8) | (bytes[offset++] & 255);
			int imageResource = ((bytes[offset++] & 255) << 24) | ((bytes[offset++] & 255) << 16) | ((bytes[offset++] & 255) << 8) | (bytes[offset++] & 255);
			int type = bytes[offset++];
			Image image = null;
			if (imageResource != ResourceIDs_Fields.RID_INVALID)
			{
				// The image is looked up through VelronoUtilities first, and Toolkit.getImage is
				// used when that returns null.
				image = VelronoUtilities.getImage(imageResource, 0, VelronoUtilities.NO_SCALING);
				if (image == null)
				{
					image = Toolkit.getImage(imageResource);
				}
			}
			Toolkit.createSoftKey(contextID, text, image, type);
			index--;
		}
		mSoftKeysInitialized = true;
	}

	/// <summary>  
	/// Draws the graphics.  
	/// </summary>  
	/// <param name="g">  
	/// The graphics object for rendering.  
	/// </param>  
	public override void doDraw(Graphics g)
	{
		iWrapper.setGraphicsContext(g);
		// During loading, and on the first frame after it before the processor swap, the splash is
		// drawn instead.
		if (mLoading || mCurrentFlowProcessor == null)
		{
			drawLoadingScreen(g);
			return;
		}
		mCurrentFlowProcessor.doDraw(g);
	}

	/// <summary>  
	/// Handles the pointer events.  
	/// </summary>  
	/// <param name="x">  
	/// The x coordinate of the event.  
	/// </param>  
	/// <param name="y">  
	/// The y coordinate of the event.  
	/// </param>  
	/// <param name="eventType">  
	/// The event type.  
	/// </param>  
	public override void pointerEventOccurred(int x, int y, int eventType)
	{
		// Events that arrive while loading are dropped, not queued.
		if (mLoading)
		{
			return;
		}
		if (mCurrentFlowProcessor != null)
		{
			// The event goes into the first free slot; if all five slots are taken, it is dropped.
			for (int i = 0; i < MOUSE_EVENT_BUFFER_SIZE; i++)
			{
				if (mMouseEvents[i] == -1)
				{
					mMouseEvents[i] = eventType;
					mMouseX[i] = x;
					mMouseY[i] = y;
					return;
				}
			}
		}
	}

	/// <summary>  
	/// Handles the key events  
	/// </summary>  
	/// <param name="keyCode">  
	/// The key code.  
	/// </param>  
	/// <param name="eventType">  
	/// The event type.  
	/// </param>  
	public override void keyEventOccurred(int keyCode, int eventType)
	{
		// Key events skip the buffer and go straight to the current processor.
		if (mLoading)
		{
			return;
		}
		if (mCurrentFlowProcessor != null)
		{
			mCurrentFlowProcessor.keyEventOccurred(keyCode, eventType);
		}
	}

	private void handlePointerEvents(int dt)
	{
		if (!mLoading && mCurrentFlowProcessor != null)
		{
			// Slots are drained in index order and freed after delivery.
			for (int i = 0; i < MOUSE_EVENT_BUFFER_SIZE; i++)
			{
				if (mMouseEvents[i] != -1)
				{
					mCurrentFlowProcessor.pointerEventOccurred(mMouseX[i], mMouseY[i], mMouseEvents[i]);
					mMouseEvents[i] = -1;
				}
			}
            if (Toolkit.Instance.accelOn)
            {
                Vector3 accel;
                // The lock guards the shared accelerometer buffer while every queued reading is
                // removed from the front and sent on, oldest first.
                lock (Toolkit.Instance.accelerometerLockObject)
                {
                    while (Toolkit.Instance.accelBuffer.size() > 0)
                    {
                        accel = (Vector3)Toolkit.Instance.accelBuffer.elementAt(0);
                        Toolkit.Instance.accelBuffer.removeElementAt(0);
                        mCurrentFlowProcessor.accelEventOccurred(accel.X, accel.Y, accel.Z);
                    }
                }
            }
		}
	}

	public override void appEventOccurred(int event_Renamed)
	{
		if (mLoading)
		{
			return;
		}
		// The base class sends the start event on its first loop pass, before initialize has set
		// mLoading.
		if (event_Renamed == APP_EVENT_START)
		{
			Profiler.start(0);
		}
		if (mCurrentFlowProcessor != null && event_Renamed == APP_EVENT_RESUME)
		{
			mCurrentFlowProcessor.pause();
		}
	}

	public override String getFormattedScore(int highScoreTable, int column, int score)
	{
		return "" + score;
	}

	public virtual void switchFlowProcessor(int flowProcessorId)
	{
        mNextFlowProcessor = this.mGameFlowProcessor;
	}

	private void drawLoadingScreen(Graphics g)
	{
		// The splash image is loaded once into the static field and reused on later frames.
		if (Game.mWelbetixLogo == null)
		{
			Game.mWelbetixLogo = Toolkit.getImage(ResourceIDs_Fields.IMG_WELBETIX_SPLASH);
		}
		g.drawImage(Game.mWelbetixLogo, 0, 0, Graphics.LEFT | Graphics.TOP);
	}

	public virtual void drawLetterBox(Graphics g, int width, int height, int position)
	{
	}
}
