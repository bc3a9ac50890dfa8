/*
 * Provides the frame loop and lifecycle for a MIDlet-style game: startApp schedules Run through
 * Display.callSerially, and each Run pass schedules the next one until the app pauses or exits. On
 * its first pass Run sets up the timer and toolkit and sends APP_EVENT_START. On later passes it
 * measures the frame time, repaints and calls logicUpdate with a smoothed delta. pauseApp,
 * startApp and destroyApp set flags that Run reads on its next pass, so pause, resume and exit
 * take effect between frames. Subclasses supply drawing, logic, input and app event handling
 * through the abstract members.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using evdelix;
using evdelix.javax.microedition.io;
using evdelix.javax.microedition.lcdui;
using evdelix.javax.microedition.midlet;
public abstract class WelbeTixMIDlet : MIDlet, IThreadRunnable
{
	/// <summary>
	/// DELTA_AVG_FRAME_COUNT must stay a power of two, and DELTA_AVG_FRAME_COUNT_SHIFT must stay
	/// its base-2 log, because updateTimer wraps the ring index with a mask and averages with a
	/// shift.
	/// </summary>
	private static readonly int DELTA_AVG_FRAME_COUNT = 8;
	public abstract String[][] HighscoreTables { get; }
	public const int APP_EVENT_PAUSE = 0;
	public const int APP_EVENT_RESUME = 1;
	public const int APP_EVENT_START = 2;
	public const int APP_EVENT_EXIT = 3;
	public const int APP_EVENT_SCREEN_SIZE_CHANGED = 4;
	public const int APP_EVENT_MOUSE_ENTERED = 5;
	public const int APP_EVENT_MOUSE_EXITED = 6;
	public const int APP_EVENT_ACTIVATE_CONTROLLER = 7;
	public const int APP_EVENT_ACTIVATE_LICENSE_MANAGER = 5;
	public const int LETTERBOX_TOP = 0;
	public const int LETTERBOX_BOTTOM = 1;
	public const int LETTERBOX_LEFT = 2;
	public const int LETTERBOX_RIGHT = 3;
	/// <summary>
	/// Each frame time is clamped to this many milliseconds before it enters the average.
	/// </summary>
	private const int MAX_DELTA_TIME = 200;
	private const int DELTA_AVG_FRAME_COUNT_SHIFT = 3;
	private const int INITIAL_DELTA_TIME = 40;
	private long m_previousTime;
	private int m_currentDeltaTimeTableIndex;
	private int[] m_deltaTimeTable;
	private int m_cumulativeDeltaTime;
	private bool m_appStarted;
	private bool m_initialized;
	protected internal bool m_exitApplication;
	private bool m_beingDestroyed;
	private bool m_appPaused;
	private bool m_resumeApplication;
	/// <summary>
	/// This is set under lock(this) while a Run pass is scheduled, so that startApp does not
	/// schedule a second loop alongside it.
	/// </summary>
	private bool m_callSeriallyCalled;
	private static WelbeTixMIDlet sm_instance;
	private static SupportClass.ThreadClass sm_mainLoop;
	public abstract void doDraw(Graphics a_graphics);
	public abstract void logicUpdate(int a_deltaTime);
	public abstract void keyEventOccurred(int a_keyCode, int a_eventType);
	public abstract void pointerEventOccurred(int a_x, int a_y, int a_eventType);
	public abstract void appEventOccurred(int a_event);
	public abstract String getFormattedScore(int a_highScoreTable, int a_column, int a_score);

	/// <summary>
	/// Returns the most recently constructed instance, which the constructor sets.
	/// </summary>
	public static WelbeTixMIDlet Instance
	{
		get
		{
			return sm_instance;
		}
	}

	public virtual String ApplicationID
	{
		get
		{
			return "1104";
		}
	}

	public virtual String ApplicationName
	{
		get
		{
			return Toolkit.getText(150);
		}
	}

	/// <summary>  
	/// Returns the real delta time, i.e. the time taken for the last  
	/// frame.
	/// </summary>  
	public virtual int RealDeltaTime
	{
		get
		{
			// The index points at the slot to be written next, so the last written slot is one
			// back, wrapping from 0 to 7. The value returned is the raw, unclamped delta.
			int offset = m_currentDeltaTimeTableIndex - 1;
			if (offset < 0)
			{
				offset = DELTA_AVG_FRAME_COUNT - 1;
			}
			return m_deltaTimeTable[offset];
		}
	}

	public static void setCurrent(evdelix.javax.microedition.lcdui.Displayable value)
	{
		evdelix.javax.microedition.lcdui.Display.getDisplay(sm_instance).setCurrent(value);
	}

	public virtual IMenu NewMenuObject
	{
		get
		{
			return new MenuObject();
		}
	}

    private bool oldGuideIsVisible = false;

	/// <summary>  
	/// The main loop of the application.
	/// </summary>  
	public virtual void Run()
	{
        // When the Guide overlay goes from visible to hidden, XBOXLive.isTrial(true) is called
        // once.
        if (oldGuideIsVisible != Guide.IsVisible)
        {
            if (!Guide.IsVisible)
            {
                XBOXLive.isTrial(true);
            }
        }
        oldGuideIsVisible = Guide.IsVisible;

		// Exceptions thrown in this pass are swallowed, and the finally block still decides
		// whether to schedule the next pass.
		try
		{
			if (!m_initialized)
			{
				// The delta table must exist before resetTimer, which fills it.
				m_deltaTimeTable = new int[DELTA_AVG_FRAME_COUNT];
				resetTimer();
				Toolkit.initialize();
				appEventOccurred(APP_EVENT_START);
				m_initialized = true;
			}
			if (m_resumeApplication)
			{
				appEventOccurred(APP_EVENT_RESUME);
				Toolkit.toolkitEventOccurred(1);
				m_appPaused = false;
				m_resumeApplication = false;
				Toolkit.doRepaint();
			}
			if (!m_appPaused && !m_exitApplication)
			{
				// Each frame runs in this order: timer, repaint request, logic, then toolkit event
				// 2.
				int deltaTime = updateTimer();
				Toolkit.doRepaint();
				logicUpdate(deltaTime);
				Toolkit.toolkitEventOccurred(2);
			}
			// Be nice with other threads
			System.Threading.Thread.Sleep(0);
		}
		catch (System.Exception)
		{
		}
		finally
		{
			// The loop is scheduled again only while running. Otherwise the flag is cleared under
			// the lock so that a later startApp can schedule it again.
			if (!m_exitApplication && !m_appPaused)
			{
				evdelix.javax.microedition.lcdui.Display.getDisplay(this).callSerially(this);
			}
			else
			{
				lock (this)
				{
					m_callSeriallyCalled = false;
				}
			}
		}
		if (m_exitApplication && !m_beingDestroyed)
		{
			// The application shall exit, but the destroyApp method has not
			// yet been called by the AMS => Call notifyDestroyed() here.
			Toolkit.stopSoundEffect();
			Toolkit.stopMusic();
			appEventOccurred(APP_EVENT_EXIT);
			notifyDestroyed();
		}
	}

	public override void destroyApp(bool a_unconditional)
	{
		Toolkit.stopSoundEffect();
		Toolkit.stopMusic();
		// When a_unconditional is false, only the exit flag is set and Run calls notifyDestroyed
		// itself. When it is true, Run skips that step and the main loop thread, if any, is
		// joined.
		m_beingDestroyed = a_unconditional;
		m_exitApplication = true;
		if (a_unconditional)
		{
			appEventOccurred(APP_EVENT_EXIT);
			try
			{
				if (sm_mainLoop != null)
				{
					sm_mainLoop.Join();
					sm_mainLoop = null;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}

	public override void pauseApp()
	{
		// Repeated pause calls do nothing until Run has handled a resume and cleared m_appPaused.
		if (!m_appPaused)
		{
			Toolkit.pauseMusic();
			Toolkit.stopSoundEffect();
			appEventOccurred(APP_EVENT_PAUSE);
			Toolkit.toolkitEventOccurred(0);
			m_appPaused = true;
		}
	}

	public override void startApp()
	{
		if (m_appStarted && m_appPaused)
		{
			// Resetting the previous time keeps the paused period out of the next delta. Ticks are
			// 100 ns, so dividing by 10000 gives milliseconds; only differences of this value are
			// used.
			m_previousTime = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000L;
			m_resumeApplication = true;

			lock (this)
			{
				// m_appPaused is still true here; Run clears it when it handles
				// m_resumeApplication.
				if (m_appPaused && !m_callSeriallyCalled)
				{
					m_callSeriallyCalled = true;
					evdelix.javax.microedition.lcdui.Display.getDisplay(this).callSerially(this);
				}
			}	
		}
		else if (!m_appStarted)
		{
			Toolkit.Visible = true;
			// On first start, graphics and the wrapper are set up before the first Run pass is
			// scheduled.
			DCWall3D.initializeGraphics();
			
			iWrapper.initialize();

			lock (this)
			{
				if (!m_callSeriallyCalled)
				{
					m_callSeriallyCalled = true;
					evdelix.javax.microedition.lcdui.Display.getDisplay(this).callSerially(this);
				}
			}
			m_appStarted = true;
		}
	}

	protected internal WelbeTixMIDlet() : base()
	{
		sm_instance = this;
		Toolkit.create(this);
		LiveFeature.getInstance();
	}

	/// <summary>  
	/// Resets the timer.  
	/// </summary>  
	protected internal virtual void resetTimer()
	{
		m_previousTime = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000L;
		m_currentDeltaTimeTableIndex = 0;
		for (int i = 0; i < DELTA_AVG_FRAME_COUNT; i++)
		{
			m_deltaTimeTable[i] = INITIAL_DELTA_TIME;
		}
		// The running sum matches a table of eight 40 ms frames, so the average starts at 40.
		m_cumulativeDeltaTime = INITIAL_DELTA_TIME * DELTA_AVG_FRAME_COUNT;
	}

	/// <summary>  
	/// Updates the internal timer and calculates the delta time value.  
	/// </summary>  
	/// <returns>  
	/// The delta time.
	/// </returns>  
	protected internal virtual int updateTimer()
	{
		// Calculate the delta time
		long currentTime = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000L;
		int deltaTime = (int)(currentTime - m_previousTime);
		m_previousTime = currentTime;
		// Average data table
		m_cumulativeDeltaTime -= System.Math.Min(m_deltaTimeTable[m_currentDeltaTimeTableIndex], MAX_DELTA_TIME);
		m_cumulativeDeltaTime += System.Math.Min(deltaTime, MAX_DELTA_TIME);
		// The raw delta is stored, and it is clamped again when it is removed eight frames later.
		m_deltaTimeTable[m_currentDeltaTimeTableIndex] = deltaTime;
		m_currentDeltaTimeTableIndex = (m_currentDeltaTimeTableIndex + 1) & (DELTA_AVG_FRAME_COUNT - 1);
		
		// Return the delta time
		return m_cumulativeDeltaTime >> DELTA_AVG_FRAME_COUNT_SHIFT;
	}

	public virtual void doPostDraw(Graphics a_graphics)
	{
	}

	public static bool openBrowser(string url)
	{
		return false;
	}

	/// <summary>  
	/// Skips the timer, used when loading MIDlet.  
	/// </summary>  
	public static void skipTimer()
	{
	}
}
