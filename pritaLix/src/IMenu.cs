/*
 * Integer constants for menus and the game flow, plus the menu contract. IMenu_Fields holds the
 * screen, item, input, alignment and softkey codes that IMenu methods take as int parameters, and
 * MenuIDs_Fields numbers events, state groups and states. IMenu builds a screen through setScreen,
 * setItem, setInputItem, setSoftkey and setTitleBar, and is then updated, fed input and drawn
 * through its remaining methods.
 */
using evdelix.J2MECollections;
using evdelix.OpenSource;
using evdelix.velrono;
using evdelix.velrono.VelronoXML;

public struct IMenu_Fields
{
		/// <summary>
		/// -1 marks the no-paging case, just as it marks an empty item and a missing softkey below.
		/// </summary>
		public const int NO_PAGING = -1;
		public const int INPUT_TYPE_USERNAME = 0;
		public const int INPUT_TYPE_TEXT = 1;
		public const int INPUT_TYPE_PHONE_NUMBER = 2;
		public const int INPUT_TYPE_NUMBER = 3;
		public const int INPUT_TYPE_LOCALIZED_TEXT = 4;
		/// <summary>
		/// These three are aliases: SHORT_TEXT is 0, LONG_TEXT 1 and EMAIL 4, the same values as
		/// their targets, so one switch cannot have case labels for both an alias and its target
		/// because the compiler rejects duplicate labels.
		/// </summary>
		public const int INPUT_TYPE_SHORT_TEXT = INPUT_TYPE_USERNAME;
		public const int INPUT_TYPE_LONG_TEXT = INPUT_TYPE_TEXT;
		public const int INPUT_TYPE_EMAIL = INPUT_TYPE_LOCALIZED_TEXT;
		public const int EVENT_SOFTKEY = 0;
		public const int EVENT_ITEM = 1;
		/// <summary>
		/// Screen types 0 to 2 are the values passed as the type argument of setScreen.
		/// </summary>
		public const int SCREEN_TYPE_MENU_SCREEN = 0;
		public const int SCREEN_TYPE_TEXT_SCREEN = 1;
		public const int SCREEN_TYPE_TEXT_BOX = 2;
		public const int ITEM_TYPE_EMPTY = -1;
		public const int ITEM_TYPE_SELECTION = 0;
		public const int ITEM_TYPE_TEXT = 1;
		public const int ITEM_TYPE_IMAGE = 1;
		/// <summary>
		/// Horizontal and vertical values sit in separate bits (1 and 2), with 0 as the left and
		/// top default, so one int can hold both; for example HCENTER | VCENTER = 3.
		/// </summary>
		public const int ALIGNMENT_LEFT = 0;
		public const int ALIGNMENT_HCENTER = 1;
		public const int ALIGNMENT_TOP = 0;
		public const int ALIGNMENT_VCENTER = 2;
		public const int NO_SOFTKEY = -1;
		public const int SOFTKEY_POSITIVE = 0;
		public const int SOFTKEY_NEGATIVE = 1;
		public const int SOFTKEY_MIDDLE = 2;
}
public struct MenuIDs_Fields
{
		/// <summary>
		/// Events, state groups and states each count from 0 in their own range, so one number
		/// means different things depending on which kind of id a call expects.
		/// </summary>
		public const int EVENT_ACTIVATE_LICENSE_MANAGER = 0;
		public const int EVENT_START_TIME_ATTACK = 1;
		public const int EVENT_START_CLASSIC = 2;
		public const int EVENT_START_REVOLUTION = 3;
		public const int EVENT_GO_TO_GAME = 4;
		public const int EVENT_GO_TO_MAIN_MENU = 5;
		public const int EVENT_AI_START_NEW_CLASSIC = 6;
		public const int EVENT_AI_CONTINUE_CLASSIC = 7;
		public const int EVENT_AI_START_REVOLUTION = 8;
		public const int EVENT_AI_CONTINUE_REVOLUTION = 9;
		public const int EVENT_AI_START_TIME_ATTACK = 10;
		public const int EVENT_EXIT_TO_MAIN_MENU = 11;
		public const int EVENT_ACTIVATE_HIGH_SCORE_MANAGER_FROM_GAME = 12;
		public const int EVENT_GO_TO_RESULTS = 13;
		public const int EVENT_GO_TO_COMPUTER_BEFORE_BOSS = 14;
		public const int EVENT_GO_TO_COMPUTER_CLASSIC_WON = 15;
		public const int STATEGROUP_MAIN_MENUS = 0;
		public const int STATEGROUP_INSTRUCTIONS = 1;
		public const int STATEGROUP_GAME_SCREENS = 2;
		public const int STATEGROUP_STARTUP = 3;
		public const int STATEGROUP_SPLASH_SCREENS = 4;
		public const int STATEGROUP_DIFFICULTIES = 5;
		public const int STATEGROUP_INTRO = 6;
		public const int STATE_LICENSE_MANAGER_ACTIVATED = 0;
		public const int STATE_GAME = 1;
		public const int STATE_LICENSE_MANAGER_GAME_START = 2;
		public const int STATE_COMPUTER = 3;
		public const int STATE_GAME_MENUS = 4;
		public const int STATE_SPLASH = 5;
		public const int STATE_EPILEPSY_WARNING = 6;
		public const int STATE_BRANCH_GAME_OVER = 7;
		public const int STATE_BRANCH_GAME_CONTINUES = 8;
		public const int STATE_BRANCH_LICENSE_MANAGER_GAME_START = 9;
		public const int STATE_SHOW_EPILEPSY_WARNING = 10;
}
public interface IMenu
{
		/// <summary>
		/// Index of the highlighted item, readable and writable from outside.
		/// </summary>
		int SelectedItem { get; set; }
		void setScreen(int type, int maxItemCount, int alignment);
		void setSize(int width, int height);
		void releaseScreen();
		void setVisible();
		void setSoftkey(int softkeyID, int which);
		void setTitleBar(string text, evdelix.javax.microedition.lcdui.Image icon, int alignment);
		void setItem(int index, int type, string text, evdelix.javax.microedition.lcdui.Image[] icon, int @event);
		void setInputItem(int index, int inputType, string text, string label, evdelix.javax.microedition.lcdui.Image[] icons, int maxLength, int @event);
		/// <summary>
		/// Loading text comes in as a string array, together with the percentage to show.
		/// </summary>
		void drawLoadingScreen(evdelix.javax.microedition.lcdui.Graphics graphics, string[] loadingText, int loadingPercentage);
		void doDraw(evdelix.javax.microedition.lcdui.Graphics graphics, int x, int y);
		string getItemStringValue(int index);
		int getItemIntValue(int index);
		/// <summary>
		/// Returns an int array per update instead of a single value.
		/// </summary>
		int[] logicUpdate(int deltaTime);
		void keyEventOccurred(int keyCode, int eventType);
		void pointerEventOccurred(int x, int y, int eventType);
		void destroyItem(int index);
}
