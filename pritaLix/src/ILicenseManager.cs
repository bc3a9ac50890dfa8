/*
 *  ILicenseManager.cs
 */

public interface ILicenseManager
{
		/// <summary>
		/// Label and position of the menu item that opens this manager.
		/// </summary>
		string LicenseManagerMenuItemLabel { get; }
		int LicenseManagerMenuItemPosition { get; }
		int LicenseMode { get; }
		bool setState(int a_state);
		int logicUpdate(int a_deltaTime);
		void doDraw(evdelix.javax.microedition.lcdui.Graphics a_graphics);
		void keyEventOccurred(int a_keyCode, int a_eventType);
		void pointerEventOccurred(int a_x, int a_y, int a_eventType);
		void initMenus();
		/// <summary>
		/// Takes a real delta time, separate from the one logicUpdate receives.
		/// </summary>
		void updateTimer(int realDeltaTime);
		void endDemo();
}
