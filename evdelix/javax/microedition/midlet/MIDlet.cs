using System;
using evdelix.javax.microedition.lcdui;

namespace evdelix.javax.microedition.midlet
{
	/// <summary>
	/// Implement MIDlet class
	/// </summary>
	public abstract class MIDlet
	{
		private Display display;

		public abstract void startApp();
		public abstract void pauseApp();
		public abstract void destroyApp(bool unconditional);

		/// <summary>
		/// Each MIDlet gets its own Display, created along with it.
		/// </summary>
		public MIDlet() {
			display = new Display(this);
		}
		
		public void notifyDestroyed()
		{
			// Ends the application through Core without calling destroyApp.
			Core.onDestroy();
		}
		
		public String getAppProperty(String key)
		{
			return null;
		}

		/// <summary>
		/// Asks the platform to open a URL; there is no platform to hand it to.
		/// </summary>
		public bool platformRequest(String url)
		{
			return false;
		}
	}
}
