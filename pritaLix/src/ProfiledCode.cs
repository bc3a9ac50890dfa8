/*
 * Per-section profiling record with a name, a call count and an accumulated time; reset zeroes
 * both totals and takes the start time from Profiler.Time, and subclasses can override the timing
 * and report hooks.
 */
using evdelix;
using evdelix.velrono;
using evdelix.velrono.VelronoXML;
using evdelix.Support;
using evdelix.jungle;
using evdelix.javax.microedition.lcdui;

public class ProfiledCode
{
		private long mStartTime;
		private int mTotalCalls;
		public long mTotalTime;
		private bool mActive;
		public string mName;

		public ProfiledCode(string name)
		{
		}

		public virtual void reset()
		{
				mTotalCalls = 0;
				mTotalTime = 0L;
				mStartTime = Profiler.Time;
		}

		public virtual void startTime()
		{
		}

		public virtual void stopTime()
		{
		}

		public virtual void report(evdelix.javax.microedition.lcdui.Graphics g, int y)
		{
		}
}
