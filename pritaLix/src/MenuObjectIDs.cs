// Constants MenuObject reads from the menu framework it was written for, in this game's values
// (IMenu_Fields, Toolkit's event types and soft key ids).
public struct EventIDs
{
		/// <summary>
		/// Each event keeps IMenu's own value, so events from either side compare equal.
		/// </summary>
		public const int EVENT_UNDEFINED = IMenu_Fields.NO_SOFTKEY;
		public const int EVENT_GOTO_PREVIOUS_SCREEN = IMenu_Fields.EVENT_SOFTKEY;
		public const int EVENT_FIRE_SELECTED_ITEM = IMenu_Fields.EVENT_ITEM;
		/// <summary>
		/// Edit mode has no IMenu constant here and takes 3 directly.
		/// </summary>
		public const int EVENT_ENTER_EDIT_MODE = 3;
}
public struct KeyStates
{
		/// <summary>
		/// Hold takes 3, not 2, so code that tests key states must compare against these names
		/// rather than count them up.
		/// </summary>
		public const int KEY_PRESSED_EVENT = 0;
		public const int KEY_RELEASED_EVENT = 1;
		public const int KEY_HOLD_EVENT = 3;
}
public struct ActionStates
{
		public const int POINTER_PRESSED_EVENT = 0;
		public const int POINTER_RELEASED_EVENT = 1;
}
public struct SoftKeySlots
{
		public const int LEFT = 0;
}
public struct GameSystem
{
		public const int SELECT_BUTTON = 1;
		public const int BACK_BUTTON = 8;
}
public struct ItemInputType
{
		public const int ANYTHING = 0;
		public const int NUMBERS_ONLY = 1;
		public const int DECIMAL = 2;
		public const int INTEGER = 3;
}
public partial class MenuObject
{
		// IMenu's constants under the names MenuObject uses
		public const int SCREEN_TYPE_SELECTION = IMenu_Fields.SCREEN_TYPE_MENU_SCREEN;
		public const int SCREEN_TYPE_TEXT = IMenu_Fields.SCREEN_TYPE_TEXT_SCREEN;
		public const int ALIGNMENT_HORIZONTAL_CENTERED = IMenu_Fields.ALIGNMENT_HCENTER;
		public const int ALIGNMENT_VERTICAL_CENTERED = IMenu_Fields.ALIGNMENT_VCENTER;
		public const int ITEM_TYPE_NONE = IMenu_Fields.ITEM_TYPE_EMPTY;
		public const int ITEM_TYPE_TEXT = IMenu_Fields.ITEM_TYPE_SELECTION;
}
