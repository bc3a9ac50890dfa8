/// <summary>
/// Holds the indices of nine profiled sections, one label per index in NAMES, and a millisecond
/// clock; TOTAL_PROFILED equals both the section count and the label count. Time takes DateTime.Now
/// in ticks of 100 nanoseconds, subtracts the tick count of the Unix epoch and divides by 10,000.
/// The result is whole milliseconds since the epoch, measured in local time.
/// </summary>
public class Profiler
{
	public const bool USE_PROFILER = false; public const double TIMER_PRECISION = 1; public const int FULL_GAME = 0; public const int CYCLE = 1; public const int DO_DRAW = 2; public const int ANIM = 3; public const int PLAYFIELD = 4; public const int HUD = 5; public const int OVERLAY = 6; public const int PARTICLE = 7; public const int MINIGAME = 8; public const int TOTAL_PROFILED = 9; 
	public static ProfiledCode[] smProfiled;
    public static long Time
	{
	get
	{
	long currentTime = (long) System.DateTime.Now.Ticks;
	long jan1_1970_ticks = 621355968000000000L;
	currentTime -= jan1_1970_ticks;
	currentTime /= 10000L;
	return currentTime;
	}
	}
	
	public static int smDisplayTimer = 0; 
    static Profiler()
	{
	NAMES = new string[]{"F", "C", "D", "A", "P", "H", "O", "P", "M"};
	}
	
	public static readonly string[] NAMES;
    public static void  keyEvent(int key)
	{
	}
	
    public static void  report(evdelix.javax.microedition.lcdui.Graphics g)
	{
	}
	
    public static void  stopAll()
	{
	}
	
    public static void  reset()
	{
	}
	
    public static void  start(int index)
	{
	}
	
    public static void  stop(int index)
	{
	}
	
    public static void  compare(int index1, int index2, evdelix.javax.microedition.lcdui.Graphics g, int y)
	{
	}
}
