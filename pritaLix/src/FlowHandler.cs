/*
 * Callback contract the flow system calls with integer state, group and menu ids. It covers
 * per-state logic, drawing and key, pointer and accelerometer input; loading and unloading of
 * states and groups in numbered steps; history and branch decisions; and filling in a MenuObject
 * item by item through the menuSet methods, which receive both the menu id and the menu being
 * built.
 */
using System;
using evdelix.J2MECollections;
using evdelix.OpenSource;
using evdelix.velrono;
using evdelix.velrono.VelronoXML;

public interface FlowHandler
{
		/// <summary>
		/// Receives the elapsed time with the state id and hands an int back to the caller.
		/// </summary>
		int logicUpdate(int stateId, int deltaTime);
		void switchState(int oldStateId, int newStateId, MenuObject newMenu);
		bool evaluateBranchCondition(int branchId);
		void eventOccurred(int stateId, int eventId);
		void doDraw(int stateId, evdelix.javax.microedition.lcdui.Graphics g);
		void drawMenu(int menuId, evdelix.javax.microedition.lcdui.Graphics g, MenuObject menu);
		void keyEventOccurred(int stateId, int keyCode, int eventType);
		void pointerEventOccurred(int stateId, int x, int y, int eventType);
		void accelEventOccurred(int stateId, float x, float y, float z);
		string processText(int menuId, int tid, int index);
		bool isChildGroup(int parentGroupId, int childGroupId);
		int getStateGroupLoadingCount(int groupId);
		int getStateLoadingCount(int stateId);
		int getVelronoLoadingPercentage(int state);
		void setLoading(int state, bool loading);
		/// <summary>
		/// Loading is called with a step number per group or state; the two get...LoadingCount
		/// methods report an int for each group and state.
		/// </summary>
		void loadStateGroup(int groupId, int step);
		void loadState(int stateId, int step);
		/// <summary>
		/// Unloading is told the id that comes next as well as the one being left, and the same
		/// holds for single states.
		/// </summary>
		void unloadStateGroup(int groupId, int nextGroupId);
		void unloadState(int stateId, int nextStateId);
		bool shouldStoreStateToHistory(int stateId);
		void pauseGame();
		void screenSizeChanged();
		void licenseManagerActivated();
		void processMenu(int menuId, MenuObject menu, int phase);
		bool isMenuNeeded(int menuId);
		void menuSetScreen(int menuId, MenuObject menu, int type, int maxItemCount, int alignment);
		/// <summary>
		/// Same as menuSetTitleBar except that the icon is a SpriteObject instead of an Image.
		/// </summary>
		void menuSetTitleBarDvc(int menuId, MenuObject menu, string text, SpriteObject icon, int alignment);
		void menuSetTitleBar(int menuId, MenuObject menu, string text, evdelix.javax.microedition.lcdui.Image icon, int alignment);
		void menuSetSoftkey(int menuId, MenuObject menu, int softkeyID, int which);
		/// <summary>
		/// The @ prefix lets the C# keyword event serve as a parameter name; items take icons both
		/// as a SpriteObject and as an Image array.
		/// </summary>
		void menuSetItem(int menuId, MenuObject menu, int index, int type, string text, SpriteObject iconsDvc, evdelix.javax.microedition.lcdui.Image[] icons, int @event);
		/// <summary>
		/// Switch items also take a string array of switch texts and their own sprite and image
		/// icons.
		/// </summary>
		void menuSetSwitchItem(int menuId, MenuObject menu, int index, string text, SpriteObject iconDvc, evdelix.javax.microedition.lcdui.Image[] icon, String[] switchTexts, SpriteObject switchIconsDvc, evdelix.javax.microedition.lcdui.Image[] switchIcons, int @event);
		/// <summary>
		/// Slider items take a starting value and a maximum instead of switch texts.
		/// </summary>
		void menuSetSliderItem(int menuId, MenuObject menu, int index, string text, SpriteObject iconDvc, evdelix.javax.microedition.lcdui.Image[] icon, int defaultValue, int maxValue, int @event);
		/// <summary>
		/// inputType takes the INPUT_TYPE codes from IMenu_Fields, and maxLength limits the field.
		/// </summary>
		void menuSetInputItem(int menuId, MenuObject menu, int index, int inputType, string text, string label, SpriteObject iconsDvc, evdelix.javax.microedition.lcdui.Image[] icons, int maxLength, int @event);
		void menuSetStyle(int menuId, MenuObject menu, int style);
		void menuSetSize(int menuId, MenuObject menu);
		void drawLoadingScreen(evdelix.javax.microedition.lcdui.Graphics g, int loadingPercentage, int loadingGroup);
}
