/*
 * Lays out, animates, draws and handles input for a menu screen that shows selectable rows, a
 * scrollable text page, or one child MenuObject at a time from a set of them (the combiner type).
 * A caller sets it up with setScreen, fills item slots through the set*Item methods, and then
 * calls setSize or setBounds. That layout pass splits the source texts into lines and writes each
 * item's position and size into mItemBounds, which logicUpdate, doDraw, keyEventOccurred and
 * pointerEventOccurred then read every frame. Per-item data is kept in parallel arrays indexed by
 * slot, many of them created only when an item of that kind is first set. Fonts, scroll-arrow
 * sprites and the blink timer are static and shared by every menu. Key and pointer handlers store
 * at most one pending two-value event, which the next logicUpdate returns once.
 */
using System;
using J2ME;

using evdelix.javax.microedition.lcdui;

/**
 * This class provides a configurable menu screen.
 * It provides three screen types:
 * <ul>
 * <li>SELECTION - The screen shows the items and the user
 * can navigate one at a time.</li> 
 * <li>TEXT - The screen shows one or more text items.
 * By up/down key presses the user can scroll through the screen.</li>
 * <li>MENU_COMBINER - The screen shows one of several sub menus,
 * the user switches between them by left/right.</li>
 * </ul>
 */
public partial class MenuObject : IMenu {
	
	/// <summary>
	/// The setter has an effect only when ENABLE_VELRONO_SCROLL_ARROWS is false. The image holds
	/// both arrows stacked, so each arrow takes half its height: a 20 pixel high image reserves 10
	/// + 2 = 12 pixels above and below the item area.
	/// </summary>
	public static Image ScrollArrows {
		set {
			if (ENABLE_VELRONO_SCROLL_ARROWS == false) {
				smScrollImage = value;
				smScrollArrowUpSpace = (smScrollImage.Height >> 1) + 2;
				smScrollArrowDownSpace = smScrollArrowUpSpace;
			}
		}
	}

	/// <summary>
	/// Indices into an item's Image[] icons or into its sprite's animations; drawItemIcon picks one
	/// from the item's lock state, selection and setting value.
	/// </summary>
	public const int ITEM_ICON_INDEX_NOT_SELECTED	= 0;
	public const int ITEM_ICON_INDEX_SELECTED		= 1;
	public const int ITEM_ICON_INDEX_LOCKED			= 2;
	public const int ITEM_ICON_INDEX_SETTING_OFF	= 3;

	/// <summary>
	/// Values kept in mItemStates. A locked item cannot be fired or have its value changed, and
	/// with system fonts it is drawn grey.
	/// </summary>
	public const int ITEM_STATE_NORMAL				= 0;
	public const int ITEM_STATE_LOCKED				= 1;
	
	/// <summary>
	/// A table column with this weight is as wide as its widest cell; every other weight is a
	/// percentage share of the width left over.
	/// </summary>
	public const int TABLE_COLUMN_WEIGHT_COMPACT	= -1;
	
	/// <summary>
	/// Bit flags, tested with &amp; next to the centring flags, mostly when table cells are placed
	/// in drawTable.
	/// </summary>
	public const int ALIGNMENT_RIGHT				= 4;
	public const int ALIGNMENT_BOTTOM				= 8;
	
	/// <summary>
	/// When true, text screens scroll smoothly by pixels over time; when false, they jump between
	/// the page starts that setSize stores in mPageBreaks.
	/// </summary>
	private static bool ENABLE_SMOOTH_TEXT_SCROLLING		= true;
	/// <summary>
	/// Milliseconds to scroll one text line height in smooth mode.
	/// </summary>
	private const int VERTICAL_SCROLLING_LINE_DELAY			= 300;
	
	/// <summary>
	/// Direction of text scrolling that a key press or pointer press has asked for; a release or a
	/// page step clears it.
	/// </summary>
	private const int SCROLLING_EVENT_NONE					= 0;
	private const int SCROLLING_EVENT_DOWN					= 1;
	private const int SCROLLING_EVENT_UP					= 2;
	/// <summary>
	/// Read by logicUpdate each frame and also decides whether the text-screen arrows show their
	/// pressed animation.
	/// </summary>
	private int mScrollingEvent								= SCROLLING_EVENT_NONE;
	
	/// <summary>
	/// Animation indices inside the scroll-arrow sprites. CLICKED is started to play once after a
	/// selection move, and PRESSED is held while a text screen scrolls.
	/// </summary>
	private const int SCROLL_ANIMATION_INDEX_NORMAL			= 0;
	private const int SCROLL_ANIMATION_INDEX_CLICKED		= 1;
	private const int SCROLL_ANIMATION_INDEX_PRESSED		= 2;
		
	/// <summary>
	/// Makes sure a short key tap still scrolls at least one step. A press sets STARTED, the next
	/// logicUpdate step sets SCROLLED, and a release then either stops at once (SCROLLED) or sets
	/// STOP_AFTER_SCROLLED so the next step stops.
	/// </summary>
	private const int ENSURE_SCROLL_STARTED					= 0;
	private const int ENSURE_SCROLL_SCROLLED				= 1;
	private const int ENSURE_SCROLL_STOP_AFTER_SCROLLED		= 2;

	/// <summary>
	/// Number of pixels the item content is scrolled up. In smooth mode it stays within 0 and
	/// mScrollingAreaHeight - mItemAreaHeight.
	/// </summary>
	private int mVerticalScrollingOffset					= 0;
	/// <summary>
	/// Pixel offsets where each text page starts; built only when smooth scrolling is off, and
	/// mCurrentPage indexes it.
	/// </summary>
	private int[] mPageBreaks								= null;
	private int mCurrentPage								= 0;
	/// <summary>
	/// Milliseconds not yet turned into whole scrolled pixels, kept for the next frame.
	/// </summary>
	private int mScrollingTimer								= 0;
	/// <summary>
	/// Height of all stacked items; when it exceeds mItemAreaHeight the content scrolls and arrows
	/// are shown.
	/// </summary>
	private int mScrollingAreaHeight						= 0;
	private int mPageHeight									= 0;
	/// <summary>
	/// Arrow centre points relative to the menu origin, set by calculateItemLayout when it reserves
	/// arrow space.
	/// </summary>
	private int mScrollArrowX								= 0;
	private int mScrollArrowUpY								= 0;
	private int mScrollArrowDownY							= 0;
	
	/// <summary>
	/// Static, so one arrow image or pair of arrow sprites serves every menu, and animation state
	/// set by one menu is seen by all.
	/// </summary>
	private static Image smScrollImage;
	private static SpriteObject smScrollUpAnimations;//VELRONO
	private static SpriteObject smScrollDownAnimations;//VELRONO
	/// <summary>
	/// Vertical pixels kept free above and below the item area for the arrows, measured when the
	/// arrows are set.
	/// </summary>
	private static int smScrollArrowUpSpace;
	private static int smScrollArrowDownSpace;
	
	private int mEnsureScrollOnce							= 0;

	/// <summary>
	/// Length in milliseconds of the fade from white to the selection colour after the selection
	/// moves.
	/// </summary>
	private const int SELECTION_CHANGE_TIME					= 400;
	private int mSelectionChangedTimer;

	/// <summary>
	/// Milliseconds per pixel of horizontal marquee scrolling for long single-line texts.
	/// </summary>
	private const int HORIZONTAL_SCROLLING_DELAY			= 40;
	private const int HORIZONTAL_SCROLLING_TURNOVER_DELAY	= 2000;
	
	private const int SCROLLING_DIRECTION_LEFT				= 0;
	private const int SCROLLING_DIRECTION_RIGHT				= 1;
	
	/// <summary>
	/// Milliseconds each line stays visible when long texts cycle through their lines instead of
	/// scrolling.
	/// </summary>
	private const int LINE_VISIBLE_TIME						= 2000;

/******************************************************************************/


	private const bool ENABLE_BORDERS						= true;
	/// <summary>
	/// setSize removes twice this from the width and height, and doDraw moves the origin in by it,
	/// so the layout never covers the frame.
	/// </summary>
	private const int BORDER_THICKNESS						= 4;
	
	/// <summary>
	/// Values for the Style setter, each a preset of background, title bar, colour and border
	/// settings.
	/// </summary>
	public const int STYLE_BLANK							= 1;
	public const int STYLE_TRANSPARENT						= 2;
	public const int STYLE_FULL_SCREEN						= 3;
	public const int STYLE_BOX								= 4;
	public const int STYLE_BOX_EMBEDDED_TITLE_BAR			= 5;
	public const int STYLE_SUB_MENU							= 6;
	public const int STYLE_SUB_MENU_BORDERS					= 7;
	public const int STYLE_WALL_MENU						= 8;
	/// <summary>
	/// Applied by setScreen, so any other style has to be set after setScreen.
	/// </summary>
	public static readonly int STYLE_DEFAULT				= STYLE_WALL_MENU;
	
	private int mStyle;
	private bool mEnableBackground;
	/// <summary>
	/// True means drawBackground delegates to VisualEngine; false means a plain white fill.
	/// </summary>
	private bool mGraphicalBackground;
	private bool mEnableBorders								= false;
	/// <summary>
	/// When true the title bar is drawn at the screen's top-left across the full screen width, not
	/// at the menu origin.
	/// </summary>
	private bool mTitleBarsOnTop							= false;
	/// <summary>
	/// When true the title bar gets its own gradient background and the content background starts
	/// below it.
	/// </summary>
	private bool mSeparateTitleBarBackground				= false;

	private int mBackgroundColor;
	private int mTitleBarBackgroundColor;
	private int mTitleBarBackgroundGradientColor;
	private int mSelectedItemBackgroundColor;
	/// <summary>
	/// When true calculateItemLayout may reserve scroll-arrow space even when all items fit,
	/// provided three rows or lines still fit with the arrows.
	/// </summary>
	private bool mLooseItemAreaAlignment;
	private int mTextColor									= 0x000000;

	/// <summary>
	/// Style presets. Every case sets only the fields it names, so the rest keep their earlier
	/// values: STYLE_TRANSPARENT, for example, leaves mGraphicalBackground and mBackgroundColor as
	/// they were. An unknown value changes no flags but still resets the margins and is stored.
	/// </summary>
	public virtual int Style {
		get {
			return mStyle;
		}
		set {
			switch (value) {
			case STYLE_BLANK:
				mEnableBackground = true;
				mGraphicalBackground = false;
				mBackgroundColor = 0xFFFFFF;
				mTitleBarsOnTop = false;
				mSeparateTitleBarBackground = false;

				mTextColor = 0x000000;
				mSelectedItemBackgroundColor = 0x90C0D6;
				mEnableBorders = false;
				mLooseItemAreaAlignment = true;
				break;
				
			case STYLE_TRANSPARENT:
				mEnableBackground = false;
				mTitleBarsOnTop = false;

				mTextColor = 0x000000;
				mSelectedItemBackgroundColor = 0x00FFF0;
				mEnableBorders = false;
				mLooseItemAreaAlignment = true;
				break;
				
			case STYLE_WALL_MENU:
				mEnableBackground = true;
				mGraphicalBackground = true;
				mBackgroundColor = 0x00BAEB;
				mTitleBarsOnTop = false;

				mTextColor = 0x000000;
				mSelectedItemBackgroundColor = 0x00FFF0;
				mEnableBorders = false;
				mLooseItemAreaAlignment = true;
				break;
				
			case STYLE_FULL_SCREEN:
				mEnableBackground = true;
				mBackgroundColor = 0x00BAEB;
				mTitleBarsOnTop = false;
				mSeparateTitleBarBackground = true;
				mTitleBarBackgroundColor = 0xB0B0C0;
				mTitleBarBackgroundGradientColor = 0x101020;

				mTextColor = 0x000000;
				mSelectedItemBackgroundColor = 0x00FFF0;
				mEnableBorders = false;
				mLooseItemAreaAlignment = true;
				break;
				
			case STYLE_BOX:
				mEnableBackground = true;
				mBackgroundColor = 0x00BAEB;
				mTitleBarsOnTop = true;
				mSeparateTitleBarBackground = true;
				mTitleBarBackgroundColor = 0xB0B0C0;
				mTitleBarBackgroundGradientColor = 0x101020;

				mTextColor = 0x000000;
				mSelectedItemBackgroundColor = 0x00FFF0;
				mEnableBorders = true;
				mLooseItemAreaAlignment = false;
				break;
				
			case STYLE_BOX_EMBEDDED_TITLE_BAR:
				mEnableBackground = true;
				mBackgroundColor = 0x00BAEB;
				mTitleBarsOnTop = false;
				mSeparateTitleBarBackground = true;

				mTextColor = 0x000000;
				mSelectedItemBackgroundColor = 0x00FFF0;
				mEnableBorders = true;
				mLooseItemAreaAlignment = false;
				break;
				
			case STYLE_SUB_MENU:
				// When ENABLE_SUB_MENUS is off the sub-menu styles change nothing but the margins
				// and the stored style.
				if (ENABLE_SUB_MENUS) {
					mEnableBackground = false;
					mTitleBarsOnTop = false;
					mSeparateTitleBarBackground = true;
					mTitleBarBackgroundColor = 0xB0B0C0;
					mTitleBarBackgroundGradientColor = 0x101020;

					mTextColor = 0x000000;
					mSelectedItemBackgroundColor = 0x00FFF0;
					mEnableBorders = false;
					mLooseItemAreaAlignment = false;
				}
				break;
				
			case STYLE_SUB_MENU_BORDERS:
				if (ENABLE_SUB_MENUS) {
					mEnableBackground = false;
					mTitleBarsOnTop = false;
					mSeparateTitleBarBackground = true;
					mTitleBarBackgroundColor = 0xB0B0C0;
					mTitleBarBackgroundGradientColor = 0x101020;

					mTextColor = 0x000000;
					mSelectedItemBackgroundColor = 0x00FFF0;
					mEnableBorders = true;
					mLooseItemAreaAlignment = false;
				}
				break;
			}
			
			// Borders already give a frame, so bordered styles use a 1 pixel screen margin and the
			// others use 6. Layout reads these margins, so a change here shows after the next
			// setSize.
			if (mEnableBorders) {
				mScreenXMargin = 1;
				mScreenYMargin = 1;
			} else {
				mScreenXMargin = 6;
				mScreenYMargin = 6;
			}
			
			mStyle = value;
		}
	}

	/// <summary>
	/// Used only with system fonts, for items in the normal state that are not selected.
	/// </summary>
	public virtual int TextColor {
		set {
			mTextColor = value;
		}
	}

	private int mScreenXMargin								= 0;
	private int mScreenYMargin								= 0;
	
	/// <summary>
	/// Screen area the menu must stay inside. setScreen takes it from Toolkit and setScreenBounds
	/// replaces it. calculateItemLayout keeps items above the softkey area, and on-top title bars
	/// span this width.
	/// </summary>
	private int mScreenMinX									= 0;
	private int mScreenMinY									= 0;
	private int mScreenMaxWidth								= 0;
	private int mScreenMaxHeight							= 0;
	private int mScreenSoftkeyAreaHeight					= 0;
	
	/// <summary>
	/// In this screen type each item slot holds a child MenuObject; only the selected one is shown,
	/// and left/right input switches between them.
	/// </summary>
	public const int SCREEN_TYPE_MENU_COMBINER				= 3;
	private int mScreenType;

	/// <summary>
	/// Menu position used by doDraw(Graphics) and by calculateItemLayout to find the menu's bottom
	/// edge.
	/// </summary>
	private int mX											= 0;
	private int mY											= 0;
	
	/// <summary>
	/// Size inside the border: setSize has already removed BORDER_THICKNESS from each side.
	/// </summary>
	private int mWidth										= 0;
	private int mHeight										= 0;
	
	public virtual int Width {
		get {
			return mWidth;
		}
	}
	
	public virtual int Height {
		get {
			return mHeight;
		}
	}
	
	private int mMaxItemCount								= 0;
	
	/// <summary>
	/// One pending event: input handlers set it, logicUpdate returns it once and clears it, and
	/// keyEventOccurred ignores keys while it is set.
	/// </summary>
	private bool mNewMenuEventAvailable						= false;
	/// <summary>
	/// Index 0 holds the event id and index 1 the item's event or the key code. logicUpdate returns
	/// this array itself, so a later event overwrites what a caller kept.
	/// </summary>
	private int[] mLastMenuEvent							= new int[2];
	/// <summary>
	/// Index 0 is the softkey that fires the selected item and index 1 the one that goes back;
	/// setScreen resets both to EVENT_UNDEFINED.
	/// </summary>
	private int[] mSoftKeys									= new int[2];
	
	/// <summary>
	/// Stored as the last draw position after a layout, until doDraw or setBounds records a real
	/// one; pointer events are mapped relative to that position.
	/// </summary>
	private static int INVALID_DRAWING_COORDINATE			= Int32.MaxValue;
	private int mLastDrawX;
	private int mLastDrawY;

	private static bool ENABLE_TITLE_BARS					= true;
	/// <summary>
	/// Gradient strip height in pixels for the title bar background; 1 gives one colour step per
	/// pixel row.
	/// </summary>
	private static int TITLE_BAR_GRADIENT_SLIDE_HEIGHT		= 1;
	private static bool ENABLE_ITEM_SPECIFIC_TITLE_BARS  	= true;
	private bool mHasTitleBar								= false;
	
	/// <summary>
	/// Passed in place of an item index so drawItemIcon and drawItemText draw the title bar with
	/// the same code that draws items.
	/// </summary>
	private const int ITEM_INDEX_TITLE_BAR					= -2;
	
	private int mTitleBarAlignment							= 0;
	/// <summary>
	/// Marquee offset, direction and timer for a single-line title that is too wide, or the shown
	/// line when titles cycle through lines.
	/// </summary>
	private int mTitleBarScrollingOffset					= 0;
	private int mTitleBarScrollingDirection					= 0;
	private int mTitleBarUpdateTimer						= 0;
	private int mTitleBarVisibleLine						= 0;

	/// <summary>
	/// Title before splitting; a non-simulated layout clears it after splitting it into
	/// mTitleBarText.
	/// </summary>
	private string mTitleBarSourceText						= null;
	private string[] mTitleBarText							= null;
	private Image mTitleBarImage							= null;
	private SpriteObject mTitleBarSprite					= null;//VELRONO
	
	private int mTitleBarX									= 0;
	private int mTitleBarHeight								= 0;
	private int mTitleBarTextAreaWidth						= 0;
	private int mTitleBarImageAreaWidth						= 0;
	
	/// <summary>
	/// Per-item title texts, shown in place of the main title while that item is selected; created
	/// by the first non-null setItemSpecificTitleBar call.
	/// </summary>
	private string[] mItemTitleBarSourceTexts				= null;
	private string[][] mItemTitleBarTexts					= null;
	
	/// <summary>
	/// Offsets inside each group of four ints in mItemBounds. Item i starts at i &lt;&lt; 2, so the
	/// height of item 3 is at 12 + 3 = 15.
	/// </summary>
	private const int BOUNDS_X								= 0;
	private const int BOUNDS_Y								= 1;
	private const int BOUNDS_WIDTH							= 2;
	private const int BOUNDS_HEIGHT							= 3;
	
	/// <summary>
	/// Item area relative to the menu origin, set in setSize and calculateItemLayout.
	/// </summary>
	private int mItemAreaX									= 0;
	private int mItemAreaY									= 0;
	private int mItemAreaWidth								= 0;
	private int mItemAreaHeight								= 0;
	
	private int mItemAlignment								= 0;
	
	private int[] mItemTypes								= null;
	/// <summary>
	/// Flat x, y, width, height per item, with y relative to the top of the scrolling content;
	/// rebuilt by every layout.
	/// </summary>
	private int[] mItemBounds								= null;
	/// <summary>
	/// On text screens, the number of text lines beside an item's icon; drawItemText indents those
	/// lines by the icon width.
	/// </summary>
	private int[] mItemCornerRows							= null;
	private int[] mItemTextAreaWidths						= null;
	private int[] mItemImageAreaWidths						= null;
	
	/// <summary>
	/// Per item, an icon for each ITEM_ICON_INDEX_* value.
	/// </summary>
	private Image[][] mItemIcons							= null;
	
	private SpriteObject[] mItemSprites						= null;//VELRONO
	
	/// <summary>
	/// Texts as given, cleared once a non-simulated layout has split them into mItemTexts.
	/// </summary>
	private string[] mItemSourceTexts						= null;
	private string[][] mItemTexts							= null;
	
	/// <summary>
	/// Feature switches; code under a false switch is skipped, and arrays it would create stay
	/// null.
	/// </summary>
	private static bool ENABLE_IMAGE_ICONS					= true;
	private static bool ENABLE_VELRONO_ICONS				= true;
	
	private static bool ENABLE_VELRONO_SCROLL_ARROWS		= true;

	
	private static bool ENABLE_BACKGROUND_GRADIENT			= true;
	/// <summary>
	/// Extra pixels between text lines; every text line height is font height plus this.
	/// </summary>
	private static int TEXT_LINE_Y_MARGIN					= 2;
	private static int ITEM_X_MARGIN						= 4;
	private static int ITEM_Y_MARGIN						= 4;
	private static int TABLE_CELL_X_BORDER					= 6;
	private static bool ENABLE_IMAGE_FONT_IMPLEMENTATION  	= true;

	/// <summary>
	/// Font read by the private splitString; the public overloads and calculateItemSizes set it
	/// just before splitting, and splitString clears it afterwards.
	/// </summary>
	private static evdelix.javax.microedition.lcdui.Font smSplitStringFont;
	private static ImageFont smSplitStringImageFont;

	/// <summary>
	/// Static defaults copied into each menu by setScreen.
	/// </summary>
	private static evdelix.javax.microedition.lcdui.Font smDefaultTitleBarFont;
	private static ImageFont smDefaultTitleBarImageFont;
	
	private static evdelix.javax.microedition.lcdui.Font smDefaultTextFont;
	private static ImageFont smDefaultTextImageFont;
	
	private static evdelix.javax.microedition.lcdui.Font smDefaultSelectionFont;
	private static ImageFont smDefaultSelectionImageFont;
	
	/// <summary>
	/// Per-menu fonts. The matching height fields drive all line, row and title sizes, so a font
	/// must be set before layout.
	/// </summary>
	private evdelix.javax.microedition.lcdui.Font mTitleBarFont;
	private ImageFont mTitleBarImageFont;
	private int mTitleBarFontHeight							= 0;
	
	private evdelix.javax.microedition.lcdui.Font mTextFont;
	private ImageFont mTextImageFont;
	private int mTextFontHeight								= 0;
	
	private evdelix.javax.microedition.lcdui.Font mSelectionFont;
	private ImageFont mSelectionImageFont;
	private int mSelectionFontHeight						= 0;
	

	/// <summary>
	/// Stores system fonts only when image fonts are disabled. setScreen copies these defaults, so
	/// call this before setScreen.
	/// </summary>
	public static void setDefaultFonts(Font defaultTitleBarFont, Font defaultTextFont, 
			Font defaultSelectionFont) {
		
		if (!ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			smDefaultTitleBarFont = defaultTitleBarFont;
			smDefaultTextFont = defaultTextFont;
			smDefaultSelectionFont = defaultSelectionFont;
		}
	}
	
	/// <summary>
	/// Image-font version of setDefaultFonts; effective only when ENABLE_IMAGE_FONT_IMPLEMENTATION
	/// is true.
	/// </summary>
	public static void setDefaultImageFonts(ImageFont defaultTitleBarImageFont, 
			ImageFont defaultTextImageFont, ImageFont defaultSelectionImageFont) {
		
		if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			smDefaultTitleBarImageFont = defaultTitleBarImageFont;
			smDefaultTextImageFont = defaultTextImageFont;
			smDefaultSelectionImageFont = defaultSelectionImageFont;
		}
	}
	
	/// <summary>
	/// Steps each sprite through all its animations so Width and Height reflect each one, keeping
	/// the tallest plus 2 pixels as the reserved arrow space. The sprites are left on their last
	/// animation until setVisible resets them. With the flag on, setVisible, logicUpdate and doDraw
	/// use these sprites, so they must be set first.
	/// </summary>
	public static void setScrollArrowsDvc(SpriteObject scrollUp, SpriteObject scrollDown) {
		if (MenuObject.ENABLE_VELRONO_SCROLL_ARROWS) {		
			smScrollUpAnimations = scrollUp;
			smScrollDownAnimations = scrollDown;

			smScrollArrowUpSpace = 0;
			for (int i = 0; i < scrollUp.AnimationCount; i++) {
				scrollUp.setAnimation(i, -1, true);
				smScrollArrowUpSpace
						= System.Math.Max(smScrollArrowUpSpace, scrollUp.Height + 2);
			}

			smScrollArrowDownSpace = 0;
			for (int i = 0; i < scrollDown.AnimationCount; i++) {
				scrollDown.setAnimation(i, -1, true);
				smScrollArrowDownSpace
						= System.Math.Max(smScrollArrowDownSpace, scrollDown.Height + 2);
			}
		}	
	}

	private int[] mItemStates								= null;
	/// <summary>
	/// Per item, the event id reported in mLastMenuEvent[1] when that item fires.
	/// </summary>
	private int[] mItemEvents								= null;
	/// <summary>
	/// INVALID_ITEM_INDEX when nothing is selected or nothing can be selected.
	/// </summary>
	private int mSelectedIndex;
	
	private const int INVALID_ITEM_INDEX					= -1;
	
	
	/* BEGIN METHODS USABLE FOR ALL TYPES */

	public virtual void setScreen(int type, int maxItemCount, int alignment) {
		// Resets a menu for a new screen. The arrays for types, texts, events, states and icons
		// get new storage sized maxItemCount. Arrays that are created lazily, such as the setting
		// values and the table data, are not replaced here.
		mScreenType = type;
		
		mSelectedIndex = INVALID_ITEM_INDEX;
		mVerticalScrollingOffset = 0;
		mScrollingEvent = SCROLLING_EVENT_NONE;
		mItemAlignment = alignment;
		
		mScrollingTimer = 0;
		
		mTitleBarAlignment = ALIGNMENT_HORIZONTAL_CENTERED;
		
		if (ENABLE_INPUT_ITEMS) {
			mInputEditing = false;
		}
		
		// Every slot starts as ITEM_TYPE_NONE, so setItem can tell an empty slot from one it must
		// destroy first.
		mItemTypes = new int[maxItemCount];
		for (int i = 0; i < maxItemCount; i++) {
			mItemTypes[i] = ITEM_TYPE_NONE;
		}
		mItemSourceTexts = new string[maxItemCount];
		mItemTexts = new string[maxItemCount][];
		mItemEvents = new int[maxItemCount];
		mItemStates = new int[maxItemCount];
		
		if (ENABLE_IMAGE_ICONS) {
			mItemIcons = new Image[maxItemCount][];
		}
		
		if (ENABLE_VELRONO_ICONS) {
			mItemSprites = new SpriteObject[maxItemCount];//VELRONO
		}
		
		mMaxItemCount = maxItemCount;
		
		if (ENABLE_TITLE_BARS) {
			if (ENABLE_ITEM_SCROLLING) {
				mTitleBarScrollingDirection = SCROLLING_DIRECTION_RIGHT;
			}
			mHasTitleBar = false;
		}
		
		if (ENABLE_ITEM_SCROLLING) {
			mSelectedItemScrollingDirection = SCROLLING_DIRECTION_RIGHT;
		}
		
		// Child menu slots exist only for the combiner type, so setSubMenuItem needs that type.
		if (ENABLE_SUB_MENUS && type == SCREEN_TYPE_MENU_COMBINER) {
			mSubMenus = new MenuObject[maxItemCount];
		}
		
		mSoftKeys[0] = EventIDs.EVENT_UNDEFINED;
		mSoftKeys[1] = EventIDs.EVENT_UNDEFINED;
		
		// Fonts come from the static defaults; the font setters skip null arguments, so an unset
		// default leaves the earlier font in place.
		if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			setImageFonts(smDefaultTitleBarImageFont, smDefaultTextImageFont, 
					smDefaultSelectionImageFont);
		} else {
			setFonts(smDefaultTitleBarFont, smDefaultTextFont, smDefaultSelectionFont);
		}
		// Sets the default style, which also sets the screen margins.
		Style = STYLE_DEFAULT;

		// Starts from the full Toolkit screen; setScreenBounds may narrow this later.
		mScreenMaxWidth = Toolkit.ScreenWidth;
		mScreenMaxHeight = Toolkit.ScreenHeight;
		mScreenSoftkeyAreaHeight = Toolkit.SoftKeyAreaHeight;
	}
	
	/// <summary>
	/// which is 0 for the fire softkey and 1 for the back softkey, as read by selectionChanged and
	/// keyEventOccurred.
	/// </summary>
	public virtual void setSoftkey(int softkeyID, int which) {
		mSoftKeys[which] = softkeyID;
	}
	
	/// <summary>
	/// A title bar exists when either text or icon is given. The text is only stored here and is
	/// split at the next layout, where it is centred horizontally.
	/// </summary>
	public virtual void setTitleBar(string text, Image icon, int alignment) {
		mHasTitleBar = (text != null || icon != null);
		mTitleBarSourceText = text;
		
		if (ENABLE_IMAGE_ICONS) {
			mTitleBarImage = icon;
		}
		
		mTitleBarAlignment = ALIGNMENT_HORIZONTAL_CENTERED;
	}
	
	/// <summary>
	/// Sets the text through setTitleBar with no image, then attaches the sprite; a sprite on its
	/// own is enough to show the title bar.
	/// </summary>
	public virtual void setTitleBarDvc(string text, SpriteObject icon, int alignment) {//VELRONO
		setTitleBar(text, null, alignment);
		
		if (ENABLE_VELRONO_ICONS) {
			mHasTitleBar |= (icon != null);
			mTitleBarSprite = icon;
		}
	}

	/* END METHODS USABLE FOR ALL TYPES */

	
	/* BEGIN METHODS USED FOR SELECTION AND TEXT SCREEN TYPES */

	public virtual void setItem(int index, int type, string text, Image[] icons, int event_Renamed) {
		// An occupied slot is destroyed first, which frees its sprites and releases any child
		// menu. The new text is split only at the next setSize or refresh.
		if (mItemTypes[index] != ITEM_TYPE_NONE) {
			destroyItem(index);
		}
		
		mItemTypes[index] = type;
		mItemEvents[index] = event_Renamed;
		
		if (ENABLE_IMAGE_ICONS) {
			mItemIcons[index] = icons;
		}
		
		setItemText(index, text);
	}
	
	/// <summary>
	/// Stores source text only; mItemTexts and the item's bounds still hold the old layout until
	/// layout runs again.
	/// </summary>
	public virtual void setItemText(int index, string text) {
		mItemSourceTexts[index] = text;
	}
	
	/// <summary>
	/// Registers the item with no Image icons and then attaches the sprite, which
	/// calculateItemLayout and drawItemIcon use in their place.
	/// </summary>
	public virtual void setItemDvc(int index, int type, string text, SpriteObject icons, int event_Renamed) {//VELRONO
		setItem(index, type, text, null, event_Renamed);
		
		if (ENABLE_VELRONO_ICONS) {
			mItemSprites[index] = icons;
		}
	}
	
	public const int EXTENDED_PARAMETER_DEFAULT = -1;

	/// <summary>
	/// While false, setExtendedItemParameters does nothing and every item uses the shared alignment
	/// and ITEM_X_MARGIN.
	/// </summary>
	private static bool ENABLE_EXTENDED_ITEM_PARAMETERS	= false;
	private int[] mItemAlignments					= null;
	private int[] mItemMargins						= null;
	
	/// <summary>
	/// Each array is created, filled with EXTENDED_PARAMETER_DEFAULT, only when a non-default value
	/// first arrives; after that every call writes its value, defaults included.
	/// </summary>
	public virtual void setExtendedItemParameters(int index, int alignment, int itemXMargin) {
		if (ENABLE_EXTENDED_ITEM_PARAMETERS) {
			if (mItemAlignments == null && alignment != EXTENDED_PARAMETER_DEFAULT) {
				mItemAlignments = new int[mMaxItemCount];
				for (int i = 0; i < mMaxItemCount; i++) {
					mItemAlignments[i] = EXTENDED_PARAMETER_DEFAULT;
				}
			}
			if (mItemAlignments != null) {
				mItemAlignments[index] = alignment;
			}
			
			if (mItemMargins == null && itemXMargin != EXTENDED_PARAMETER_DEFAULT) {
				mItemMargins = new int[mMaxItemCount];
				for (int i = 0; i < mMaxItemCount; i++) {
					mItemMargins[i] = EXTENDED_PARAMETER_DEFAULT;
				}
			}
			if (mItemMargins != null) {
				mItemMargins[index] = itemXMargin;
			}
		}
	}
	
	/// <summary>
	/// When true, the selected item's text and the title stay on one line and scroll horizontally
	/// when too wide; when false they are split and cycled line by line.
	/// </summary>
	private static bool ENABLE_ITEM_SCROLLING				= true;
	/// <summary>
	/// Whole selection rows that fit the item area, used by SelectedItem to keep the selection in
	/// view.
	/// </summary>
	private int mSelectionItemsPerScreen					= 0;
	private int mSelectionItemHeight						= 0;
	private int mSelectedItemScrollingOffset				= 0;
	private int mSelectedItemScrollingDirection				= 0;
	private int mSelectedItemUpdateTimer					= 0;
	private int mSelectedItemVisibleLine					= 0;
	/// <summary>
	/// Scratch copies, so updateHorizontalScrolling and updateVisibleLine can serve both the title
	/// bar and the selected item: callers copy state in, step it, and copy it back.
	/// </summary>
	private int mTemporaryScrollingOffset					= 0;
	private int mTemporaryScrollingDirection				= 0;
	private int mTemporaryUpdateTimer						= 0;
	private int mTemporaryVisibleLine						= 0;

	/// <summary>
	/// A null text is ignored and cannot clear an earlier per-item title; the arrays are created by
	/// the first non-null text.
	/// </summary>
	public virtual void setItemSpecificTitleBar(int index, string itemTitleBar) {
		if (ENABLE_ITEM_SPECIFIC_TITLE_BARS) {
			if (mItemTitleBarSourceTexts == null && itemTitleBar != null) {
				mItemTitleBarSourceTexts = new string[mMaxItemCount];
				mItemTitleBarTexts = new string[mMaxItemCount][];
			}
			if (itemTitleBar != null) {
				mItemTitleBarSourceTexts[index] = itemTitleBar;
			}
		}
	}
	
	public virtual void destroyItem(int index) {
		int type = mItemTypes[index];
		// If the selected item is removed, selection moves to the next selectable item; if that
		// search wrapped to a lower index, the previous selectable item is taken instead. The slot
		// still has its type during this search.
		if (type != ITEM_TYPE_NONE && mSelectedIndex == index) {
			mSelectedIndex = getNextSelectableItemIndex(index);
			if (mSelectedIndex < index) {
				mSelectedIndex = getPreviousSelectableItemIndex(index);
			}
		}
			
		if (ENABLE_IMAGE_ICONS) {
			if (mItemIcons != null) {
				mItemIcons[index] = null;
			}
			
			if (mSwitchItemIcons != null) {
				mSwitchItemIcons[index] = null;
			}
	
			if (ENABLE_TABLE_ITEMS && mTableItemIcons != null) {
				mTableItemIcons[index] = null;
			}
		}
		
		if (ENABLE_VELRONO_ICONS) {
			// Sprites are freed before their references are dropped.
			if (mItemSprites != null && mItemSprites[index] != null) {
				mItemSprites[index].freeResources();
				mItemSprites[index] = null;
			}
		
			if (mSwitchItemSprites != null && mSwitchItemSprites[index] != null) {
				mSwitchItemSprites[index].freeResources();
				mSwitchItemSprites[index] = null;
			}
			
			if (ENABLE_TABLE_ITEMS && mTableItemSprites != null && mTableItemSprites[index] != null) {
				for (int j = 0; j < mTableItemSprites[index].Length; j++) {
					if (mTableItemSprites[index][j] != null) {
						mTableItemSprites[index][j].freeResources();
					}
				}
				mTableItemSprites[index] = null;
			}
		}
		
		// Bounds and the other layout arrays keep the removed item's old values until the next
		// layout.
		mItemSourceTexts[index] = null;
		mItemTexts[index] = null;
		mItemTypes[index] = ITEM_TYPE_NONE;
		
		if (mSwitchItemTexts != null) {
			mSwitchItemTexts[index] = null;
		}
		
		if (ENABLE_TABLE_ITEMS) {
			if (mTableItemColumnWeights != null) {
				mTableItemColumnWeights[index] = null;
				mTableItemColumnAlignments[index] = null;
				mTableItemSourceTexts[index] = null;
			}
			if (mTableItemColumnWidths != null) {
				mTableItemColumnWidths[index] = null;
				mTableItemRowHeights[index] = null;
				mTableItemTexts[index] = null;
			}
		}

		// A child menu in the slot is released in turn, which destroys all of its own items.
		if (ENABLE_SUB_MENUS && mSubMenus != null && mSubMenus[index] != null) {
			mSubMenus[index].releaseScreen();
			mSubMenus[index] = null;
		}
	}
	
	/// <summary>
	/// Must be called before setSize to take effect; the combiner layout calls it on each child
	/// with the area it gives that child.
	/// </summary>
	public virtual void setScreenBounds(int x, int y, int width, int height, 
		int softkeyAreaHeight) {
		mScreenMinX = x;
		mScreenMinY = y;
		mScreenMaxWidth = width;
		mScreenMaxHeight = height;
		mScreenSoftkeyAreaHeight = softkeyAreaHeight;
	}
	
	/// <summary>
	/// A null argument keeps the current font; the call does nothing when image fonts are enabled.
	/// </summary>
	public virtual void setFonts(Font titleBarFont, Font textFont, Font selectionFont) {
		if (!ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			if (titleBarFont != null) {
				mTitleBarFont = titleBarFont;
				mTitleBarFontHeight = titleBarFont.Height;
			}
			if (textFont != null) {
				mTextFont = textFont;
				mTextFontHeight = textFont.Height;
			}
			if (selectionFont != null) {
				mSelectionFont = selectionFont;
				mSelectionFontHeight = selectionFont.Height;
			}
		}
	}
	
	public virtual void setImageFonts(ImageFont titleBarImageFont, ImageFont textImageFont, 
			ImageFont selectionImageFont) {
		
		if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			if (titleBarImageFont != null) {
				mTitleBarImageFont = titleBarImageFont;
				mTitleBarFontHeight = titleBarImageFont.Height;
			}
			if (textImageFont != null) {
				mTextImageFont = textImageFont;
				mTextFontHeight = textImageFont.Height;
			}
			if (selectionImageFont != null) {
				mSelectionImageFont = selectionImageFont;
				mSelectionFontHeight = selectionImageFont.Height;
			}
		}
	}

	/// <summary>
	/// Runs a simulated layout at maxWidth with unlimited height. Simulation keeps source texts so
	/// a later real setSize can still split them, but it overwrites mWidth, mHeight and the layout
	/// arrays, so a real setSize has to follow. The result includes the borders.
	/// </summary>
	public virtual int getPreferredWidth(int maxWidth) {
		setSize(maxWidth, int.MaxValue, true);
		
		int preferredWidth = 0;
		
		if (!mTitleBarsOnTop) {
			// A title bar inside the menu sets a minimum width; an on-top title bar spans the
			// screen and does not count.
			int titleBarWidth = mTitleBarTextAreaWidth + mTitleBarImageAreaWidth;
			preferredWidth = System.Math.Max(preferredWidth, titleBarWidth);
		}
		
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			if (mEnableBorders) {
				maxWidth -= BORDER_THICKNESS * 2;
			}
			
			// Room for the left/right arrows is needed only when more than one child menu exists.
			int arrowSpace = mHasSeveralSubMenus ? smScrollArrowLeftSpace + smScrollArrowRightSpace : 0;
			int contentSpace = arrowSpace + (mScreenXMargin << 1);

			int subMenuWidth = 0;

			for (int i = 0; i < mMaxItemCount; i++) {
				MenuObject subMenu = mSubMenus[i];
				if (subMenu != null) {
					// Asks each child for its width within the space left after arrows and
					// margins, and keeps the widest.
					int subMenuPreferredWidth = subMenu.getPreferredWidth(maxWidth - contentSpace);
					subMenuWidth = System.Math.Max(subMenuWidth, subMenuPreferredWidth);
				}
			}
			preferredWidth = System.Math.Max(preferredWidth, subMenuWidth + contentSpace);
		} else {
			int biggestItemWidth = 0;
			for (int i = 0; i < mMaxItemCount; i++) {
				biggestItemWidth = System.Math.Max(biggestItemWidth, mItemBounds[(i << 2) + BOUNDS_WIDTH]);
			}
			// Add paddings and fixed content width
			preferredWidth = System.Math.Max(preferredWidth, (mWidth - mItemAreaWidth) + biggestItemWidth);
		}
		
		// Border thickness is added back because setSize took it off.
		if (mEnableBorders) {
			preferredWidth += BORDER_THICKNESS * 2;
		}
		
		return preferredWidth;
	}
	
	/// <summary>
	/// Runs a simulated layout and cuts the item area down to the content it needs, rounded down to
	/// whole text lines or selection rows. The result includes the borders.
	/// </summary>
	public virtual int getPreferredHeight(int width, int maxHeight) {
		setSize(width, maxHeight, true);
		
		int preferredHeight;
		
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			if (mEnableBorders) {
				width -= BORDER_THICKNESS * 2;
				maxHeight -= BORDER_THICKNESS * 2;
			}
			
			int arrowSpace = mHasSeveralSubMenus ? smScrollArrowLeftSpace + smScrollArrowRightSpace : 0;
			int contentSpace = arrowSpace + (mScreenXMargin << 1);

			// Each child is offered the height left below this menu's own title bar, and the
			// tallest child plus the title decides the height.
			int subMenuHeight = mTitleBarHeight;
			int selectedItemHeight = 0;
			for (int i = 0; i < mMaxItemCount; i++) {
				MenuObject subMenu = mSubMenus[i];
				if (subMenu != null) {
					int itemHeight = subMenu.getPreferredHeight(width - contentSpace, maxHeight - subMenuHeight);
					selectedItemHeight = System.Math.Max(selectedItemHeight, itemHeight);
				}
			}
			preferredHeight = selectedItemHeight + subMenuHeight;
		} else {
			// Content shorter than the area shrinks the menu; longer content keeps the full area
			// and scrolls.
			int biggestItemHeight = System.Math.Min(mItemAreaHeight, mScrollingAreaHeight);
			if (mScreenType == SCREEN_TYPE_TEXT) {
				// Rounds down to whole lines: a 100 pixel area with 14 pixel lines gives 7 * 14 =
				// 98.
				int textLineHeight = mTextFontHeight + TEXT_LINE_Y_MARGIN;
				biggestItemHeight = (biggestItemHeight / textLineHeight) * textLineHeight;
			} else if (mScreenType == SCREEN_TYPE_SELECTION) {
				int selectionItemHeight = mSelectionItemHeight;
				biggestItemHeight = (biggestItemHeight / selectionItemHeight) * selectionItemHeight;
			}
			// Add paddings and fixed content height
			preferredHeight = mHeight - (mItemAreaHeight - biggestItemHeight);
		}
		
		if (mEnableBorders) {
			preferredHeight += BORDER_THICKNESS * 2;
		}
		
		return preferredHeight;
	}
	
	/// <summary>
	/// Runs the full layout, including selection and scroll reset.
	/// </summary>
	public virtual void setSize(int width, int height) {
		setSize(width, height, false);
	}
	
	/// <summary>
	/// Core layout. The border comes off first, the horizontal item area is set, and the title bar
	/// is laid out before the items because the item layout starts below mTitleBarHeight. With
	/// simulate true it stops after sizing and leaves selection, scrolling and source texts
	/// untouched.
	/// </summary>
	private void setSize(int width, int height, bool simulate) {
		if (mEnableBorders) {
			width -= BORDER_THICKNESS * 2;
			height -= BORDER_THICKNESS * 2;
		}
		
		mWidth = width;
		mHeight = height;
		
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			// Arrows and their reserved space exist only when two or more child menus are present.
			int subMenuCount = 0;
			for (int i = 0; i < mSubMenus.Length; i++) {
				MenuObject subMenu = mSubMenus[i];
				subMenuCount += (subMenu == null) ? 0 : 1;
			}
			mHasSeveralSubMenus = (subMenuCount > 1);
		}
		
		mItemAreaX = mScreenXMargin;
		mItemAreaWidth = width - (mScreenXMargin << 1);
		
		// Several child menus reserve the left and right arrow widths and move the item area right
		// by the left width.
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER && mHasSeveralSubMenus) {
			mItemAreaWidth -= smScrollArrowLeftSpace + smScrollArrowRightSpace;
			mItemAreaX += smScrollArrowLeftSpace;
		}

		calculateTitleBarLayout(simulate);
		calculateItemLayout(simulate);
		
		if (simulate) {
			return;
		}
		
		if (mScreenType == SCREEN_TYPE_SELECTION) {
			// Whole rows per screen, for example 120 / 30 = 4.
			mSelectionItemsPerScreen = mItemAreaHeight / mSelectionItemHeight;
		}

		// Round trip forward then back keeps a selectable stored index. A non-selectable one moves
		// back to the previous selectable item: with slots 0 and 2 selectable and 1 stored, next
		// gives 2 and previous gives 0. The result is INVALID only when no slot is selectable.
		if (mSelectedIndex == INVALID_ITEM_INDEX) {
			mSelectedIndex = 0;
		}
		mSelectedIndex = getNextSelectableItemIndex(mSelectedIndex);
		if (mSelectedIndex != INVALID_ITEM_INDEX) {
			mSelectedIndex = getPreviousSelectableItemIndex(mSelectedIndex);
		}
		
		// Every real layout scrolls back to the top and the first page before the selection sets
		// its own offset.
		mVerticalScrollingOffset = 0;
		mCurrentPage = 0;
		
		// Setting SelectedItem scrolls a selection screen so the chosen row is visible.
		if (mSelectedIndex != INVALID_ITEM_INDEX) {
			SelectedItem = mSelectedIndex;
		}
		
		// Builds page starts for paged text screens. Each page starts at i; items that end before
		// i + mPageHeight are skipped, and the first item that does not is checked so the page can
		// end on a table row boundary or before a text item whose icon lines would be cut.
		if (!ENABLE_SMOOTH_TEXT_SCROLLING && mScreenType == SCREEN_TYPE_TEXT) {
			evdelix.java.util.Vector pageBreaks = new evdelix.java.util.Vector();
			int lastIndex = 0;
			
			for (int i = 0; i < mScrollingAreaHeight;) {
				pageBreaks.addElement(i);
				
				int endOfPage = i + mPageHeight;
				// lastIndex is not reset between pages, so each page continues from the item where
				// the previous one stopped.
				for (; lastIndex < mMaxItemCount && 
						mItemBounds[(lastIndex << 2) + BOUNDS_Y] + 
						mItemBounds[(lastIndex << 2) + BOUNDS_HEIGHT] < endOfPage; lastIndex++) {
				}
				
				// All remaining items end inside this page, so no further page is needed.
				if (lastIndex == mMaxItemCount) {
					break;
				}
				
				int nextItemY = mItemBounds[(lastIndex << 2) + BOUNDS_Y];
				
				int itemType = mItemTypes[lastIndex];
				
				// Walks the table's rows from the bottom up and ends the page at the first row
				// start that lies inside the page, so a row is never split across pages.
				if (ENABLE_TABLE_ITEMS && itemType == ITEM_TYPE_TABLE) {
					int itemY = nextItemY + mItemBounds[(lastIndex << 2) + BOUNDS_HEIGHT];
					int rowIndex = mTableItemRowHeights[lastIndex].Length - 1;
					do {
						itemY -= mTableItemRowHeights[lastIndex][rowIndex];
						if (itemY <= endOfPage) {
							endOfPage = itemY;
							break;
						}
					} while (rowIndex-- >= 0);
				} else if (itemType == ITEM_TYPE_TEXT && 
						(endOfPage - nextItemY) / (mTextFontHeight + TEXT_LINE_Y_MARGIN) < mItemCornerRows[lastIndex]) {
					endOfPage = nextItemY;
				}
				
				// A page end that does not move past i would loop forever, so the page then
				// advances by a full page height.
				if (endOfPage <= i) {
					i += mPageHeight;
				} else {
					i = endOfPage;
				}
			}
			
			// Copies the boxed ints from the Vector into a plain array for logicUpdate and
			// drawItem.
			mPageBreaks = new int[pageBreaks.size()];
			for (int i = 0; i < mPageBreaks.Length; i++) {
				mPageBreaks[i] = ((int) pageBreaks.elementAt(i));
			}
		}

		// Pointer mapping uses mLastDrawX/Y, so they are marked unset until the next draw records
		// real coordinates.
		mLastDrawX = INVALID_DRAWING_COORDINATE;
		mLastDrawY = INVALID_DRAWING_COORDINATE;
	}
	
	/// <summary>
	/// Lays out first and then stores the position, recording it as the last draw position so
	/// pointer events map before the first draw.
	/// </summary>
	public virtual void setBounds(int x, int y, int width, int height) {
		setSize(width, height);
		mX = x;
		mY = y;
		mLastDrawX = x;
		mLastDrawY = y;
	}
	
	/// <summary>
	/// Runs a real layout again with the stored size, so changed item texts are split again; scroll
	/// and page are reset.
	/// </summary>
	public virtual void refresh() {
		setSize(mWidth, mHeight);
	}

	/// <summary>
	/// Call when the menu is shown: rebuilds softkeys through selectionChanged, stops text
	/// scrolling, restarts the title and shared blink timers, and returns the vertical arrow
	/// sprites to their normal animation.
	/// </summary>
	public virtual void setVisible() {
		selectionChanged();
		
		mScrollingEvent = SCROLLING_EVENT_NONE;
		
		mTitleBarUpdateTimer = 0;

		smBlinkingTimer = 0;

		if (ENABLE_VELRONO_SCROLL_ARROWS) {
			smScrollUpAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
			smScrollDownAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
		}
	}
	
	/// <summary>
	/// Per-frame update with deltaTime in milliseconds. It returns the pending event array once,
	/// then null. For the combiner it returns whatever the selected child's logicUpdate returns.
	/// </summary>
	public virtual int[] logicUpdate(int deltaTime) {
		// update selection changed timer because of color animation
		mSelectionChangedTimer = System.Math.Min((mSelectionChangedTimer + deltaTime), 
				SELECTION_CHANGE_TIME);

		if (mEnableBackground) {
			VisualEngine.updateMenuBackground(deltaTime);
		}
		
		// A key press sets the flag false, so the multi-tap timer starts counting down only on the
		// frame after the press.
		if (ENABLE_INPUT_ITEMS) {
			if (mInputKeyVariationTimerShouldDecrease && mInputKeyVariationTimer > 0) {
				mInputKeyVariationTimer -= deltaTime;
			}
			mInputCursorBlinkTimer += deltaTime;
			mInputKeyVariationTimerShouldDecrease = true;
		}

		// No scrolling is done while the content fits the item area.
		if (mScrollingEvent != SCROLLING_EVENT_NONE && 
				mScrollingAreaHeight > mItemAreaHeight) {
			if (ENABLE_SMOOTH_TEXT_SCROLLING) {
				mScrollingTimer += deltaTime;
				// Turns time into pixels at one line per 300 ms and keeps the remainder. With 14
				// pixel lines and 50 ms: 50 * 14 / 300 = 2 pixels, the timer loses 2 * 300 / 14 =
				// 42 ms, and 8 ms carry over.
				int scrollLines = mScrollingTimer * (mTextFontHeight + TEXT_LINE_Y_MARGIN) / 
						VERTICAL_SCROLLING_LINE_DELAY;
				mScrollingTimer -= scrollLines * VERTICAL_SCROLLING_LINE_DELAY / 
						(mTextFontHeight + TEXT_LINE_Y_MARGIN);
				
				if (mScrollingEvent == SCROLLING_EVENT_UP) {
					mVerticalScrollingOffset -= scrollLines;
				} else if (mScrollingEvent == SCROLLING_EVENT_DOWN) {
					mVerticalScrollingOffset += scrollLines;
				}

				// After a release marked STOP_AFTER_SCROLLED, this step is the last; otherwise the
				// step is recorded so a later release stops at once.
				if (mEnsureScrollOnce == ENSURE_SCROLL_STOP_AFTER_SCROLLED) {	
					mScrollingEvent = SCROLLING_EVENT_NONE;
				} else {
					mEnsureScrollOnce = ENSURE_SCROLL_SCROLLED;
				}

				// Clamp to the top of the content and to the point where its bottom meets the item
				// area.
				mVerticalScrollingOffset = System.Math.Max(mVerticalScrollingOffset, 0);
				mVerticalScrollingOffset
						= System.Math.Min(mVerticalScrollingOffset,
								mScrollingAreaHeight - mItemAreaHeight);
			} else {
				// Paged mode moves one page per event and clears the event, so each press turns
				// exactly one page.
				if (mScrollingEvent == SCROLLING_EVENT_UP) {
					mCurrentPage = System.Math.Max(0, mCurrentPage - 1);
				} else if (mScrollingEvent == SCROLLING_EVENT_DOWN) {
					mCurrentPage = System.Math.Min(mPageBreaks.Length - 1, mCurrentPage + 1);
				}
				
				mVerticalScrollingOffset = mPageBreaks[mCurrentPage];
				mScrollingEvent = SCROLLING_EVENT_NONE;
			}
		}
		
		if (ENABLE_TITLE_BARS && mHasTitleBar) {
			updateTitleBar(deltaTime);
		}

		// Every slot is updated, empty ones too, for sprite animation, marquee and blink timing.
		for (int i = 0; i < mMaxItemCount; i++) {
			updateItem(i, deltaTime);
		}
		
		if (ENABLE_VELRONO_SCROLL_ARROWS) {
			smScrollUpAnimations.logicUpdate(deltaTime);
			smScrollDownAnimations.logicUpdate(deltaTime);
			
			// On text screens an arrow shows PRESSED while scrolling that way; on other screens a
			// finished CLICKED animation returns to NORMAL.
			if (mScreenType == SCREEN_TYPE_TEXT) {
				int upAnimationIndex;
				if (mScrollingEvent == SCROLLING_EVENT_UP) {
					upAnimationIndex = SCROLL_ANIMATION_INDEX_PRESSED;
				} else {
					upAnimationIndex = SCROLL_ANIMATION_INDEX_NORMAL;
				}
				if (upAnimationIndex != smScrollUpAnimations.CurrentAnimationIndex) {
					smScrollUpAnimations.setAnimation(upAnimationIndex, -1, true);
				}
				
				int downAnimationIndex;
				if (mScrollingEvent == SCROLLING_EVENT_DOWN) {
					downAnimationIndex = SCROLL_ANIMATION_INDEX_PRESSED;
				} else {
					downAnimationIndex = SCROLL_ANIMATION_INDEX_NORMAL;
				}
				if (downAnimationIndex != smScrollDownAnimations.CurrentAnimationIndex) {
					smScrollDownAnimations.setAnimation(downAnimationIndex, -1, true);
				}
			} else {
				if (smScrollUpAnimations.FinishedAnimation) {
					smScrollUpAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
				}
				if (smScrollDownAnimations.FinishedAnimation) {
					smScrollDownAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
				}
			}
		}

		// Horizontal arrows are animated only when they are drawn, that is with several child
		// menus and sprites set.
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER && 
				mHasSeveralSubMenus && smScrollLeftAnimations != null) {
			smScrollLeftAnimations.logicUpdate(deltaTime);
			if (smScrollLeftAnimations.FinishedAnimation) {
				smScrollLeftAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
			}
			
			smScrollRightAnimations.logicUpdate(deltaTime);
			if (smScrollRightAnimations.FinishedAnimation) {
				smScrollRightAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
			}
		}

		// The combiner passes the frame to the selected child and returns the child's event; its
		// own pending event is not returned in this case.
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER && mSelectedIndex != INVALID_ITEM_INDEX) {
			MenuObject subMenu = mSubMenus[mSelectedIndex];
			return subMenu.logicUpdate(deltaTime);
		}
		
		if (mNewMenuEventAvailable) {
			mNewMenuEventAvailable = false;
			return mLastMenuEvent;
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// Static, so all menus share it; only updateItem for the blinking item advances it, and
	/// setVisible resets it.
	/// </summary>
	private static int smBlinkingTimer;
	/// <summary>
	/// A 3500 ms blink cycle: the first 1500 ms flash the text, the rest show it steadily.
	/// </summary>
	private const int BLINKING_DURATION = 3500;
	private const int TEXT_INVISIBLE_DURATION = 1500;
	private int mBlinkingItem = INVALID_ITEM_INDEX;

	/// <summary>
	/// Draws title bar background, content background, border, title bar, items or child menu, then
	/// scroll arrows, in that order so later layers are on top. x and y are the outer origin,
	/// border included, and the caller's clip is restored at the end.
	/// </summary>
	public virtual void doDraw(Graphics g, int x, int y) {
		if (mEnableBorders) {
			x += BORDER_THICKNESS;
			y += BORDER_THICKNESS;
		}
		
		// Saved because every step below sets its own clip.
		int clipX = g.getClipX();
		int clipY = g.getClipY();
		int clipWidth = g.getClipWidth();
		int clipHeight = g.getClipHeight();
		
		// 1 - Draw title bar background if enabled
		int titleBarDrawX = 0;
		int titleBarDrawY = 0;
		int titleBarDrawFullWidth = 0;
		int titleBarDrawHeight = 0;
		
		int contentDrawX = x;
		int contentDrawY = y;
		int contentDrawWidth = mWidth;
		int contentDrawHeight = mHeight;
		
		if (ENABLE_TITLE_BARS && mHasTitleBar) {
			// An on-top title bar uses the screen origin and width; otherwise it sits at the
			// menu's own origin and width.
			if (mTitleBarsOnTop) {
				titleBarDrawX = mScreenMinX;
				titleBarDrawY = mScreenMinY;
				titleBarDrawFullWidth = mScreenMaxWidth;
			} else {
				titleBarDrawX = x;
				titleBarDrawY = y;
				titleBarDrawFullWidth = mWidth;
			}
			titleBarDrawHeight = mTitleBarHeight;
		}
		
		// With a separate title background, the content background starts below the title bar.
		if (ENABLE_TITLE_BARS && mHasTitleBar && mSeparateTitleBarBackground) {
			iWrapper.setClip(titleBarDrawX, titleBarDrawY, titleBarDrawFullWidth, titleBarDrawHeight);
			drawTitleBarBackground(g, titleBarDrawX, titleBarDrawY, titleBarDrawFullWidth,
					titleBarDrawHeight);
			
			contentDrawY += titleBarDrawHeight;
			contentDrawHeight -= titleBarDrawHeight;
		}

		// 2 - Draw background if enabled
		if (mEnableBackground) {
			iWrapper.setClip(contentDrawX, contentDrawY, contentDrawWidth, contentDrawHeight);
			
			if (mGraphicalBackground) {
				drawBackground(g, contentDrawX, contentDrawY, contentDrawWidth, contentDrawHeight);
			} else {
				iWrapper.fillRect(contentDrawX, contentDrawY, contentDrawWidth, contentDrawHeight,
						0xFFFFFF);
			}
		}
		
		// The frame has to enclose an embedded title bar too, so the content rectangle is grown
		// back over it before the border is drawn.
		if (mEnableBorders) {
			if (!mTitleBarsOnTop && mSeparateTitleBarBackground) {
				contentDrawY -= titleBarDrawHeight;
				contentDrawHeight += titleBarDrawHeight;
			}
			
			int borderDrawX = contentDrawX - BORDER_THICKNESS;
			int borderDrawY = contentDrawY - BORDER_THICKNESS;
			int borderDrawWidth = contentDrawWidth + (BORDER_THICKNESS << 1);
			int borderDrawHeight = contentDrawHeight + (BORDER_THICKNESS << 1);
			drawBorders(g, borderDrawX, borderDrawY, borderDrawWidth, borderDrawHeight);
		}
		
		// 3 - Draw title bar including icon
		int itemsDrawY = y;
		
		if (ENABLE_TITLE_BARS && mHasTitleBar) {
			titleBarDrawX += mTitleBarX;
			
			iWrapper.setClip(titleBarDrawX, titleBarDrawY, titleBarDrawFullWidth, mTitleBarHeight);
			
			// mTitleBarX centres the title contents inside the full title bar width.
			drawTitleBar(g, titleBarDrawX, titleBarDrawY, titleBarDrawHeight);

			itemsDrawY += mTitleBarHeight;
		}
		
		// 4 - Draw Items or sub menu
		iWrapper.setClip(x, itemsDrawY, mWidth, mHeight - mTitleBarHeight);

		// Content shorter than the item area moves down by half the gap: a 100 pixel area with 60
		// pixels of content moves 20 pixels. Combiner children are not moved.
		if ((mItemAlignment & ALIGNMENT_VERTICAL_CENTERED) != 0) {
			if (mScrollingAreaHeight < mItemAreaHeight) {
				if (!ENABLE_SUB_MENUS || mScreenType != SCREEN_TYPE_MENU_COMBINER) {
					y = y + (mItemAreaHeight - mScrollingAreaHeight) / 2;
				}
			}
		}
		
		// Selection screens draw only rows lying completely inside the item area after scrolling;
		// partly visible rows are skipped.
		if (mScreenType == SCREEN_TYPE_SELECTION) {
			for (int i = 0; i < mMaxItemCount; i++) {
				if (mItemBounds != null) {
					int itemDrawX = x + mItemAreaX;
					itemDrawX += mItemBounds[(i << 2) + BOUNDS_X];

					int itemDrawY = mItemBounds[(i << 2) + BOUNDS_Y];
					itemDrawY -= mVerticalScrollingOffset;
					
					int itemDrawWidth = mItemBounds[(i << 2) + BOUNDS_WIDTH];
					int itemDrawHeight = mItemBounds[(i << 2) + BOUNDS_HEIGHT];
					
					// only draw items that are visible
					if (itemDrawY >= 0 && (itemDrawY + itemDrawHeight) <= mItemAreaHeight) {
						itemDrawY += y + mItemAreaY;

						iWrapper.setClip(x + mItemAreaX, y + mItemAreaY, mItemAreaWidth, mItemAreaHeight);
						drawItem(g, i, itemDrawX, itemDrawY, itemDrawWidth, itemDrawHeight, x);
					}
				}
			}
		} else if (mScreenType == SCREEN_TYPE_TEXT) {
			// Text screens draw every item that overlaps the item area, and the clip cuts partial
			// lines.
			for (int i = 0; i < mMaxItemCount; i++) {
				if (mItemBounds != null) {
					int itemDrawX = mItemAreaX + mItemBounds[(i << 2) + BOUNDS_X];
					int itemDrawY = mItemAreaY + mItemBounds[(i << 2) + BOUNDS_Y] - 
							mVerticalScrollingOffset;
					int itemDrawWidth = mItemBounds[(i << 2) + BOUNDS_WIDTH];
					int itemDrawHeight = mItemBounds[(i << 2) + BOUNDS_HEIGHT];
					
					// only draw items that are visible
					if ((itemDrawY + itemDrawHeight) >= mItemAreaY && 
							itemDrawY < (mItemAreaY + mItemAreaHeight)) {
						iWrapper.setClip(x + mItemAreaX, y + mItemAreaY, mItemAreaWidth, mItemAreaHeight);
						drawItem(g, i, x + itemDrawX, y + itemDrawY, itemDrawWidth, itemDrawHeight, x);
					}
				}
			}
		} else if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			drawSubMenus(g, x, y);
		}
		
		// 5 - Draw scroll arrows last to avoid border overdraw
		bool topArrow = (mVerticalScrollingOffset > 0);
		bool bottomArrow 
				= (mVerticalScrollingOffset + mItemAreaHeight < mScrollingAreaHeight);		
		
		if (topArrow) {
			int arrowDrawX = x + mScrollArrowX;
			int arrowDrawY = y + mScrollArrowUpY;
			
			// The sprite's top-left is placed so it is centred on the arrow point, and its pivot
			// is added as draw expects.
			if (ENABLE_VELRONO_SCROLL_ARROWS) {
				arrowDrawX -= smScrollUpAnimations.Width >> 1;
				arrowDrawY -= smScrollUpAnimations.Height >> 1;

				iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
				smScrollUpAnimations.draw(g, arrowDrawX + smScrollUpAnimations.PivotX, 
						arrowDrawY  + smScrollUpAnimations.PivotY);
			} else {
				// Only half of the image is one arrow, so a quarter of the image height centres
				// that half on the arrow point and the clip shows only that half.
				arrowDrawX -= smScrollImage.Width >> 1;
				arrowDrawY -= smScrollImage.Height >> 2;
				// for this type of image the height must not a odd number,
				// and the arrow up must be at top of the image
				
				iWrapper.setClip(arrowDrawX, arrowDrawY, smScrollImage.Width,
						smScrollImage.Height >> 1);
				g.drawImage(smScrollImage, arrowDrawX, arrowDrawY, 
						Graphics.TOP | Graphics.LEFT);
			}
		}
		
		if (bottomArrow) {
			int arrowDrawX = x + mScrollArrowX;
			int arrowDrawY = y + mScrollArrowDownY;
			
			if (ENABLE_VELRONO_SCROLL_ARROWS) {
				arrowDrawX -= smScrollDownAnimations.Width >> 1;
				arrowDrawY -= smScrollDownAnimations.Height >> 1;

				iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
				smScrollDownAnimations.draw(g, arrowDrawX + smScrollDownAnimations.PivotX,
						arrowDrawY + smScrollDownAnimations.PivotY);
			} else {
				arrowDrawX -= smScrollImage.Width >> 1;
				arrowDrawY -= smScrollImage.Height >> 2;
				// for this type of image the height must not a odd number,
				// and the arrow down must be bottom of the image
				
				
				iWrapper.setClip(arrowDrawX, arrowDrawY, smScrollImage.Width,
						smScrollImage.Height >> 1);
				// Shifting the image up by half its height puts its lower half, the down arrow,
				// inside the clip.
				g.drawImage(smScrollImage, arrowDrawX, arrowDrawY - (smScrollImage.Height >> 1),
						Graphics.TOP | Graphics.LEFT);
			}
		}
		
		iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
		
		// Stored after the vertical centring shift, so pointer coordinates line up with what was
		// drawn.
		mLastDrawX = x;
		mLastDrawY = y;
	}
	
	public virtual void doDraw(Graphics g) {
		doDraw(g, mX, mY);
	}

	/// <summary>
	/// In the combiner, a key press of game action 4 or 6 moves to the previous or next child and
	/// clicks the matching arrow, then every key event goes to the selected child. Otherwise keys
	/// are ignored while an earlier event is still pending.
	/// </summary>
	public virtual void keyEventOccurred(int keyCode, int eventType) {
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			if (mHasSeveralSubMenus && eventType == KeyStates.KEY_PRESSED_EVENT) {
				int gameAction = Toolkit.getToolkitGameAction(keyCode);
				if (gameAction == Canvas.KEY_NUM4) {
					int index = getPreviousSelectableItemIndex(mSelectedIndex);
					if (index != INVALID_ITEM_INDEX) {
						SelectedItem = index;
						selectionChanged();
					}
					smScrollLeftAnimations.setAnimation(SCROLL_ANIMATION_INDEX_CLICKED, 
							1, true);
				} else if (gameAction == Canvas.KEY_NUM6) {
					int index = getNextSelectableItemIndex(mSelectedIndex);
					if (index != INVALID_ITEM_INDEX) {
						SelectedItem = index;
						selectionChanged();
					}
					smScrollRightAnimations.setAnimation(SCROLL_ANIMATION_INDEX_CLICKED, 
							1, true);
				}
			}
			
			if (mSelectedIndex != INVALID_ITEM_INDEX) {
				MenuObject subMenu = mSubMenus[mSelectedIndex];
				subMenu.keyEventOccurred(keyCode, eventType);
				return;
			}
		}
		
		// INVALID_ITEM_INDEX (-1) doubles as "no event" here.
		int eventType_ = INVALID_ITEM_INDEX;
		if (mNewMenuEventAvailable == false) {
			switch (eventType) {
			// Holding a key on a selection screen: the back softkey code requests the previous
			// screen, and for an unlocked selected item the edit keys and the fire softkey are
			// handled. On other screen types any hold goes back.
			case KeyStates.KEY_HOLD_EVENT:
				if (mScreenType == SCREEN_TYPE_SELECTION) {
					if (keyCode == mSoftKeys[1]) {
						eventType_ = EventIDs.EVENT_GOTO_PREVIOUS_SCREEN;
					}
					
					if (mSelectedIndex != INVALID_ITEM_INDEX) { 
						if (mItemStates[mSelectedIndex] != ITEM_STATE_LOCKED) {
							if (ENABLE_INPUT_ITEMS && keyCode == EventIDs.EVENT_ENTER_EDIT_MODE && 
									mItemTypes[mSelectedIndex] == ITEM_TYPE_INPUT_BOX) {
								InputEditingMode = true;
							} else if (ENABLE_INPUT_ITEMS && keyCode == GameSystem.SELECT_BUTTON && mInputEditing) {
								InputEditingMode = false;
							} else if (ENABLE_INPUT_ITEMS && keyCode == GameSystem.BACK_BUTTON && 
									mInputEditing && mInputTextPosition > 0) {
								// Removes the character before the cursor and moves the cursor
								// back one.
								mInputItemTexts[mSelectedIndex].Remove(--mInputTextPosition, 1);
							}
							// The fire softkey steps a slider or switch forward with wrap-around
							// (value 2 of 3 becomes 0) and then fires the item.
							if (keyCode == mSoftKeys[0]) {
								if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER || 
										mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH) {
									mSettingItemValues[mSelectedIndex] 
											= (mSettingItemValues[mSelectedIndex] + 1) %
											mSettingItemValueCounts[mSelectedIndex];
								}
								eventType_ = EventIDs.EVENT_FIRE_SELECTED_ITEM;
							}
						}
					}
				} else {
					eventType_ = EventIDs.EVENT_GOTO_PREVIOUS_SCREEN;
				}
				break;
				
			case KeyStates.KEY_PRESSED_EVENT:
				int gameAction = Toolkit.getToolkitGameAction(keyCode);
				// Multi-tap entry. Toolkit maps the key to its candidate characters. The same key
				// again within INPUT_KEY_VARIATION_DELAY replaces the last character with the next
				// candidate, so two quick presses on a key giving a, b, c leave b. Any other key
				// inserts its first candidate at the cursor while the text is below its capacity.
				if (ENABLE_INPUT_ITEMS && mInputEditing) {
					int inputMappingType = mInputItemMappingTypes[mSelectedIndex];
					char[] inputChars 
							= Toolkit.getInputKeyMapping(keyCode, inputMappingType);
					
					if (inputChars != null) {
						if (keyCode == mInputPreviousKey && 
								mInputKeyVariationTimer > 0 && inputChars.Length > 1) {
							// repetition as variation
							mInputKeyVariation++;
							if (mInputKeyVariation >= inputChars.Length) {
								mInputKeyVariation = 0;
							}
							mInputItemTexts[mSelectedIndex][mInputTextPosition - 1] 
									= inputChars[mInputKeyVariation];
						} else if (mInputItemTexts[mSelectedIndex].Length < 
								mInputItemTexts[mSelectedIndex].Capacity) {
							// normal repetition or first key press
							mInputKeyVariation = 0;
							mInputItemTexts[mSelectedIndex].Insert(mInputTextPosition++, 
									inputChars[mInputKeyVariation]);
						}
						// Restarting the timer and blocking this frame's countdown keeps the next
						// press of the same key inside the variation window.
						mInputKeyVariationTimer = INPUT_KEY_VARIATION_DELAY;
						mInputKeyVariationTimerShouldDecrease = false;
						mInputPreviousKey = keyCode;
					} else if (gameAction == Canvas.KEY_NUM4) {
						mInputTextPosition = System.Math.Max(mInputTextPosition - 1, 0);
					} else if (gameAction == Canvas.KEY_NUM6) {
						mInputTextPosition = System.Math.Min(mInputTextPosition + 1, 
								mInputItemTexts[mSelectedIndex].Length);
					} else if (gameAction == Canvas.KEY_NUM5) {
						InputEditingMode = !mInputEditing;
					} else if (keyCode == GameSystem.BACK_BUTTON && mInputTextPosition > 0) {
						mInputItemTexts[mSelectedIndex].Remove(--mInputTextPosition, 1);
					}
					// While editing, every key press ends here, so no selection or scrolling
					// happens.
					break;
				}
				
				// Left/right change an unlocked slider or switch: sliders stop at 0 and count-1,
				// switches wrap (count 3, value 0, left gives 2). An event fires only if the value
				// changed, so pressing right on a slider at its maximum reports nothing.
				if (mScreenType == SCREEN_TYPE_SELECTION && mSelectedIndex != INVALID_ITEM_INDEX) {
					if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER || 
							mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH) {
						if (mItemStates[mSelectedIndex] != ITEM_STATE_LOCKED) {
							int previousValue = mSettingItemValues[mSelectedIndex];
							if (gameAction == Canvas.KEY_NUM4) {
								mSettingItemValues[mSelectedIndex]--;
							} else if (gameAction == Canvas.KEY_NUM6) {
								mSettingItemValues[mSelectedIndex]++;
							}
							if (ENABLE_SLIDER_ITEMS && mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER) {
								mSettingItemValues[mSelectedIndex] = System.Math.Max(
										System.Math.Min(mSettingItemValues[mSelectedIndex], 
										mSettingItemValueCounts[mSelectedIndex] - 1), 0);
							} else {
								mSettingItemValues[mSelectedIndex] 
										= (mSettingItemValues[mSelectedIndex] + 
										mSettingItemValueCounts[mSelectedIndex]) % 
										mSettingItemValueCounts[mSelectedIndex];
							}
							if (mSettingItemValues[mSelectedIndex] != previousValue) {
								eventType_ = EventIDs.EVENT_FIRE_SELECTED_ITEM;
							}
						}
					}
				}
				
				// Centre press: locked or missing selection does nothing, text items fire,
				// settings step forward and fire, input boxes toggle editing and fire when editing
				// ends.
				if (gameAction == Canvas.KEY_NUM5) {
					if (mScreenType == SCREEN_TYPE_SELECTION) {
						if (mSelectedIndex == INVALID_ITEM_INDEX || 
								mItemStates[mSelectedIndex] == ITEM_STATE_LOCKED) {
							break;
						}
						
						if (mItemTypes[mSelectedIndex] == ITEM_TYPE_TEXT) {
							eventType_ = EventIDs.EVENT_FIRE_SELECTED_ITEM;
							break;
						}

						if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH || 
								mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER) {
							mSettingItemValues[mSelectedIndex] 
									= (mSettingItemValues[mSelectedIndex] + 1) % 
									mSettingItemValueCounts[mSelectedIndex];
							eventType_ = EventIDs.EVENT_FIRE_SELECTED_ITEM;
							break;
						}
						
						if (ENABLE_INPUT_ITEMS && mItemTypes[mSelectedIndex] == ITEM_TYPE_INPUT_BOX) {
							InputEditingMode = !mInputEditing;
							if (mInputEditing == false) {
								eventType_ = EventIDs.EVENT_FIRE_SELECTED_ITEM;
							}
							break;
						}
					} else {
						// On non-selection screens the centre key acts as back and reports the
						// fire softkey as its key code.
						eventType_ = EventIDs.EVENT_GOTO_PREVIOUS_SCREEN;
						keyCode = mSoftKeys[0];
					}
				} else if (gameAction == Canvas.KEY_NUM2) {
					if (mScreenType == SCREEN_TYPE_SELECTION) {
						int index = getPreviousSelectableItemIndex(mSelectedIndex);
						if (index == INVALID_ITEM_INDEX) {
							break;
						}
						
						SelectedItem = index;

						// Checked after the selection has moved, so the arrow clicks only while
						// there is still content above.
						bool topArrow = (mVerticalScrollingOffset > 0);

						if (ENABLE_VELRONO_SCROLL_ARROWS) {
							if (topArrow) {
								smScrollUpAnimations.setAnimation(
										SCROLL_ANIMATION_INDEX_CLICKED, 1, true);
							}
						}
						selectionChanged();
					} else if (mScreenType == SCREEN_TYPE_TEXT) {
						// On text screens up and down start continuous scrolling, which a key
						// release stops through the mEnsureScrollOnce handshake.
						mScrollingEvent = SCROLLING_EVENT_UP;
						mEnsureScrollOnce = ENSURE_SCROLL_STARTED;
					}
				} else if (gameAction == Canvas.KEY_NUM8) {
					if (mScreenType == SCREEN_TYPE_SELECTION) {
						int index = getNextSelectableItemIndex(mSelectedIndex);
						if (index == INVALID_ITEM_INDEX) {
							break;
						}
						
						SelectedItem = index;
						
						bool bottomArrow = mVerticalScrollingOffset + mItemAreaHeight < 
								mScrollingAreaHeight;
						
						if (ENABLE_VELRONO_SCROLL_ARROWS) {
							if (bottomArrow) {
								smScrollDownAnimations.setAnimation(
										SCROLL_ANIMATION_INDEX_CLICKED, 1, true);
							}
						}
						selectionChanged();
					} else if (mScreenType == SCREEN_TYPE_TEXT) {
						mScrollingEvent = SCROLLING_EVENT_DOWN;
						mEnsureScrollOnce = ENSURE_SCROLL_STARTED;
					}
				}
				break;
				
			// Ends smooth scrolling at once if a step has already been made; otherwise it waits
			// for one more step.
			case KeyStates.KEY_RELEASED_EVENT:
				if (ENABLE_SMOOTH_TEXT_SCROLLING) {
					if (mEnsureScrollOnce == ENSURE_SCROLL_SCROLLED) {
						mScrollingEvent = SCROLLING_EVENT_NONE;
					} else {
						mEnsureScrollOnce = ENSURE_SCROLL_STOP_AFTER_SCROLLED;
					}
				}
				break;
			}
		}

		// A fire event reports the selected item's event id; other events report the key code.
		if (eventType_ != INVALID_ITEM_INDEX) {
			mNewMenuEventAvailable = true;
			mLastMenuEvent[0] = eventType_;
			if (eventType_ == EventIDs.EVENT_FIRE_SELECTED_ITEM) {
				mLastMenuEvent[1] = mItemEvents[mSelectedIndex];
			} else {
				mLastMenuEvent[1] = keyCode;
			}
		}
	}
		
	/// <summary>
	/// Pointer coordinates are made relative to the last draw position. The combiner hit-tests its
	/// arrows, then passes the event on to the selected child with absolute coordinates restored.
	/// </summary>
	public virtual void pointerEventOccurred(int x, int y, int eventType) {
		x -= mLastDrawX;
		y -= mLastDrawY;

		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			if (mHasSeveralSubMenus && eventType == ActionStates.POINTER_PRESSED_EVENT) {
				int index = mSelectedIndex;
				if (index != INVALID_ITEM_INDEX) {
					// Rebuilds the arrow rectangles with the same arithmetic drawSubMenus uses to
					// place the arrows.
					int spriteX1 = mItemAreaX - smScrollArrowLeftSpace;
					int spriteX2 = mItemAreaX + mItemAreaWidth + smScrollArrowRightSpace;
					int spriteY = mItemAreaY + (mItemAreaHeight >> 1);
					
					spriteX1 += smScrollArrowLeftSpace >> 1;
					spriteX2 -= smScrollArrowLeftSpace >> 1;
				
					spriteX1 -= smScrollLeftAnimations.Width >> 1;
					spriteY -= smScrollLeftAnimations.Height >> 1;
					
					int spriteWidth = smScrollLeftAnimations.Width;
					int spriteHeight = smScrollLeftAnimations.Height;
					
					spriteX2 -= smScrollRightAnimations.Width >> 1;
					int spriteWidth2 = smScrollRightAnimations.Width;
					int spriteHeight2 = smScrollRightAnimations.Height;
					
					if (x >= spriteX1 && x < spriteX1 + spriteWidth &&
							y >= spriteY && y < spriteY + spriteHeight) {
						int newIndex = getPreviousSelectableItemIndex(mSelectedIndex);
						if (newIndex != INVALID_ITEM_INDEX) {
							SelectedItem = newIndex;
							selectionChanged();
						}
						smScrollLeftAnimations.setAnimation(SCROLL_ANIMATION_INDEX_CLICKED,
								1, true);
					}
					
					if (x >= spriteX2 && x < spriteX2 + spriteWidth2 &&
							y >= spriteY && y < spriteY + spriteHeight2) {
						int newIndex = getNextSelectableItemIndex(mSelectedIndex);
						if (newIndex != INVALID_ITEM_INDEX) {
							SelectedItem = newIndex;
							selectionChanged();
						}
						smScrollRightAnimations.setAnimation(SCROLL_ANIMATION_INDEX_CLICKED,
								1, true);
					}
				}
			}
			
			if (mSelectedIndex != INVALID_ITEM_INDEX) {
				MenuObject subMenu = mSubMenus[mSelectedIndex];
				subMenu.pointerEventOccurred(x + mLastDrawX, y + mLastDrawY, eventType);
				return;
			}
		}

		if (eventType == ActionStates.POINTER_PRESSED_EVENT) {
			if (mScrollingAreaHeight > mItemAreaHeight) {
				// Each arrow's hit box spans its width and reaches from a quarter of its height
				// above the arrow point to half its height below (a quarter each way for the image
				// arrow).
				if ((ENABLE_VELRONO_SCROLL_ARROWS &&
						x >= mScrollArrowX - (smScrollUpAnimations.Width >> 1) &&
						x < mScrollArrowX + (smScrollUpAnimations.Width >> 1) &&
						y >= mScrollArrowUpY - (smScrollUpAnimations.Height >> 2) &&
						y < mScrollArrowUpY + (smScrollUpAnimations.Height >> 1)) ||
						(!ENABLE_VELRONO_SCROLL_ARROWS &&
						x >= mScrollArrowX - (smScrollImage.Width >> 1) &&
						x < mScrollArrowX + (smScrollImage.Width >> 1) &&
						y >= mScrollArrowUpY - (smScrollImage.Height >> 2) &&
						y < mScrollArrowUpY + (smScrollImage.Height >> 2))) {
					// On selection screens an arrow tap moves the selection one item; on text
					// screens it starts scrolling until the pointer is released.
					if (mScreenType == SCREEN_TYPE_SELECTION) {
						int index = getPreviousSelectableItemIndex(mSelectedIndex);
						if (index != INVALID_ITEM_INDEX) {
							SelectedItem = index;
							bool topArrow = (mVerticalScrollingOffset > 0);

							if (ENABLE_VELRONO_SCROLL_ARROWS) {
								if (topArrow) {
									smScrollUpAnimations.setAnimation(
											SCROLL_ANIMATION_INDEX_CLICKED, 1, true);
								}
							}
							selectionChanged();
						}
					} else {
						mScrollingEvent = SCROLLING_EVENT_UP;
					}
				}

				if ((ENABLE_VELRONO_SCROLL_ARROWS &&
						x >= mScrollArrowX - (smScrollDownAnimations.Width >> 1) &&
						x < mScrollArrowX + (smScrollDownAnimations.Width >> 1) &&
						y >= mScrollArrowDownY - (smScrollDownAnimations.Height >> 2) &&
						y < mScrollArrowDownY + (smScrollDownAnimations.Height >> 1)) ||
						(!ENABLE_VELRONO_SCROLL_ARROWS &&
						x >= mScrollArrowX - (smScrollImage.Width >> 1) &&
						x < mScrollArrowX + (smScrollImage.Width >> 1) &&
						y >= mScrollArrowDownY - (smScrollImage.Height >> 2) &&
						y < mScrollArrowDownY + (smScrollImage.Height >> 2))) {
					if (mScreenType == SCREEN_TYPE_SELECTION) {
						int index = getNextSelectableItemIndex(mSelectedIndex);
						if (index != INVALID_ITEM_INDEX) {
							SelectedItem = index;

							bool bottomArrow = 
									mVerticalScrollingOffset + mItemAreaHeight < mScrollingAreaHeight;
							
							if (ENABLE_VELRONO_SCROLL_ARROWS) {
								if (bottomArrow) {
									smScrollDownAnimations.setAnimation(
											SCROLL_ANIMATION_INDEX_CLICKED, 1, true);
								}
							}
							selectionChanged();
						}
					} else {
						mScrollingEvent = SCROLLING_EVENT_DOWN;
					}
				}
			}

			// A tap on the selected, unlocked row acts like the fire key, but input boxes only
			// enter editing without an event. A tap on any other row selects it, leaving edit
			// mode; a non-selectable row selects the next selectable item after it.
			if (mScreenType == SCREEN_TYPE_SELECTION) {
				int itemScreenX = x - mItemAreaX;
				int itemScreenY = y - mItemAreaY;

				if (itemScreenX >= 0 && itemScreenX < mItemAreaWidth && 
						itemScreenY >= 0 && itemScreenY < mItemAreaHeight) {
					// Adds the scroll offset so the tap is compared with content-relative item
					// tops.
					itemScreenY += mVerticalScrollingOffset;

					for (int i = 0; i < mMaxItemCount; i++) {
						int itemTop = mItemBounds[(i << 2) + BOUNDS_Y];
						int itemHeight = mItemBounds[(i << 2) + BOUNDS_HEIGHT];

						if (itemScreenY >= itemTop && itemScreenY < itemTop + itemHeight) {
							if (mSelectedIndex == i && 
									mItemStates[mSelectedIndex] != ITEM_STATE_LOCKED) {
								bool actionPerformed = false;
								
								if (mItemTypes[i] == ITEM_TYPE_TEXT) {
									actionPerformed = true;
								} else if (mItemTypes[i] == ITEM_TYPE_SWITCH || 
										mItemTypes[i] == ITEM_TYPE_SLIDER) {
									mSettingItemValues[i] = (mSettingItemValues[i] + 1) % 
											mSettingItemValueCounts[i];
									actionPerformed = true;
								} else if (mItemTypes[i] == ITEM_TYPE_INPUT_BOX) {
									InputEditingMode = true;
								}
								
								if (actionPerformed) {
									mNewMenuEventAvailable = true;
									mLastMenuEvent[0] = EventIDs.EVENT_FIRE_SELECTED_ITEM;
									mLastMenuEvent[1] = mItemEvents[i];
								}
							} else {
								SelectedItem = i;
								selectionChanged();
								InputEditingMode = false;
							}
						}
					}
				}
			}
		} else if (eventType == ActionStates.POINTER_RELEASED_EVENT) {
			// A release always stops pointer-started scrolling.
			mScrollingEvent = SCROLLING_EVENT_NONE;
		}
	}

	public virtual void setSelectionItemState(int index, int state) {
		mItemStates[index] = state;
	}
	
	public virtual int getSelectionItemState(int index) {
		return mItemStates[index];
	}
	
	/// <summary>
	/// The setter looks for a selectable item starting at value itself (the search starts from
	/// value - 1) and keeps nothing selected when none exists. It restarts the selected text's
	/// marquee and scrolls a selection screen so the item's row sits in the middle of the visible
	/// rows.
	/// </summary>
	public virtual int SelectedItem {
		get {
			return mSelectedIndex;
		}
		set {
			mSelectedIndex = getNextSelectableItemIndex(value - 1);
			if (mSelectedIndex == INVALID_ITEM_INDEX) {
				return;
			}
			
			if (ENABLE_ITEM_SCROLLING) {
				mSelectedItemUpdateTimer = 0;
				mSelectedItemScrollingOffset = 0;
				mSelectedItemScrollingDirection = SCROLLING_DIRECTION_LEFT;
			} else {
				mSelectedItemVisibleLine = 0;
				mSelectedItemUpdateTimer = LINE_VISIBLE_TIME;
			}
			
			if (mScreenType == SCREEN_TYPE_SELECTION && mScrollingAreaHeight > mItemAreaHeight) {
				int currentOffsetLine = mVerticalScrollingOffset / mSelectionItemHeight;
				int lineCount = mScrollingAreaHeight / mSelectionItemHeight;
				int currentLine = mItemBounds[(value << 2) + BOUNDS_Y] / mSelectionItemHeight;
			
				// Keeps the row in the middle band of the screen. With 4 rows per screen, 10 rows
				// and row 7, the first shown row becomes min(max(0, 7 - 2), 7 - 1) = 5, clamped to
				// 0..6, giving offset 5 * rowHeight with row 7 third on screen.
				currentOffsetLine = System.Math.Max(currentOffsetLine, 
						currentLine - (mSelectionItemsPerScreen >> 1));
				currentOffsetLine = System.Math.Min(currentOffsetLine, 
						currentLine - ((mSelectionItemsPerScreen - 1) >> 1));
				
				currentOffsetLine = System.Math.Max(currentOffsetLine, 0);
				currentOffsetLine = System.Math.Min(currentOffsetLine, 
						lineCount - mSelectionItemsPerScreen);
				
				mVerticalScrollingOffset = currentOffsetLine * mSelectionItemHeight;
			} else {
				mVerticalScrollingOffset = 0;
			}

			mSelectedItemScrollingDirection = SCROLLING_DIRECTION_LEFT;
			mSelectedItemScrollingOffset = 0;
		}
	}
	
	/// <summary>
	/// Index of the item whose text flashes at the start of each blink cycle; INVALID_ITEM_INDEX
	/// turns blinking off.
	/// </summary>
	public virtual int BlinkingItem {
		set {
			mBlinkingItem = value;
		}
	}
	
	private const int ITEM_TYPE_SLIDER						= 4;
	private const int ITEM_TYPE_SWITCH						= 5;
	
	private static bool ENABLE_SLIDER_ITEMS					= true;
	/// <summary>
	/// Width of one slider bar; bars are 1 pixel apart.
	/// </summary>
	private static int SLIDER_SECTION_WIDTH					= 6;
	
	private int[] mSettingItemTextAreaWidths				= null;
	private int[] mSettingItemImageAreaWidths				= null;
	/// <summary>
	/// Current value and number of values per slider or switch; sliders range over 0 and count-1,
	/// switches wrap within it.
	/// </summary>
	private int[] mSettingItemValues						= null;
	private int[] mSettingItemValueCounts					= null;
	
	private string[][] mSwitchItemTexts						= null;
	private Image[][] mSwitchItemIcons						= null;
	private SpriteObject[] mSwitchItemSprites				= null;//VELRONO
	
	private const int ITEM_TYPE_INPUT_BOX					= 3;
	
	private static bool ENABLE_INPUT_ITEMS					= true;
	/// <summary>
	/// Extra height that input items add below their selection row, set by calculateItemLayout.
	/// </summary>
	private int mInputBoxHeight								= 0;
	private const bool USE_VERTICAL_INPUT_CURSOR			= true;
	private int[] mInputItemMappingTypes					= null;
	private System.Text.StringBuilder[] mInputItemTexts		= null;
	/// <summary>
	/// Scratch buffer drawInput copies the text into; it grows to the largest maxLength any input
	/// item has been given.
	/// </summary>
	private char[] mInputChars								= null;
	private int mInputTextPosition							= 0;
	private bool mInputEditing								= false;
	
	private int mInputKeyVariationTimer						= 0;
	private bool mInputKeyVariationTimerShouldDecrease		= false;
	private int mInputKeyVariation							= 0;
	
	private int mInputPreviousKey							= 0;
	private int mInputCursorBlinkTimer						= 0;
	
	private const int INPUT_KEY_VARIATION_DELAY				= 750;
	private const int INPUT_CURSOR_BLINK_DURATION			= 1000;

	/// <summary>
	/// Entering edit mode replaces the softkeys with select and back and puts the cursor at the end
	/// of the text; leaving re-applies the selection, which restores the menu's softkeys.
	/// </summary>
	private bool InputEditingMode {
		set {
			if (ENABLE_INPUT_ITEMS) {
				if (value) {
					mInputEditing = true;
					Toolkit.removeAllSoftKeys();
					Toolkit.setSoftKey(GameSystem.SELECT_BUTTON, SoftKeySlots.LEFT);
					Toolkit.setSoftKey(GameSystem.BACK_BUTTON, SoftKeySlots.LEFT);
					mInputTextPosition = mInputItemTexts[mSelectedIndex].Length;
				} else {
					mInputEditing = false;
					SelectedItem = mSelectedIndex;
					selectionChanged();
				}
			}
		}
	}

	/// <summary>
	/// maxLength is raised to at least 2 and becomes the StringBuilder capacity, which key entry
	/// will not exceed. An input type that matches no case leaves mapping type 0.
	/// </summary>
	public virtual void setInputItem(int index, int inputType, string initialValue,
			string text, Image[] icons, int maxLength, int event_Renamed) {
		
		if (ENABLE_INPUT_ITEMS) {
			setItem(index, ITEM_TYPE_INPUT_BOX, text, icons, event_Renamed);

			if (mInputItemMappingTypes == null) {
				mInputItemMappingTypes = new int[mMaxItemCount];
				mInputItemTexts = new System.Text.StringBuilder[mMaxItemCount];
			}

			maxLength = System.Math.Max(2, maxLength);
			if (mInputChars == null || maxLength > mInputChars.Length) {
				mInputChars = new char[maxLength];
			}

			mInputItemTexts[index] = new System.Text.StringBuilder(maxLength);
			
			switch (inputType) {
			case ItemInputType.ANYTHING:
				mInputItemMappingTypes[index] = Toolkit.INPUT_MAPPING_ANYTHING;
				break;
			case ItemInputType.NUMBERS_ONLY:
				mInputItemMappingTypes[index] = Toolkit.INPUT_MAPPING_NUMBERS_ONLY;
				break;
			case ItemInputType.DECIMAL:
				mInputItemMappingTypes[index] = Toolkit.INPUT_MAPPING_DECIMAL;
				break;
			case ItemInputType.INTEGER:
				mInputItemMappingTypes[index] = Toolkit.INPUT_MAPPING_INTEGER;
				break;
			}

			if (initialValue != null) {
				mInputItemTexts[index].Append(initialValue);
			}
		}
	}
	
	public virtual void setInputItemDvc(int index, int inputType, string initialValue,
			string text, SpriteObject icons, int maxLength, int event_Renamed) {
		if (ENABLE_INPUT_ITEMS) {
			setInputItem(index, inputType, initialValue, text, null, maxLength, event_Renamed);
			if (ENABLE_VELRONO_ICONS) {
				mItemSprites[index] = icons;
			}
		}
	}
	
	/// <summary>
	/// Value resets to 0; the value count is the larger of the switch text count and the icon
	/// count.
	/// </summary>
	public virtual void setSwitchItem(int index, string text, Image[] icons,
			string[] switchTexts, Image[] switchIcons, int event_Renamed) {

		setItem(index, ITEM_TYPE_SWITCH, text, icons, event_Renamed);
		
		if (mSettingItemValues == null) {
			mSettingItemValues = new int[mMaxItemCount];
			mSettingItemValueCounts = new int[mMaxItemCount];
		}
		
		mSettingItemValues[index] = 0;
		// A switch with neither texts nor icons gets count 0.
		mSettingItemValueCounts[index] = switchTexts != null ? switchTexts.Length : 0;
		
		if (mSwitchItemTexts == null) {
			mSwitchItemTexts = new string[mMaxItemCount][];
		}
		mSwitchItemTexts[index] = switchTexts;
		
		if (ENABLE_IMAGE_ICONS) {
			mSettingItemValueCounts[index] = System.Math.Max(mSettingItemValueCounts[index], 
					(switchIcons != null ? switchIcons.Length : 0));
			
			if (mSwitchItemIcons == null) {
				mSwitchItemIcons = new Image[mMaxItemCount][];
			}
			mSwitchItemIcons[index] = switchIcons;
		}

		// Only the slot array is created here; setSwitchItemDvc fills it.
		if (ENABLE_VELRONO_ICONS && mSwitchItemSprites == null) {
			mSwitchItemSprites = new SpriteObject[mMaxItemCount];//VELRONO
		}
	}
	
	/// <summary>
	/// The sprite's animation count can raise the value count, since each value shows the animation
	/// of the same index.
	/// </summary>
	public virtual void setSwitchItemDvc(int index, string text, SpriteObject icons,
			string[] switchTexts, SpriteObject switchIcons, int event_Renamed) {//VELRONO
		
		setSwitchItem(index, text, null, switchTexts, null, event_Renamed);
		
		if (ENABLE_VELRONO_ICONS) {
			mSettingItemValueCounts[index] = System.Math.Max(mSettingItemValueCounts[index],
					(switchIcons != null ? switchIcons.AnimationCount : 0));

			mItemSprites[index] = icons;
			mSwitchItemSprites[index] = switchIcons;
		}
	}
	
	/// <summary>
	/// Values run from 0 to maxValue, so maxValue + 1 values exist.
	/// </summary>
	public virtual void setSliderItem(int index, string text, Image[] icons,
			int defaultValue, int maxValue, int event_Renamed) {
		
		if (ENABLE_SLIDER_ITEMS) {
			setItem(index, ITEM_TYPE_SLIDER, text, icons, event_Renamed);
			
			if (mSettingItemValues == null) {
				mSettingItemValues = new int[mMaxItemCount];
				mSettingItemValueCounts = new int[mMaxItemCount];
			}
			
			mSettingItemValues[index] = defaultValue;
			mSettingItemValueCounts[index] = maxValue + 1;
		}
	}
	
	public virtual void setSliderItemDvc(int index, string text, SpriteObject icons,
			int defaultValue, int maxValue, int event_Renamed) {
			
		if (ENABLE_SLIDER_ITEMS) {
			setSliderItem(index, text, null, defaultValue, maxValue, event_Renamed);

			if (ENABLE_VELRONO_ICONS) {
				mItemSprites[index] = icons;
			}
		}
	}
	
	/// <summary>
	/// The value must be below the item's value count, because drawSwitch uses it as an index into
	/// the texts and icons.
	/// </summary>
	public virtual void setItemIntValue(int index, int value_Renamed) {
		mSettingItemValues[index] = value_Renamed;
	}
	
	public virtual int getItemIntValue(int index) {
		return mSettingItemValues[index];
	}
	
	/// <summary>
	/// Only input items have a string value; all other types return null.
	/// </summary>
	public virtual string getItemStringValue(int index) {
		if (ENABLE_INPUT_ITEMS && mItemTypes[index] == ITEM_TYPE_INPUT_BOX) {
			return mInputItemTexts[index].ToString();
		}
		return null;
	}
	
	private const int ITEM_TYPE_TABLE						= 6;
	
	private static bool ENABLE_TABLE_ITEMS					= true;	
	/// <summary>
	/// Per table item; cells are stored row by row, so the cell at row r and column c is r *
	/// columnCount + c.
	/// </summary>
	private int[][] mTableItemColumnWeights					= null;
	private int[][] mTableItemColumnAlignments				= null;
	private string[][] mTableItemSourceTexts				= null;
	
	private string[][][] mTableItemTexts					= null;
	private Image[][] mTableItemIcons						= null;
	private SpriteObject[][] mTableItemSprites				= null;//VELRONO

	private int[][] mTableItemColumnWidths					= null;
	private int[][] mTableItemRowHeights					= null;

	/// <summary>
	/// Weights are percentages or TABLE_COLUMN_WEIGHT_COMPACT. The cell count comes from texts,
	/// else icons, else sprites, and rows are cell count / column count, so extra cells are
	/// dropped. Tables never fire events.
	/// </summary>
	public virtual void setTableItem(int index, int[] columnWeights, int[] columnAlignments,
			string[] texts, Image[] icons) {

		if (ENABLE_TABLE_ITEMS) {
			setItem(index, ITEM_TYPE_TABLE, null, null, EventIDs.EVENT_UNDEFINED);

			if (mTableItemColumnWeights == null) {
				mTableItemColumnWeights = new int[mMaxItemCount][];
				mTableItemColumnAlignments = new int[mMaxItemCount][];
				mTableItemSourceTexts = new string[mMaxItemCount][];
				if (ENABLE_IMAGE_ICONS) {
					mTableItemIcons = new Image[mMaxItemCount][];
				}
			}
			
			if (ENABLE_VELRONO_ICONS && mTableItemSprites == null) {
				mTableItemSprites = new SpriteObject[mMaxItemCount][];
			}
			
			mTableItemColumnWeights[index] = columnWeights;
			mTableItemColumnAlignments[index] = columnAlignments;
			mTableItemSourceTexts[index] = texts;
			
			if (ENABLE_IMAGE_ICONS) {
				mTableItemIcons[index] = icons;
			}
		}
	}
	
	public virtual void setTableItemDvc(int index, int[] columnWeights, int[] columnAlignments,
			string[] texts, SpriteObject[] icons) {
	
		if (ENABLE_TABLE_ITEMS) {
			setTableItem(index, columnWeights, columnAlignments, texts, null);
			if (ENABLE_VELRONO_ICONS) {
				mTableItemSprites[index] = icons;
			}
		}
	}

	private const int ITEM_TYPE_SUB_MENU = 7;
	private static bool ENABLE_SUB_MENUS = true;

	private MenuObject[] mSubMenus = null;
	private bool mHasSeveralSubMenus = false;
	
	/// <summary>
	/// Widest left and right arrow animation plus 2 pixels, reserved beside the combiner's child
	/// area.
	/// </summary>
	private static int smScrollArrowLeftSpace = 0;
	private static int smScrollArrowRightSpace = 0;
	private static SpriteObject smScrollLeftAnimations = null;//VELRONO
	private static SpriteObject smScrollRightAnimations = null;//VELRONO

	/// <summary>
	/// A null menu leaves the slot empty. mSubMenus exists only for the combiner screen type, so
	/// this must follow setScreen with that type.
	/// </summary>
	public virtual void setSubMenuItem(int index, MenuObject subMenu) {
		if (ENABLE_SUB_MENUS) {
			if (mItemTypes[index] != ITEM_TYPE_NONE) {
				destroyItem(index);
			}
			
			if (subMenu != null) {
				mItemTypes[index] = ITEM_TYPE_SUB_MENU;
			} else {
				mItemTypes[index] = ITEM_TYPE_NONE;
			}
			
			mSubMenus[index] = subMenu;
		}
	}
	
	/// <summary>
	/// Steps each sprite through all its animations to measure the widest, leaving it on its last
	/// one until selectionChanged or logicUpdate resets it.
	/// </summary>
	public static void setHorizontalScrollArrows(SpriteObject scrollLeft, SpriteObject scrollRight) {
		if (ENABLE_SUB_MENUS) {
			smScrollArrowLeftSpace = 0;
			smScrollArrowRightSpace = 0;
			for (int i = 0; i < scrollLeft.AnimationCount; i++) {
				scrollLeft.setAnimation(i, -1, true);
				smScrollArrowLeftSpace = System.Math.Max(smScrollArrowLeftSpace, scrollLeft.Width + 2);
			}
			for (int i = 0; i < scrollRight.AnimationCount; i++) {
				scrollRight.setAnimation(i, -1, true);
				smScrollArrowRightSpace = System.Math.Max(smScrollArrowRightSpace, scrollRight.Width + 2);
			}
			
			smScrollLeftAnimations = scrollLeft;
			smScrollRightAnimations = scrollRight;
		}
	}
	

	private const bool ENABLE_EXAMPLE_HORIZONTAL_ARROWS = false;
	public const int SCREEN_TYPE_EXAMPLE_HORIZONTAL_ARROWS = 100;
	
	private void drawExampleHorizontalArrowsScreen(Graphics g, int x, int y) {
	}
	
	/// <summary>
	/// Rebuilds softkeys for the new selection and restarts the selection fade. The combiner only
	/// shows the child menu; other types show edit mode for input items, the fire softkey unless
	/// the item is locked, and the back softkey.
	/// </summary>
	private void selectionChanged() {
		Toolkit.removeAllSoftKeys();
		
		mSelectionChangedTimer = 0;
		
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			if (mSelectedIndex != INVALID_ITEM_INDEX) {
				MenuObject subMenu = mSubMenus[mSelectedIndex];
				subMenu.setVisible();//sets the visibility of the submenu controled by this main menu
			}
		} else {
			int itemType = ITEM_TYPE_NONE;
			if (mItemTypes != null && mSelectedIndex < mItemTypes.Length && 
					mSelectedIndex != INVALID_ITEM_INDEX) {
				itemType = mItemTypes[mSelectedIndex];
			}
			
			if (ENABLE_INPUT_ITEMS && itemType == ITEM_TYPE_INPUT_BOX) {
				Toolkit.setSoftKey(EventIDs.EVENT_ENTER_EDIT_MODE, SoftKeySlots.LEFT);
			} else {
				int state = ITEM_STATE_NORMAL;
				if (mItemStates != null && mSelectedIndex < mItemStates.Length && 
						mSelectedIndex != INVALID_ITEM_INDEX) {
					state = mItemStates[mSelectedIndex];
				}
				
				if (mSoftKeys[0] != EventIDs.EVENT_UNDEFINED && state != ITEM_STATE_LOCKED) {
					Toolkit.setSoftKey(mSoftKeys[0], SoftKeySlots.LEFT);
				}
			}
			
			if (mSoftKeys[1] != EventIDs.EVENT_UNDEFINED) {
				Toolkit.setSoftKey(mSoftKeys[1], SoftKeySlots.LEFT);
			}
			
			// Text screens scroll back to the top whenever selection or visibility changes.
			if (mScreenType == SCREEN_TYPE_TEXT) {
				mVerticalScrollingOffset = 0;
				mCurrentPage = 0;
			}
			
			mSelectedItemUpdateTimer = 0;
		}
		
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER && mHasSeveralSubMenus) {
			smScrollLeftAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
			smScrollRightAnimations.setAnimation(SCROLL_ANIMATION_INDEX_NORMAL, -1, true);
		}
	}
	
	/// <summary>
	/// Searches forward with wrap-around and checks exactly mMaxItemCount slots, ending with
	/// currentIndex itself. With 3 slots and start 1 it checks 2, 0, 1, then returns INVALID; a
	/// start of -1 checks 0 first.
	/// </summary>
	private int getNextSelectableItemIndex(int currentIndex) {
		if (mMaxItemCount == 0) {
			return INVALID_ITEM_INDEX;
		}

		int itemsToCheck = mMaxItemCount;
		
		do {
			currentIndex = (currentIndex + 1) % mMaxItemCount;
			if ((itemsToCheck--) <= 0) {
				return INVALID_ITEM_INDEX;
			}
		} while (!isItemSelectable(currentIndex));

		return currentIndex;
	}
	
	/// <summary>
	/// Backward version of the search; an INVALID start is treated as 0, so the search begins at
	/// the last slot.
	/// </summary>
	private int getPreviousSelectableItemIndex(int currentIndex) {
		if (mMaxItemCount == 0) {
			return INVALID_ITEM_INDEX;
		}
		
		if (currentIndex == INVALID_ITEM_INDEX) {
			currentIndex = 0;
		}

		int itemsToCheck = mMaxItemCount;

		do {
			currentIndex = (currentIndex + mMaxItemCount - 1) % mMaxItemCount;
			if ((itemsToCheck--) <= 0) {
				return INVALID_ITEM_INDEX;
			}
		} while (!isItemSelectable(currentIndex));
		
		return currentIndex;
	}
	
	/// <summary>
	/// Tables and empty slots are never selectable.
	/// </summary>
	private bool isItemSelectable(int index) {
		return mItemTypes[index] == ITEM_TYPE_TEXT ||
				mItemTypes[index] == ITEM_TYPE_INPUT_BOX ||
				mItemTypes[index] == ITEM_TYPE_SLIDER ||
				mItemTypes[index] == ITEM_TYPE_SWITCH ||
				mItemTypes[index] == ITEM_TYPE_SUB_MENU;
	}
	
	/// <summary>
	/// Fills a vertical gradient in strips of slideHeight pixels, interpolating each channel over
	/// height - 1; equal colours, or the gradient switch off, give a single fill.
	/// </summary>
	public static void drawGradientRect(Graphics g, int x, int y, int width, int height,
			int topColor, int bottomColor, int slideHeight) {
		
		if (ENABLE_BACKGROUND_GRADIENT && topColor != bottomColor) {
			int topRed;
			int topGreen;
			int topBlue;
			
			int deltaRed;
			int deltaGreen;
			int deltaBlue;
			
			int RED_MASK = 0xFF0000;
			int GREEN_MASK = 0xFF00;
			int BLUE_MASK = 0xFF;
			
			// Extract the colour components from the start and end colour
			topRed = (topColor & RED_MASK) >> 16;
			topGreen = (topColor & GREEN_MASK) >> 8;
			topBlue = topColor & BLUE_MASK;
			
			// Calculate the size of the sections of colour between the start and end
			deltaRed = ((bottomColor & RED_MASK) >> 16) - topRed;
			deltaGreen = ((bottomColor & GREEN_MASK) >> 8) - topGreen;
			deltaBlue = (bottomColor & BLUE_MASK) - topBlue;
			
			// Draw the gradient using the above values
			// Draw the background, with a height of slideHeight, and work down from the top
			for (int yy = 0; yy < height; yy += slideHeight) {
				// The last strip is cut to end exactly at the bottom.
				if (yy + slideHeight > height) {
					slideHeight = height - yy;
				}
				
				// Colours are passed as floats by dividing channels by 256. From 0 to 255 over 11
				// rows, row 5 gets 5 * 255 / 10 = 127, about 0.496.
				iWrapper.fillRect(x, y + yy, width, slideHeight, 
						(topRed + yy * deltaRed / (height - 1)) / 256f, 
						(topGreen + yy * deltaGreen / (height - 1)) / 256f, 
						(topBlue + yy * deltaBlue / (height - 1)) / 256f, 1);
			}
		} else {
			iWrapper.fillRect(x, y, width, height, topColor);
		}
	}

	/// <summary>
	/// Sets the shared font for the core splitter, which clears it afterwards; no icon corner is
	/// used.
	/// </summary>
	public static string[] splitString(string text, evdelix.javax.microedition.lcdui.Font font, int maxWidth) {
		smSplitStringFont = font;
		
		return splitString(text, maxWidth, 0, 0, false);
	}
	
	public static string[] splitString(string text, ImageFont font, int maxWidth) {
		smSplitStringImageFont = font;
		
		return splitString(text, maxWidth, 0, 0, true);
	}
	
	/// <summary>
	/// Break points used when a line has no space: the line is cut just after the last of these
	/// that fits.
	/// </summary>
	private static readonly char[] PREFERRED_WORD_SPLIT_CHARACTERS = {'.', '/'};

	/// <summary>
	/// Splits text into lines no wider than maxWidth, the first cornerRows lines being narrower by
	/// cornerWidth. It breaks after the last fitting space, else after a '.' or '/', else before
	/// the overflowing character, always keeping at least one character. With 6 pixel characters
	/// and width 30, "ab cd ef" gives "ab cd" and "ef".
	/// </summary>
	private static string[] splitString(string text, int maxWidth, int cornerWidth, int cornerRows,
			bool imageFont) {
		
		if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			if (imageFont == true) {
				// Image fonts add a fixed width to each string, so it is taken off the budget.
				maxWidth -= smSplitStringImageFont.EmptyStringWidth;
			}
		}
		
		int startIndex = 0;
		int subStrEndIndex;
		int nextLineIndex = 0;

		int length = text.Length;

		evdelix.java.util.Vector strings = new evdelix.java.util.Vector();

		int subStrCount = 0;
		// Empty text still gives one empty line.
		if (text.Length == 0) {
			strings.addElement(text);
		}
		while (nextLineIndex < length) {
			// The break marker is the two characters backslash and n, not a newline character,
			// which is why the index later skips 2.
			nextLineIndex = text.IndexOf("\\n", startIndex);
			if (nextLineIndex == -1) {
				nextLineIndex = length;
			}
			
			bool foundSplit = false;
			while (!foundSplit) {
				subStrEndIndex = startIndex;
				int width = 0;
				int lastPreferredSplitStrEndIndex = -1;
				
				// Lines beside an icon lose its width.
				int charMaxWidth = maxWidth;
				if (subStrCount < cornerRows) {
					// leave space for image icon
					charMaxWidth -= cornerWidth;
				}
				
				// Adds character widths until the segment ends or the width first goes over, so
				// the last counted character may not fit.
				while (subStrEndIndex < nextLineIndex && width <= charMaxWidth) {
					char currentChar = text[subStrEndIndex];
					if (ENABLE_IMAGE_FONT_IMPLEMENTATION && imageFont == true) {
						width += smSplitStringImageFont.charWidth(currentChar);
					} else {
						width += smSplitStringFont.charWidth(currentChar);
					}
					subStrEndIndex++;
					
					if (currentChar == ' ') {
						lastPreferredSplitStrEndIndex = subStrEndIndex;
					}
				}
				
				if (subStrEndIndex == nextLineIndex && width <= charMaxWidth) {
					foundSplit = true;
				} else {
					if (lastPreferredSplitStrEndIndex != -1) {
						// last word must not exceed column width
						subStrEndIndex = lastPreferredSplitStrEndIndex - 1;
					} else {
						// no blank in line - split in a special char
						subStrEndIndex--;
						
						bool preferredCharFound = false;
						for (int i = subStrEndIndex; i > startIndex && !preferredCharFound; i--) {
							char currentChar = text[i];
							int j = PREFERRED_WORD_SPLIT_CHARACTERS.Length;
							while (--j >= 0 && !preferredCharFound) {
								if (currentChar == PREFERRED_WORD_SPLIT_CHARACTERS[j]) {
									subStrEndIndex = i + 1;
									preferredCharFound = true;
								}
							}
						}
						// A single character wider than the line still becomes its own line, so
						// the split always moves forward.
						if (subStrEndIndex <= startIndex)
							subStrEndIndex = startIndex + 1;
					}
				}
				strings.addElement(text.Substring(startIndex, subStrEndIndex - startIndex));
				subStrCount++;
				
				// Skips the two marker characters after a line that ended at a break, or the space
				// after a line broken at a word.
				if (foundSplit && subStrEndIndex < length) {
					subStrEndIndex += 2;
				} else if (lastPreferredSplitStrEndIndex != -1) {
					subStrEndIndex++;
				}
				startIndex = subStrEndIndex;
			}
		}
		
		string[] splittedStrings = new string[strings.size()];
		for (int i = 0; i < splittedStrings.Length; i++) {
			splittedStrings[i] = (string) strings.elementAt(i);
		}
		
		// The static font is cleared so the next split must set one.
		if (ENABLE_IMAGE_FONT_IMPLEMENTATION && imageFont == true) {
			smSplitStringImageFont = null;
		} else {
			smSplitStringFont = null;
		}
		
		return splittedStrings;
	}
	
	/// <summary>
	/// Title height is the larger of font and icon height plus 2 * ITEM_Y_MARGIN; a sprite replaces
	/// the image in the size. The text budget is the bar width minus margins and icon area: a 176
	/// pixel screen with a 16 pixel icon gives 24 and 176 - 8 - 24 = 144. The text area is the
	/// widest line, capped to fit, and is centred.
	/// </summary>
	private void calculateTitleBarLayout(bool simulate) {
		if (ENABLE_TITLE_BARS) {
			if (mHasTitleBar) {
				int itemImageWidth = 0;
				int itemImageHeight = 0;
				if (ENABLE_IMAGE_ICONS) {
					if (mTitleBarImage != null) {
						itemImageWidth = mTitleBarImage.Width + ITEM_X_MARGIN * 2;
						itemImageHeight = mTitleBarImage.Height;
					}
				}
				if (ENABLE_VELRONO_ICONS) {
					if (mTitleBarSprite != null) {
						itemImageWidth = mTitleBarSprite.Width + ITEM_X_MARGIN * 2;
						itemImageHeight = mTitleBarSprite.Height;
					}
				}
				
				mTitleBarImageAreaWidth = itemImageWidth;
				mTitleBarHeight = System.Math.Max(mTitleBarFontHeight, itemImageHeight) + 
						ITEM_Y_MARGIN * 2;
				
				int totalTitleBarWidth = itemImageWidth;
				int screenWidth;
				if (mTitleBarsOnTop) {
					screenWidth = mScreenMaxWidth;
				} else {
					screenWidth = mWidth;
				}
				
				int titleBarWidth = screenWidth - (ITEM_X_MARGIN << 1) - itemImageWidth;
				
				if (mTitleBarSourceText != null) {
					if (!ENABLE_ITEM_SCROLLING) {
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							mTitleBarText 
									= splitString(mTitleBarSourceText, mTitleBarImageFont,
									titleBarWidth);
						} else {
							mTitleBarText 
									= splitString(mTitleBarSourceText, mTitleBarFont,
									titleBarWidth);
						}
					} else {
						// With marquee scrolling the whole title stays on one line and
						// updateTitleBar scrolls it.
						mTitleBarText = new string[] {mTitleBarSourceText};
					}
				}
				
				if (ENABLE_ITEM_SPECIFIC_TITLE_BARS && mItemTitleBarSourceTexts != null) {
					for (int i = 0; i < mItemTitleBarSourceTexts.Length; i++) {
						if (mItemTitleBarSourceTexts[i] != null) {
							if (!ENABLE_ITEM_SCROLLING) {
								if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
									mItemTitleBarTexts[i]
											= splitString(mItemTitleBarSourceTexts[i],
											mTitleBarImageFont, titleBarWidth);
								} else {
									mItemTitleBarTexts[i]
											= splitString(mItemTitleBarSourceTexts[i],
											mTitleBarFont, titleBarWidth);
								}
							} else {
								mItemTitleBarTexts[i] = new string[] {mItemTitleBarSourceTexts[i]};
							}
						} else {
							// Items without their own title share the main title's lines.
							mItemTitleBarTexts[i] = mTitleBarText;
						}
					}
				}
				
				int textWidth = 0;
				bool foundTitleBarText = false;
				if (mTitleBarText != null) {
					for (int i = 0; i < mTitleBarText.Length; i++) {
						string s = mTitleBarText[i];
						
						int w;
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							w = mTitleBarImageFont.stringWidth(s);
						} else {
							w = mTitleBarFont.stringWidth(s);
						}
						
						textWidth = System.Math.Max(textWidth, w);
					}
					foundTitleBarText = true;
                    // A real layout clears the source, so later layouts keep the lines already
                    // split; a simulated run keeps it so the real run can split it.
                    if (!simulate) {
                        mTitleBarSourceText = null;
                    }
				}
				
				if (ENABLE_ITEM_SPECIFIC_TITLE_BARS && mItemTitleBarTexts != null) {
					for (int i = 0; i < mItemTitleBarTexts.Length; i++) {
						if (mItemTitleBarTexts[i] != null) {
							for (int j = 0; j < mItemTitleBarTexts[i].Length; j++) {
								string s = mItemTitleBarTexts[i][j];
								
								int w;
								if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
									w = mTitleBarImageFont.stringWidth(s);
								} else {
									w = mTitleBarFont.stringWidth(s);
								}
									
								textWidth = System.Math.Max(textWidth, w);
							}
							foundTitleBarText = true;
						}
					}
                    if (!simulate) {
                        mItemTitleBarSourceTexts = null;
                    }
				}
				
				if (foundTitleBarText) {
					// The text area is capped at the space left beside the icon after margins.
					textWidth = System.Math.Min(textWidth, screenWidth - totalTitleBarWidth - (ITEM_X_MARGIN << 1));
					mTitleBarTextAreaWidth = textWidth + (ITEM_X_MARGIN << 1);
					totalTitleBarWidth += mTitleBarTextAreaWidth;
				} else {
					mTitleBarTextAreaWidth = 0;
				}
				
				mTitleBarX = 0;
				if ((mTitleBarAlignment & ALIGNMENT_HORIZONTAL_CENTERED) != 0) {
					// Centres the title contents: 176 pixels of bar with 100 pixels of content
					// gives an offset of 38.
					mTitleBarX = (screenWidth - totalTitleBarWidth) >> 1;
				}
			} else {
				mTitleBarHeight = 0;
			}
		}
	}

	/// <summary>
	/// Sets the vertical item area, gathers shared icon sizes for selection rows, creates the
	/// layout arrays again, and sizes items. It then stacks items and decides whether the item area
	/// must give room to scroll arrows. For the combiner it instead sizes the child menus.
	/// </summary>
	private void calculateItemLayout(bool simulate) {
		int itemAreaYStart;
		if (ENABLE_TITLE_BARS && mHasTitleBar) {
			itemAreaYStart = mTitleBarHeight;
			if (mTitleBarsOnTop) {
				itemAreaYStart += mScreenYMargin;
			}
		} else {
			itemAreaYStart = mScreenYMargin;
		}
		mItemAreaY = itemAreaYStart;

		// Bottom edge items may use, above the softkey area.
		int screenMaxY = mScreenMinY + mScreenMaxHeight - mScreenSoftkeyAreaHeight;
		
		int maxY = mY + mHeight;
		// Item area height when no arrows are shown: the smaller of the space down to the menu's
		// bottom margin and the space down to the softkey area.
		int maxSizeWithoutArrows = System.Math.Min((maxY - mItemAreaY - mScreenYMargin), 
				screenMaxY - mItemAreaY);
		// The same limit with room kept for the up and down arrows.
		int maxSizeWithArrows = System.Math.Min((maxY - mScreenYMargin - smScrollArrowDownSpace), 
				screenMaxY) - mItemAreaY - smScrollArrowUpSpace;
		
		int biggestIconWidth = 0;
		int biggestIconHeight = 0;
		
		bool includeInput = false;
		bool includeSliders = false;
		bool includeTables = false;
		if (mScreenType == SCREEN_TYPE_SELECTION) {
			// On selection screens all rows share one icon column and one height, so the largest
			// icon of any item counts for all of them.
			for (int i = 0; i < mMaxItemCount; i++) {
				int imageMargin = ITEM_X_MARGIN;
				if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[i] != EXTENDED_PARAMETER_DEFAULT) {
					imageMargin = mItemMargins[i];
				}
				
				if (ENABLE_IMAGE_ICONS) {
					Image[] icons = mItemIcons[i];
					if (icons != null) {
						for (int j = 0; j < icons.Length; j++) {
							if (icons[j] != null) {
								biggestIconWidth = System.Math.Max(biggestIconWidth,
										icons[j].Width + (imageMargin << 1));
								biggestIconHeight = System.Math.Max(biggestIconHeight,
										icons[j].Height + (ITEM_Y_MARGIN << 1));
							}
						}
					}
				}
				
				if (ENABLE_VELRONO_ICONS) {
					SpriteObject icons = mItemSprites[i];//VELRONO
					if (icons != null) {
						for (int j = 0; j < icons.AnimationCount; j++) {
							// Each animation is selected in turn to be measured; drawItemIcon
							// later selects the right one.
							icons.setAnimation(j, -1, true);
							biggestIconWidth = System.Math.Max(biggestIconWidth,
									icons.Width + (imageMargin << 1));
							biggestIconHeight = System.Math.Max(biggestIconHeight,
									icons.Height + (ITEM_Y_MARGIN << 1));
						}
					}
				}
				
				if (ENABLE_INPUT_ITEMS) {
					includeInput |= (mItemTypes[i] == ITEM_TYPE_INPUT_BOX);
				}
				
				includeSliders |= (mItemTypes[i] == ITEM_TYPE_SLIDER || 
						mItemTypes[i] == ITEM_TYPE_SWITCH);
				
				if (mItemTypes[i] == ITEM_TYPE_SWITCH) {
					if (ENABLE_IMAGE_ICONS) {
						// limit height according to switching icons
						Image[] switchIcons = mSwitchItemIcons[i];
						if (switchIcons != null) {
							for (int j = 0; j < switchIcons.Length; j++) {
								if (switchIcons[j] != null) {
									biggestIconHeight = System.Math.Max(biggestIconHeight,
											switchIcons[j].Height + (ITEM_Y_MARGIN << 1));
								}
							}
						}
					}
					
					if (ENABLE_VELRONO_ICONS) {
						// limit height according to switching icons
						SpriteObject switchIcons = mSwitchItemSprites[i];//VELRONO
						if (switchIcons != null) {
							for (int j = 0; j < switchIcons.AnimationCount; j++) {
								switchIcons.setAnimation(j, -1, true);
								biggestIconHeight = System.Math.Max(biggestIconHeight,
										switchIcons.Height + (ITEM_Y_MARGIN << 1));
							}
						}
					}
				}
			}
		} else if (mScreenType == SCREEN_TYPE_TEXT && ENABLE_TABLE_ITEMS) {
			for (int i = 0; i < mMaxItemCount; i++) {
				includeTables |= (mItemTypes[i] == ITEM_TYPE_TABLE);
			}
		}
		
		// New arrays on every layout, so earlier bounds and widths are discarded.
		mItemBounds = new int[mMaxItemCount << 2];
		
		mItemImageAreaWidths = new int[mMaxItemCount];
		mItemTextAreaWidths = new int[mMaxItemCount];
		
		if (mScreenType == SCREEN_TYPE_TEXT) {
			mItemCornerRows = new int[mMaxItemCount];
		}
		
		if (includeSliders) {
			mSettingItemImageAreaWidths = new int[mMaxItemCount];
			mSettingItemTextAreaWidths = new int[mMaxItemCount];
		}
		
		if (ENABLE_TABLE_ITEMS) {
			if (includeTables) {
				mTableItemColumnWidths = new int[mMaxItemCount][];
				mTableItemRowHeights = new int[mMaxItemCount][];
				mTableItemTexts = new string[mMaxItemCount][][];
			}
		}

		if (mScreenType == SCREEN_TYPE_SELECTION) {
			// Row height is the larger of the tallest icon and the font plus margins: a 12 pixel
			// font gives 20 and a 24 pixel icon gives 32. Input items add a box below every row.
			mSelectionItemHeight = System.Math.Max(biggestIconHeight, 
					mSelectionFontHeight + (ITEM_Y_MARGIN << 1));
			if (ENABLE_INPUT_ITEMS) {
				if (includeInput) {
					mInputBoxHeight = mTextFontHeight + ITEM_Y_MARGIN + 5;
					mSelectionItemHeight += mInputBoxHeight;
				}
			}
		}
		
		// In a real layout the combiner gives each child the area below its title bar and sizes it
		// to the item area width; simulated runs leave children alone because getPreferred* asks
		// them directly.
		if (ENABLE_SUB_MENUS && mScreenType == SCREEN_TYPE_MENU_COMBINER) {
			if (!simulate) {
				if (ENABLE_TITLE_BARS) {
					mItemAreaY = mTitleBarHeight;
					mItemAreaHeight = mHeight - mTitleBarHeight;
				} else {
					mItemAreaY = 0;
					mItemAreaHeight = mHeight;
				}
				
				int drawX = 0;
				int drawY = mItemAreaY;
				int drawWidth = mWidth;
				int drawHeight = mItemAreaHeight;
				
				if (mEnableBorders) {
					drawX += BORDER_THICKNESS;
					drawY += BORDER_THICKNESS;
				}
				
				for (int i = 0; i < mMaxItemCount; i++) {
					MenuObject subMenu = mSubMenus[i];
					if (subMenu != null) {
						subMenu.setScreenBounds(drawX, drawY, drawWidth, drawHeight,
								mScreenSoftkeyAreaHeight);
						subMenu.setSize(mItemAreaWidth, drawHeight);
					}
				}
			}
			return;
		}
		
		calculateItemSizes(biggestIconWidth, biggestIconHeight, simulate);
		
		// Horizontally centred items are placed in the middle of the item area; other items keep x
		// 0.
		for (int i = 0; i < mMaxItemCount; i++) {
			bool hasAlignment = ENABLE_EXTENDED_ITEM_PARAMETERS && mItemAlignments != null && mItemAlignments[i] != EXTENDED_PARAMETER_DEFAULT;
			if ((hasAlignment && (mItemAlignments[i] & ALIGNMENT_HORIZONTAL_CENTERED) != 0) ||
					(!hasAlignment && (mItemAlignment & ALIGNMENT_HORIZONTAL_CENTERED) != 0)) {
				mItemBounds[(i << 2) + BOUNDS_X] = (mItemAreaWidth - mItemBounds[(i << 2) + BOUNDS_WIDTH]) >> 1;
			}
		}

		// The first pass uses the full height without arrows. A second pass, which reserves arrow
		// space and places the arrows, runs when the content overflows or, in loose mode, when
		// three rows or lines still fit with arrows. The loop always ends after the second pass.
		bool increasedPaddingAlreadyPerformed = false;
		do {
			if (increasedPaddingAlreadyPerformed) {
				mItemAreaY = itemAreaYStart + smScrollArrowUpSpace;
				mItemAreaHeight = maxSizeWithArrows;
				
				mScrollArrowX = mWidth >> 1;
				mScrollArrowUpY = mItemAreaY - smScrollArrowUpSpace + (smScrollArrowUpSpace >> 1);
				mScrollArrowDownY = mItemAreaY + mItemAreaHeight + (smScrollArrowDownSpace >> 1);
			} else {
				mItemAreaHeight = maxSizeWithoutArrows;
			}

			if (mScreenType == SCREEN_TYPE_TEXT) {
				mItemAreaY += ITEM_Y_MARGIN;
				mItemAreaHeight -= (ITEM_Y_MARGIN << 1);

				if (!simulate) {
					int textLineHeight = mTextFontHeight + TEXT_LINE_Y_MARGIN;
					mItemAreaY += (mItemAreaHeight % textLineHeight) >> 1;
					mItemAreaHeight = (mItemAreaHeight / textLineHeight) * textLineHeight;
				}
			}

			if (!ENABLE_SMOOTH_TEXT_SCROLLING && mScreenType == SCREEN_TYPE_TEXT) {
				mPageHeight = (mItemAreaHeight / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) *
						(mTextFontHeight + TEXT_LINE_Y_MARGIN);
			}
			
			int totalItemHeight = 0;
			for (int i = 0; i < mMaxItemCount; i++) {
				mItemBounds[(i << 2) + BOUNDS_Y] = totalItemHeight;
				totalItemHeight += mItemBounds[(i << 2) + BOUNDS_HEIGHT];
				if (mScreenType == SCREEN_TYPE_TEXT && totalItemHeight != 0) {
					// align total height
					totalItemHeight = ((totalItemHeight - 1) / 
							(mTextFontHeight + TEXT_LINE_Y_MARGIN) + 1) 
							* (mTextFontHeight + TEXT_LINE_Y_MARGIN);
				}
			}
			// Content height is the bottom of the last slot, empty slots included.
			if (mMaxItemCount > 0) {
				mScrollingAreaHeight 
						= mItemBounds[((mMaxItemCount - 1) << 2) + BOUNDS_Y] + 
						mItemBounds[((mMaxItemCount - 1) << 2) + BOUNDS_HEIGHT];
			}
			
			if (increasedPaddingAlreadyPerformed) {
				break;
			} else if (mScrollingAreaHeight > mItemAreaHeight) {
				// add padding to force display of scroll arrows
				increasedPaddingAlreadyPerformed = true;
			} else if (!simulate) {
				if (mLooseItemAreaAlignment) {
					if (mScreenType == SCREEN_TYPE_SELECTION &&
							maxSizeWithArrows / mSelectionItemHeight >= 3) {
						// enough space for three selectable items with scroll arrows
						increasedPaddingAlreadyPerformed = true;
					} else if (mScreenType == SCREEN_TYPE_TEXT &&
							maxSizeWithArrows / (mTextFontHeight + TEXT_LINE_Y_MARGIN) >=
							3) {
						// enough space for three text lines with scroll arrows
						increasedPaddingAlreadyPerformed = true;
					}
				}
			}
		} while (increasedPaddingAlreadyPerformed);
	}
	
	/// <summary>
	/// Works out each item's width and height and splits its text. Tables go to
	/// calculateTableItemLayout. Selection rows use the shared icon column, and text items use
	/// their own first image or sprite, which becomes an icon in the top-left corner.
	/// </summary>
	private void calculateItemSizes(int biggestIconWidth, int biggestIconHeight, bool simulate) {
		for (int i = 0; i < mMaxItemCount; i++) {
			int itemXMargin = ITEM_X_MARGIN;
			if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[i] != EXTENDED_PARAMETER_DEFAULT) {
				itemXMargin = mItemMargins[i];
			}
			
			if (ENABLE_TABLE_ITEMS && mItemTypes[i] == ITEM_TYPE_TABLE) {
				calculateTableItemLayout(i, simulate);
				continue;
			}
			
			int iconWidth = 0;
			int iconHeight = 0;
			if (mScreenType == SCREEN_TYPE_SELECTION) {
				iconWidth = biggestIconWidth;
				iconHeight = biggestIconHeight;
			} else {
				if (ENABLE_IMAGE_ICONS && mItemIcons[i] != null) {
					iconWidth = mItemIcons[i][0].Width + (itemXMargin << 1);
					iconHeight = mItemIcons[i][0].Height;
				}
				if (ENABLE_VELRONO_ICONS && mItemSprites[i] != null) {
					iconWidth = mItemSprites[i].Width + (itemXMargin << 1);
					iconHeight = mItemSprites[i].Height;
				}
			}
			mItemImageAreaWidths[i] = iconWidth;
			
			int itemWidth = 0;
			int itemHeight = iconHeight;
			
			// A switch reserves room for its widest value icon and its widest value text, each
			// with margins.
			if (mItemTypes[i] == ITEM_TYPE_SWITCH) {
				int switchImageWidth = 0;
				if (ENABLE_IMAGE_ICONS) {
					Image[] switchIcons = mSwitchItemIcons[i];
					if (switchIcons != null) {
						for (int j = 0; j < switchIcons.Length; j++) {
							if (switchIcons[j] != null) {
								switchImageWidth = System.Math.Max(switchImageWidth, 
										switchIcons[j].Width + (itemXMargin << 1));
							}
						}
					}
				}
				if (ENABLE_VELRONO_ICONS) {
					SpriteObject switchIcons = mSwitchItemSprites[i];//VELRONO
					if (switchIcons != null) {
						for (int j = 0; j < switchIcons.AnimationCount; j++) {
							switchIcons.setAnimation(j, -1, true);
							switchImageWidth = System.Math.Max(switchImageWidth, 
									switchIcons.Width + (itemXMargin << 1));
						}
					}
				}
				mSettingItemImageAreaWidths[i] = switchImageWidth;
				
				int switchTextWidth = 0;
				if (mSwitchItemTexts[i] != null) {
					for (int j = 0; j < mSwitchItemTexts[i].Length; j++) {
						string switchText = mSwitchItemTexts[i][j];
						if (switchText != null) {
							if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
								switchTextWidth = System.Math.Max(switchTextWidth, 
										mSelectionImageFont.stringWidth(switchText));
							} else {
								switchTextWidth = System.Math.Max(switchTextWidth, 
										mSelectionFont.stringWidth(switchText));
							}
						}
					}
					switchTextWidth += itemXMargin << 1;
				}
				mSettingItemTextAreaWidths[i] = switchTextWidth;
				itemWidth += switchImageWidth + switchTextWidth;
			}
			
			if (ENABLE_SLIDER_ITEMS && mItemTypes[i] == ITEM_TYPE_SLIDER) {
				// Bars for values 1 and up: with count 6 the width is 6 + 4 * 7 + 8 = 42.
				int sliderWidth = SLIDER_SECTION_WIDTH + 
						(mSettingItemValueCounts[i] - 2) * (SLIDER_SECTION_WIDTH + 1) + 
						(itemXMargin << 1);
				mSettingItemImageAreaWidths[i] = sliderWidth;
				mSettingItemTextAreaWidths[i] = 0;
				itemWidth += sliderWidth;
			}
			
			int cornerWidth = 0;
			int cornerRows = 0;
			// Number of text lines beside the icon, rounded up: a 20 pixel icon with 14 pixel
			// lines needs (19 / 14) + 1 = 2.
			if (mScreenType == SCREEN_TYPE_TEXT) {
				if (ENABLE_IMAGE_ICONS && mItemIcons[i] != null) {
					cornerWidth = mItemIcons[i][0].Width + (itemXMargin << 1);
					int cornerHeight = mItemIcons[i][0].Height;
					cornerRows = (cornerHeight - 1) / (mTextFontHeight + TEXT_LINE_Y_MARGIN) + 1;
				}
				if (ENABLE_VELRONO_ICONS && mItemSprites[i] != null) {
					cornerWidth = mItemSprites[i].Width + (itemXMargin << 1);
					int cornerHeight = mItemSprites[i].Height;
					cornerRows = (cornerHeight - 1) / (mTextFontHeight + TEXT_LINE_Y_MARGIN) + 1;
				}
				mItemCornerRows[i] = cornerRows;
			}
			
			if (mScreenType == SCREEN_TYPE_SELECTION) {
				itemWidth += iconWidth;
			}
			
			string[] texts = mItemTexts[i];
			string sourceText = mItemSourceTexts[i];
			if (sourceText != null) {
				// Selection texts with marquee scrolling stay on one line; other texts are split
				// to the width left after the item's other parts.
				if (ENABLE_ITEM_SCROLLING && mScreenType == SCREEN_TYPE_SELECTION) {
					texts = new string[] {sourceText};
				} else {
					int textMaxWidth = mItemAreaWidth - (itemXMargin << 1) - itemWidth;
					if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
						smSplitStringImageFont = mScreenType == SCREEN_TYPE_SELECTION ? 
								mSelectionImageFont : mTextImageFont;
						texts = splitString(sourceText, textMaxWidth, cornerWidth, cornerRows, true);
					} else {
						smSplitStringFont = mScreenType == SCREEN_TYPE_SELECTION ? 
								mSelectionFont : mTextFont;
						texts = splitString(sourceText, textMaxWidth, cornerWidth, cornerRows, false);
					}
				}
			}
			
			if (texts != null) {
				int textWidth = 0;
				for (int j = 0; j < texts.Length; j++) {
					string line = texts[j];
					int lineWidth;
					if (mScreenType == SCREEN_TYPE_SELECTION) {
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							lineWidth = mSelectionImageFont.stringWidth(line);
						} else {
							lineWidth = mSelectionFont.stringWidth(line);
						}
					} else if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
						lineWidth = mTextImageFont.stringWidth(line);
					} else {
						lineWidth = mTextFont.stringWidth(line);
					}
					// Lines beside the icon count the icon's width as part of the line.
					if (j < cornerRows) {
						lineWidth += cornerWidth;
					}
					textWidth = System.Math.Max(textWidth, lineWidth);
				}
				// Capped so text never pushes the item past the item area.
				textWidth = System.Math.Min(textWidth, mItemAreaWidth - itemWidth - (itemXMargin << 1));
				mItemTextAreaWidths[i] = textWidth + (itemXMargin << 1);
				itemWidth += mItemTextAreaWidths[i];
				
				int textHeight;
				if (mScreenType == SCREEN_TYPE_SELECTION) {
					// Selection text always takes one row; text-screen items take one line height
					// per line.
					textHeight = mSelectionFontHeight + (ITEM_Y_MARGIN << 1);
				} else {
					textHeight = mTextFontHeight * texts.Length + TEXT_LINE_Y_MARGIN * texts.Length;
				}
				itemHeight = System.Math.Max(itemHeight, textHeight);
				
				// The source is cleared only in real layouts, so simulated runs can be repeated.
				if (!simulate) {
					mItemSourceTexts[i] = null;
				}
				mItemTexts[i] = texts;
			} else if (!ENABLE_IMAGE_ICONS || mItemIcons[i] == null) {
				if (!ENABLE_VELRONO_ICONS || mItemSprites[i] == null) {
					itemHeight = 0;
				}
			}
			
			if (mScreenType == SCREEN_TYPE_TEXT && texts == null) {
				itemWidth += iconWidth;
			}
			
			if (!simulate) {
				// In real layouts settings span the item area, so drawSwitch and drawSlider place
				// their value part at its right edge.
				if (mItemTypes[i] == ITEM_TYPE_SWITCH || mItemTypes[i] == ITEM_TYPE_SLIDER) {
					itemWidth = mItemAreaWidth;
				}
			}
			
			// Every visible selection row gets the shared row height.
			if (mScreenType == SCREEN_TYPE_SELECTION && itemHeight > 0) {
				itemHeight = mSelectionItemHeight;
			}
			
			mItemBounds[(i << 2) + BOUNDS_WIDTH] = itemWidth;
			mItemBounds[(i << 2) + BOUNDS_HEIGHT] = itemHeight;
		}
	}
	
	/// <summary>
	/// Compact columns take their widest cell plus borders; weighted columns split what is left by
	/// percent, and rounding leftovers go to the last column. Row heights come from the tallest
	/// cell and are rounded up to whole text lines. A simulated run then works out the width the
	/// table would prefer.
	/// </summary>
	private void calculateTableItemLayout(int index, bool simulate) {
		int itemXMargin = ITEM_X_MARGIN;
		if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT) {
			itemXMargin = mItemMargins[index];
		}
		
		int tableWidth = mItemAreaWidth - (itemXMargin << 1);
		int tableHeight = 0;
		
		int[] columnWeights = mTableItemColumnWeights[index];
		int columnCount = columnWeights.Length;
		
		int cellCount = 0;
		if (mTableItemSourceTexts[index] != null) {
			cellCount = mTableItemSourceTexts[index].Length;
		} else if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null) {
			cellCount = mTableItemIcons[index].Length;
		} else if (ENABLE_VELRONO_ICONS && mTableItemSprites[index] != null) {
			cellCount = mTableItemSprites[index].Length;
		}
		int rowCount = cellCount / columnCount;
		
		int[] columnWidths = new int[columnCount];
		int[] rowHeights = new int[rowCount];
		string[][] cellTexts = new string[cellCount][];
		mTableItemColumnWidths[index] = columnWidths;
		mTableItemRowHeights[index] = rowHeights;
		mTableItemTexts[index] = cellTexts;
		
		int remainingWidth = tableWidth;
		
		// compact columns take the width of their widest cell
		for (int column = 0; column < columnCount; column++) {
			if (columnWeights[column] == TABLE_COLUMN_WEIGHT_COMPACT) {
				int columnWidth = 0;
				for (int cell = column; cell < cellCount; cell += columnCount) {
					if (mTableItemSourceTexts[index] != null && mTableItemSourceTexts[index][cell] != null) {
						string text = mTableItemSourceTexts[index][cell];
						int textWidth;
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							textWidth = mTextImageFont.stringWidth(text);
						} else {
							textWidth = mTextFont.stringWidth(text);
						}
						columnWidth = System.Math.Max(columnWidth, textWidth);
						// Compact text cells stay on one line.
						cellTexts[cell] = new string[] {text};
					}
					if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null && mTableItemIcons[index][cell] != null) {
						Image icon = mTableItemIcons[index][cell];
						columnWidth = System.Math.Max(columnWidth, icon.Width);
					}
					if (ENABLE_VELRONO_ICONS && mTableItemSprites[index] != null && mTableItemSprites[index][cell] != null) {
						SpriteObject sprite = mTableItemSprites[index][cell];
						columnWidth = System.Math.Max(columnWidth, sprite.Width);
					}
				}
				columnWidth += TABLE_CELL_X_BORDER << 1;
				columnWidths[column] = columnWidth;
				remainingWidth -= columnWidth;
			}
		}
		
		// weighted columns share the remaining width in percent
		for (int column = 0; column < columnCount; column++) {
			if (columnWeights[column] != TABLE_COLUMN_WEIGHT_COMPACT) {
				// With a 160 pixel table and one 40 pixel compact column, two 50% columns get 120
				// * 50 / 100 = 60 each.
				columnWidths[column] = remainingWidth * columnWeights[column] / 100;
			}
		}
		
		remainingWidth = tableWidth;
		for (int column = 0; column < columnCount; column++) {
			remainingWidth -= columnWidths[column];
		}
		// Whatever rounding left over goes to the last column so the widths add up to the table
		// width.
		columnWidths[columnCount - 1] += remainingWidth;
		
		for (int row = 0, cell = 0; row < rowCount; row++) {
			int rowHeight = 0;
			for (int column = 0; column < columnCount; column++, cell++) {
				if (columnWeights[column] != TABLE_COLUMN_WEIGHT_COMPACT) {
					int cellTextWidth = columnWidths[column] - (TABLE_CELL_X_BORDER << 1);
					if (mTableItemSourceTexts[index] != null && mTableItemSourceTexts[index][cell] != null) {
						string text = mTableItemSourceTexts[index][cell];
						string[] lines;
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							lines = splitString(text, mTextImageFont, cellTextWidth);
						} else {
							lines = splitString(text, mTextFont, cellTextWidth);
						}
						mTableItemTexts[index][cell] = lines;
					}
				}
				
				// A cell's height comes from its sprite, else its icon, else its text lines.
				if (ENABLE_VELRONO_ICONS && mTableItemSprites[index] != null && mTableItemSprites[index][cell] != null) {
					rowHeight = System.Math.Max(rowHeight, mTableItemSprites[index][cell].Height);
				} else if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null && mTableItemIcons[index][cell] != null) {
					rowHeight = System.Math.Max(rowHeight, mTableItemIcons[index][cell].Height);
				} else if (mTableItemSourceTexts[index] != null && mTableItemSourceTexts[index][cell] != null) {
					rowHeight = System.Math.Max(rowHeight, mTableItemTexts[index][cell].Length * mTextFontHeight);
				}
			}
			// Row spacing is added and the row is rounded up to whole text lines: two 12 pixel
			// lines with 2 pixel spacing give 26, which becomes 28.
			rowHeight += TEXT_LINE_Y_MARGIN;
			rowHeight = ((rowHeight - 1) / (mTextFontHeight + TEXT_LINE_Y_MARGIN) + 1) * 
					(mTextFontHeight + TEXT_LINE_Y_MARGIN);
			rowHeights[row] = rowHeight;
			tableHeight += rowHeight;
		}
		
		// Finds the narrowest table in which each weighted column's content fits at its
		// percentage: 45 pixels at 30% needs (4500 + 29) / 30 = 150, rounded up.
		if (simulate) {
			int preferredWidth = 0;
			for (int column = 0; column < columnCount; column++) {
				if (columnWeights[column] != TABLE_COLUMN_WEIGHT_COMPACT) {
					int columnWidth = 0;
					for (int row = 0; row < rowCount; row++) {
						int cell = row * columnCount + column;
						if (ENABLE_VELRONO_ICONS && mTableItemSprites[index] != null && mTableItemSprites[index][cell] != null) {
							columnWidth = System.Math.Max(columnWidth, mTableItemSprites[index][cell].Width);
						} else if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null && mTableItemIcons[index][cell] != null) {
							columnWidth = System.Math.Max(columnWidth, mTableItemIcons[index][cell].Width);
						} else if (mTableItemTexts[index] != null && mTableItemTexts[index][cell] != null) {
							foreach (string line in mTableItemTexts[index][cell]) {
								int lineWidth;
								if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
									lineWidth = mTextImageFont.stringWidth(line);
								} else {
									lineWidth = mTextFont.stringWidth(line);
								}
								columnWidth = System.Math.Max(columnWidth, lineWidth);
							}
						}
					}
					columnWidth += TABLE_CELL_X_BORDER << 1;
					preferredWidth = System.Math.Max(preferredWidth, 
							(columnWidth * 100 + columnWeights[column] - 1) / columnWeights[column]);
				}
			}
			
			// Weighted widths are recalculated from the preferred width; compact widths stay, and
			// the leftover again goes to the last column.
			remainingWidth = preferredWidth;
			tableWidth = 0;
			for (int column = 0; column < columnCount; column++) {
				if (columnWeights[column] != TABLE_COLUMN_WEIGHT_COMPACT) {
					columnWidths[column] = preferredWidth * columnWeights[column] / 100;
					remainingWidth -= columnWidths[column];
				}
				tableWidth += columnWidths[column];
			}
			columnWidths[columnCount - 1] += remainingWidth;
			tableWidth += remainingWidth;
		}
		
		if (!simulate) {
			mTableItemSourceTexts[index] = null;
		}
		
		// Table width plus the item margins on both sides.
		mItemBounds[(index << 2) + BOUNDS_WIDTH] = tableWidth + (itemXMargin << 1);
		mItemBounds[(index << 2) + BOUNDS_HEIGHT] = tableHeight;
	}
	
	/// <summary>
	/// Animates the title sprite and advances the marquee or line cycling of the title being shown:
	/// the selected item's own title if it has one, otherwise the main title.
	/// </summary>
	private void updateTitleBar(int deltaTime) {
		if (ENABLE_VELRONO_ICONS && mTitleBarSprite != null) {
			mTitleBarSprite.logicUpdate(deltaTime);
		}
		
		string[] texts = null;
		if (mTitleBarText != null) {
			texts = mTitleBarText;
		}
		if (ENABLE_ITEM_SPECIFIC_TITLE_BARS && mItemTitleBarTexts != null && mSelectedIndex != INVALID_ITEM_INDEX) {
			string[] itemTitleBarTexts = mItemTitleBarTexts[mSelectedIndex];
			if (itemTitleBarTexts != null) {
				texts = itemTitleBarTexts;
			}
		}
		
		if (texts != null) {
			mTemporaryUpdateTimer = mTitleBarUpdateTimer;
			if (ENABLE_ITEM_SCROLLING) {
				mTemporaryScrollingOffset = mTitleBarScrollingOffset;
				mTemporaryScrollingDirection = mTitleBarScrollingDirection;
				
				int textWidth;
				if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
					textWidth = mTitleBarImageFont.stringWidth(texts[0]);
				} else {
					textWidth = mTitleBarFont.stringWidth(texts[0]);
				}
				updateHorizontalScrolling(deltaTime, textWidth, 
						mTitleBarTextAreaWidth - (ITEM_X_MARGIN << 1));
				
				mTitleBarScrollingOffset = mTemporaryScrollingOffset;
				mTitleBarScrollingDirection = mTemporaryScrollingDirection;
			} else {
				mTemporaryVisibleLine = mTitleBarVisibleLine;
				updateVisibleLine(deltaTime, texts.Length);
				mTitleBarVisibleLine = mTemporaryVisibleLine;
			}
			mTitleBarUpdateTimer = mTemporaryUpdateTimer;
		}
	}
	
	/// <summary>
	/// Animates all of the item's sprites, advances the selected item's marquee or line cycling,
	/// and advances the shared blink timer when this is the blinking item.
	/// </summary>
	private void updateItem(int index, int deltaTime) {
		if (ENABLE_VELRONO_ICONS) {
			if (mItemSprites[index] != null) {
				mItemSprites[index].logicUpdate(deltaTime);
			}
			if (mSwitchItemSprites != null && mSwitchItemSprites[index] != null) {
				mSwitchItemSprites[index].logicUpdate(deltaTime);
			}
			if (ENABLE_TABLE_ITEMS && mTableItemSprites != null && mTableItemSprites[index] != null) {
				for (int i = 0; i < mTableItemSprites[index].Length; i++) {
					SpriteObject sprite = mTableItemSprites[index][i];
					if (sprite != null) {
						sprite.logicUpdate(deltaTime);
					}
				}
			}
		}
		
		if (index == mSelectedIndex && mItemTexts[index] != null) {
			mTemporaryUpdateTimer = mSelectedItemUpdateTimer;
			if (ENABLE_ITEM_SCROLLING) {
				string[] texts = mItemTexts[index];
				if (texts != null) {
					mTemporaryScrollingOffset = mSelectedItemScrollingOffset;
					mTemporaryScrollingDirection = mSelectedItemScrollingDirection;
					
					int textWidth;
					if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
						textWidth = mSelectionImageFont.stringWidth(texts[0]);
					} else {
						textWidth = mSelectionFont.stringWidth(texts[0]);
					}
					
					int itemXMargin = ITEM_X_MARGIN;
					if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT) {
						itemXMargin = mItemMargins[index];
					}
					updateHorizontalScrolling(deltaTime, textWidth, 
							mItemTextAreaWidths[index] - (itemXMargin << 1));
					
					mSelectedItemScrollingOffset = mTemporaryScrollingOffset;
					mSelectedItemScrollingDirection = mTemporaryScrollingDirection;
				}
			} else {
				mTemporaryVisibleLine = mSelectedItemVisibleLine;
				updateVisibleLine(deltaTime, mItemTexts[index].Length);
				mSelectedItemVisibleLine = mTemporaryVisibleLine;
			}
			mSelectedItemUpdateTimer = mTemporaryUpdateTimer;
		}
		
		if (index == mBlinkingItem) {
			smBlinkingTimer += deltaTime;
		}
	}
	
	/// <summary>
	/// Bounces the offset one pixel per 40 ms between -25 and the overflow + 25. drawItemText
	/// treats negative offsets as 0 and caps offsets at the overflow, so each end pauses for about
	/// 25 * 40 = 1000 ms. Text 150 pixels wide in a 100 pixel area moves between -25 and 75.
	/// </summary>
	private void updateHorizontalScrolling(int deltaTime, int textWidth, int maxVisibleWidth) {
		int maxOffset = textWidth - maxVisibleWidth;
		if (maxOffset <= 0) {
			mTemporaryScrollingOffset = 0;
			return;
		}
		
		// pause at both ends of the text
		int turnoverSpace = 25;
		int minOffset = -turnoverSpace;
		maxOffset += turnoverSpace;
		
		mTemporaryUpdateTimer -= deltaTime;
		// A long frame can move several pixels; the timer is topped up per pixel.
		while (mTemporaryUpdateTimer < 0) {
			if (mTemporaryScrollingDirection == SCROLLING_DIRECTION_RIGHT) {
				mTemporaryScrollingOffset++;
			} else {
				mTemporaryScrollingOffset--;
			}
			
			if (mTemporaryScrollingOffset > maxOffset) {
				mTemporaryScrollingOffset = maxOffset;
				mTemporaryScrollingDirection = SCROLLING_DIRECTION_LEFT;
			} else if (mTemporaryScrollingOffset < minOffset) {
				mTemporaryScrollingOffset = minOffset;
				mTemporaryScrollingDirection = SCROLLING_DIRECTION_RIGHT;
			}
			mTemporaryUpdateTimer += HORIZONTAL_SCROLLING_DELAY;
		}
	}
	
	/// <summary>
	/// Advances at most one line per call and wraps to the first line after the last.
	/// </summary>
	private void updateVisibleLine(int deltaTime, int lineCount) {
		mTemporaryUpdateTimer -= deltaTime;
		if (mTemporaryUpdateTimer < 0) {
			mTemporaryVisibleLine++;
			if (mTemporaryVisibleLine >= lineCount) {
				mTemporaryVisibleLine = 0;
			}
			mTemporaryUpdateTimer += LINE_VISIBLE_TIME;
		}
	}
	
	private void drawTitleBarBackground(Graphics g, int x, int y, int width, int height) {
		drawGradientRect(g, x, y, width, height, mTitleBarBackgroundColor, 
				mTitleBarBackgroundGradientColor, TITLE_BAR_GRADIENT_SLIDE_HEIGHT);
	}
	
	/// <summary>
	/// The whole background comes from VisualEngine; the caller's clip limits it to the content
	/// area.
	/// </summary>
	private void drawBackground(Graphics g, int x, int y, int width, int height) {
		VisualEngine.drawMenuBackground(g);
	}
	
	/// <summary>
	/// A 4 pixel frame: black outlines inset by 0, 1 and 3 pixels, and the background colour at 2
	/// pixels.
	/// </summary>
	private void drawBorders(Graphics g, int x, int y, int width, int height) {
		int clipX = g.getClipX();
		int clipY = g.getClipY();
		int clipWidth = g.getClipWidth();
		int clipHeight = g.getClipHeight();
		
		iWrapper.setClip(x, y, width, height);
		
		g.setColor(0x000000);
		g.drawRect(x, y, width - 1, height - 1);
		g.drawRect(x + 1, y + 1, width - 3, height - 3);
		g.drawRect(x + 3, y + 3, width - 7, height - 7);
		
		g.setColor(mBackgroundColor);
		g.drawRect(x + 2, y + 2, width - 5, height - 5);
		
		iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
	}
	
	private void drawTitleBar(Graphics g, int x, int y, int height) {
		int textAreaWidth = mTitleBarTextAreaWidth;
		int imageAreaWidth = mTitleBarImageAreaWidth;
		
		if (ENABLE_VELRONO_ICONS || ENABLE_IMAGE_ICONS) {
			drawItemIcon(g, ITEM_INDEX_TITLE_BAR, x, y, imageAreaWidth, height);
		}
		drawItemText(g, ITEM_INDEX_TITLE_BAR, x + imageAreaWidth, y, textAreaWidth, height);
	}
	
	/// <summary>
	/// Draws one item at absolute x and y; screenX is the menu's x, used for the full-width
	/// selection highlight and input box. Paged text is clipped to the current page, the selection
	/// is highlighted, then the icon, text and setting or input parts are drawn.
	/// </summary>
	private void drawItem(Graphics g, int index, int x, int y, int width, int height, int screenX) {
		int itemXMargin = ITEM_X_MARGIN;
		if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT) {
			itemXMargin = mItemMargins[index];
		}
		
		// In paged mode the clip is cut at the next page start so the following page's lines do
		// not show.
		if (!ENABLE_SMOOTH_TEXT_SCROLLING && mScreenType == SCREEN_TYPE_TEXT) {
			// limit drawing to the current page
			int clipX = g.getClipX();
			int clipY = g.getClipY();
			int clipWidth = g.getClipWidth();
			int clipHeight = g.getClipHeight();
			
			int itemY = y + mVerticalScrollingOffset;
			int pageEnd = mScrollingAreaHeight;
			if (mCurrentPage < mPageBreaks.Length - 1) {
				pageEnd = mPageBreaks[mCurrentPage + 1];
			}
			pageEnd -= itemY - y;
			
			int pageClipHeight = System.Math.Min(clipHeight, pageEnd);
			iWrapper.setClip(clipX, clipY, clipWidth, pageClipHeight);
		}
		
		int textAreaWidth = mItemTextAreaWidths[index];
		int imageAreaWidth = mItemImageAreaWidths[index];
		// On text screens the icon sits in the corner and drawItemText indents the lines beside
		// it, so the text starts at the item's x.
		if (mScreenType == SCREEN_TYPE_TEXT && textAreaWidth > 0) {
			imageAreaWidth = 0;
		}
		
		// Fades from white to the selection colour over SELECTION_CHANGE_TIME. Halfway, at 200 ms,
		// a zero red channel is (255 - 0) * 200 / 400 = 127.
		if (index == mSelectedIndex && mScreenType == SCREEN_TYPE_SELECTION) {
			// fade the selection color in after a selection change
			int red = mSelectedItemBackgroundColor >> 16;
			int green = (mSelectedItemBackgroundColor & 0xFF00) >> 8;
			int blue = mSelectedItemBackgroundColor & 0xFF;
			
			int fadeTime = SELECTION_CHANGE_TIME - mSelectionChangedTimer;
			red = (255 - red) * fadeTime / SELECTION_CHANGE_TIME + red;
			green = (255 - green) * fadeTime / SELECTION_CHANGE_TIME + green;
			blue = (255 - blue) * fadeTime / SELECTION_CHANGE_TIME + blue;
			
			red <<= 16;
			green <<= 8;
			int color = red | green | blue;
			
			// Three fills leave the four corner pixels out, rounding the highlight slightly.
			iWrapper.fillRect(screenX + mItemAreaX + 1, y, mItemAreaWidth - 2, 1, color);
			iWrapper.fillRect(screenX + mItemAreaX, y + 1, mItemAreaWidth, height - 2, color);
			iWrapper.fillRect(screenX + mItemAreaX + 1, y + height - 1, mItemAreaWidth - 2, 1, color);
		}
		
		if (ENABLE_INPUT_ITEMS && mItemTypes[index] == ITEM_TYPE_INPUT_BOX) {
			// The input box is drawn below the row, so icon and text are centred in the row above
			// it.
			height -= mInputBoxHeight;
		}
		
		if (ENABLE_TABLE_ITEMS && mItemTypes[index] == ITEM_TYPE_TABLE) {
			drawTable(g, index, x, y, width, height);
			return;
		}
		
		// During the first 1500 ms of each cycle the text shows 300 ms out of every 500; items
		// that are not blinking always show.
		int blinkTime = smBlinkingTimer % BLINKING_DURATION;
		bool textVisible = blinkTime >= TEXT_INVISIBLE_DURATION || blinkTime % 500 < 300;
		if (mBlinkingItem != index || textVisible) {
			if (ENABLE_VELRONO_ICONS || ENABLE_IMAGE_ICONS) {
				drawItemIcon(g, index, x, y, mItemImageAreaWidths[index], height);
			}
			drawItemText(g, index, x + imageAreaWidth, y, textAreaWidth, height);
		}
		
		if (mItemTypes[index] == ITEM_TYPE_SWITCH) {
			drawSwitch(g, index, x, y, width, height);
		}
		
		if (ENABLE_SLIDER_ITEMS && mItemTypes[index] == ITEM_TYPE_SLIDER) {
			drawSlider(g, index, x, y, width, height);
		}
		
		if (ENABLE_INPUT_ITEMS && mItemTypes[index] == ITEM_TYPE_INPUT_BOX) {
			int inputX = screenX + mItemAreaX;
			int inputY = y + height;
			int inputWidth = mItemAreaWidth - (itemXMargin << 1);
			int inputHeight = mInputBoxHeight - ITEM_Y_MARGIN;
			drawInput(g, index, inputX, inputY, inputWidth, inputHeight);
		}
	}
	
	/// <summary>
	/// Picks the icon: title bars and text screens use index 0, selection rows use selected, not
	/// selected or locked, and a setting with value 0 uses SETTING_OFF. Sprites switch to the
	/// animation with the same index.
	/// </summary>
	private void drawItemIcon(Graphics g, int index, int x, int y, int width, int height) {
		bool isTitleBar = index == ITEM_INDEX_TITLE_BAR;
		
		int iconIndex;
		if (isTitleBar || mScreenType == SCREEN_TYPE_TEXT) {
			iconIndex = ITEM_ICON_INDEX_NOT_SELECTED;
		} else {
			if (mItemStates[index] == ITEM_STATE_NORMAL) {
				if (mSelectedIndex == index) {
					iconIndex = ITEM_ICON_INDEX_SELECTED;
				} else {
					iconIndex = ITEM_ICON_INDEX_NOT_SELECTED;
				}
			} else {
				iconIndex = ITEM_ICON_INDEX_LOCKED;
			}
			
			if (mItemTypes[index] == ITEM_TYPE_SWITCH || mItemTypes[index] == ITEM_TYPE_SLIDER) {
				if (mSettingItemValues[index] == 0) {
					iconIndex = ITEM_ICON_INDEX_SETTING_OFF;
				}
			}
		}
		
		if (ENABLE_IMAGE_ICONS) {
			Image icon = null;
			if (isTitleBar) {
				icon = mTitleBarImage;
			} else if (mItemIcons[index] != null) {
				icon = mItemIcons[index][iconIndex];
			}
			
			if (icon != null) {
				int iconX = x + ((width - icon.Width) >> 1);
				int iconY = y;
				if (isTitleBar || mScreenType == SCREEN_TYPE_SELECTION) {
					iconY += (height - icon.Height) >> 1;
				} else if (mItemTexts[index] != null && mItemTexts[index].Length > mItemCornerRows[index]) {
					int cornerHeight = mItemCornerRows[index] * (mTextFontHeight + TEXT_LINE_Y_MARGIN) - 
							TEXT_LINE_Y_MARGIN;
					if (icon.Height > cornerHeight) {
						cornerHeight += TEXT_LINE_Y_MARGIN;
					}
					iconY += (cornerHeight - icon.Height) >> 1;
				}
				g.drawImage(icon, iconX, iconY, Graphics.TOP | Graphics.LEFT);
			}
		}
		
		if (ENABLE_VELRONO_ICONS) {
			SpriteObject sprite;
			if (isTitleBar) {
				sprite = mTitleBarSprite;
			} else {
				sprite = mItemSprites[index];
			}
			
			if (sprite != null) {
				// The animation is set only when it changes, so it is not restarted every frame.
				if (iconIndex != sprite.CurrentAnimationIndex) {
					sprite.setAnimation(iconIndex, -1, true);
				}
				
				int spriteX = x + ((width - sprite.Width) >> 1);
				int spriteY = y;
				if (isTitleBar || mScreenType == SCREEN_TYPE_SELECTION) {
					spriteY += (height - sprite.Height) >> 1;
				} else if (mItemTexts[index] != null && mItemTexts[index].Length > mItemCornerRows[index]) {
					int cornerHeight = mItemCornerRows[index] * (mTextFontHeight + TEXT_LINE_Y_MARGIN) - 
							TEXT_LINE_Y_MARGIN;
					if (sprite.Height > cornerHeight) {
						cornerHeight += TEXT_LINE_Y_MARGIN;
					}
					spriteY += (cornerHeight - sprite.Height) >> 1;
				}
				sprite.draw(g, spriteX + sprite.PivotX, spriteY + sprite.PivotY);
			}
		}
	}
	
	/// <summary>
	/// Draws an item's or the title's text. Text-screen items draw every line in the clip; other
	/// texts draw one line, centred vertically, as a marquee or as the current line of the cycle.
	/// </summary>
	private void drawItemText(Graphics g, int index, int x, int y, int width, int height) {
		int itemXMargin = ITEM_X_MARGIN;
		
		string[] texts;
		if (index == ITEM_INDEX_TITLE_BAR) {
			texts = mTitleBarText;
			if (ENABLE_ITEM_SPECIFIC_TITLE_BARS && mItemTitleBarTexts != null && mSelectedIndex != INVALID_ITEM_INDEX) {
				string[] itemTitleBarTexts = mItemTitleBarTexts[mSelectedIndex];
				if (itemTitleBarTexts != null) {
					texts = itemTitleBarTexts;
				}
			}
		} else {
			if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT) {
				itemXMargin = mItemMargins[index];
			}
			texts = mItemTexts[index];
		}
		
		if (texts == null) {
			return;
		}
		
		int textX = x + itemXMargin;
		int textY;
		int fontHeight;
		evdelix.javax.microedition.lcdui.Font font = null;
		ImageFont imageFont = null;
		
		if (ENABLE_TITLE_BARS && index == ITEM_INDEX_TITLE_BAR) {
			fontHeight = mTitleBarFontHeight;
			if (!ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				font = mTitleBarFont;
				g.setFont(font);
			} else {
				imageFont = mTitleBarImageFont;
			}
		} else if (mScreenType == SCREEN_TYPE_SELECTION) {
			fontHeight = mSelectionFontHeight;
			if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				imageFont = mSelectionImageFont;
			} else {
				font = mSelectionFont;
				g.setFont(font);
			}
		} else {
			fontHeight = mTextFontHeight;
			if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				imageFont = mTextImageFont;
			} else {
				font = mTextFont;
				g.setFont(font);
			}
		}
		
		// Colours apply only with system fonts: black for the selection and title, mTextColor for
		// normal items, grey for locked ones.
		if (!ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			if (index == mSelectedIndex) {
				g.setColor(0x000000);
			} else if (index == ITEM_INDEX_TITLE_BAR) {
				g.setColor(0x000000);
			} else if (mItemStates[index] == ITEM_STATE_NORMAL) {
				g.setColor(mTextColor);
			} else if (mItemStates[index] == ITEM_STATE_LOCKED) {
				g.setColor(0x7F7F7F);
			}
		}
		
		if (index != ITEM_INDEX_TITLE_BAR && mScreenType == SCREEN_TYPE_TEXT) {
			// draw only the lines inside the clipping area
			int lineHeight = fontHeight + TEXT_LINE_Y_MARGIN;
			textY = y;
			int clipY = g.getClipY();
			int clipHeight = g.getClipHeight();
			
			int firstLine = 0;
			if (textY < clipY) {
				firstLine = (clipY - textY) / lineHeight;
			}
			int remainingHeight = clipY + clipHeight - (textY + firstLine * lineHeight);
			int visibleLines = remainingHeight == 0 ? 0 : (remainingHeight - 1) / lineHeight + 1;
			int lastLine = System.Math.Min(firstLine + visibleLines, mItemTexts[index].Length);
			
			int cornerWidth = 0;
			int cornerRows = 0;
			if (mScreenType == SCREEN_TYPE_TEXT) {
				cornerWidth = mItemImageAreaWidths[index];
				cornerRows = mItemCornerRows[index];
			}
			
			for (int i = firstLine; i < lastLine; i++) {
				string line = mItemTexts[index][i];
				int lineX = textX;
				int lineY = textY + lineHeight * i;
				
				// Lines beside the icon move right by its area and are never centred; later lines
				// can be centred.
				if (i < cornerRows) {
					lineX += cornerWidth;
				} else {
					bool hasAlignment = ENABLE_EXTENDED_ITEM_PARAMETERS && mItemAlignments != null && 
							mItemAlignments[index] != EXTENDED_PARAMETER_DEFAULT;
					if ((hasAlignment && (mItemAlignments[index] & ALIGNMENT_HORIZONTAL_CENTERED) != 0) ||
							(!hasAlignment && (mItemAlignment & ALIGNMENT_HORIZONTAL_CENTERED) != 0)) {
						int lineWidth;
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							lineWidth = imageFont.stringWidth(line);
						} else {
							lineWidth = font.stringWidth(line);
						}
						lineX += ((width - lineWidth) >> 1) - itemXMargin;
					}
				}
				
				if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
					imageFont.drawString(g, line, lineX, lineY, Graphics.TOP | Graphics.LEFT);
				} else {
					g.drawString(line, lineX, lineY, Graphics.TOP | Graphics.LEFT);
				}
			}
			return;
		}
		
		textY = y + ((height - fontHeight) >> 1);
		
		if (ENABLE_ITEM_SCROLLING) {
			int textWidth;
			if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				textWidth = imageFont.stringWidth(texts[0]);
			} else {
				textWidth = font.stringWidth(texts[0]);
			}
			// The marquee clip and offset are applied only when the first line is wider than the
			// area inside the margins.
			bool fitsIntoArea = textWidth <= width - itemXMargin * 2;
			
			int clipX = g.getClipX();
			int clipY = g.getClipY();
			int clipWidth = g.getClipWidth();
			int clipHeight = g.getClipHeight();
			
			// Clips to the text area inside the margins and shifts the text left by the marquee
			// offset, which is capped at the overflow.
			if (!fitsIntoArea) {
				int clipMaxX = clipX + clipWidth;
				int clipMaxY = clipY + clipHeight;
				int newClipX = System.Math.Max(clipX, textX);
				int newClipY = System.Math.Max(clipY, y);
				int newClipMaxX = System.Math.Max(newClipX, 
						System.Math.Min(clipMaxX, textX + (width - itemXMargin * 2)));
				int newClipMaxY = System.Math.Max(newClipY, System.Math.Min(clipMaxY, y + height));
				iWrapper.setClip(newClipX, newClipY, newClipMaxX - newClipX, newClipMaxY - newClipY);
				
				if (index == ITEM_INDEX_TITLE_BAR) {
					if (mTitleBarScrollingOffset >= 0) {
						int maxOffset = textWidth - (mTitleBarTextAreaWidth - (itemXMargin << 1));
						textX -= System.Math.Min(maxOffset, mTitleBarScrollingOffset);
					}
				} else if (index == mSelectedIndex && mSelectedItemScrollingOffset >= 0) {
					int maxOffset = textWidth - (mItemTextAreaWidths[index] - (itemXMargin << 1));
					textX -= System.Math.Min(maxOffset, mSelectedItemScrollingOffset);
				}
			}
			
			if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				imageFont.drawString(g, texts[0], textX, textY, Graphics.TOP | Graphics.LEFT);
			} else {
				g.drawString(texts[0], textX, textY, Graphics.TOP | Graphics.LEFT);
			}
			
			iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
			return;
		}
		
		int visibleLine = 0;
		if (index == ITEM_INDEX_TITLE_BAR) {
			visibleLine = mTitleBarVisibleLine;
		} else if (index == mSelectedIndex) {
			visibleLine = mSelectedItemVisibleLine;
		}
		
		if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			imageFont.drawString(g, texts[visibleLine], textX, textY, Graphics.TOP | Graphics.LEFT);
		} else {
			g.drawString(texts[visibleLine], textX, textY, Graphics.TOP | Graphics.LEFT);
		}
	}
	
	/// <summary>
	/// Draws bars 1 to maxValue with heights rising up to the font height, white when the value
	/// reaches them and black otherwise; with maxValue 4 and a 12 pixel font the heights are 3, 6,
	/// 9 and 12.
	/// </summary>
	private void drawSlider(Graphics g, int index, int x, int y, int width, int height) {
		if (ENABLE_SLIDER_ITEMS) {
			int itemXMargin = ITEM_X_MARGIN;
			if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT) {
				itemXMargin = mItemMargins[index];
			}
			
			int textAreaWidth = mSettingItemTextAreaWidths[index];
			int imageAreaWidth = mSettingItemImageAreaWidths[index];
			// The value part is right-aligned in the item, which a real layout makes as wide as
			// the item area.
			int sliderX = x + width - textAreaWidth - imageAreaWidth;
			
			int maxValue = mSettingItemValueCounts[index] - 1;
			int currentValue = mSettingItemValues[index];
			
			for (int i = 1; i <= maxValue; i++) {
				int sectionX = sliderX + (i - 1) * (SLIDER_SECTION_WIDTH + 1) + itemXMargin;
				int sectionBottom = y + ((height + mSelectionFontHeight) >> 1);
				int sectionHeight = mSelectionFontHeight * i / maxValue;
				
				int color;
				if (currentValue >= i) {
					color = 0xFFFFFF;
				} else {
					color = 0x000000;
				}
				iWrapper.fillRect(sectionX, sectionBottom - sectionHeight, SLIDER_SECTION_WIDTH, 
						sectionHeight, color);
			}
		}
	}
	
	/// <summary>
	/// Draws the current value's icon or sprite centred in the icon area at the item's right side,
	/// with its text after it.
	/// </summary>
	private void drawSwitch(Graphics g, int index, int x, int y, int width, int height) {
		int itemXMargin = ITEM_X_MARGIN;
		if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT) {
			itemXMargin = mItemMargins[index];
		}
		
		int textAreaWidth = mSettingItemTextAreaWidths[index];
		int imageAreaWidth = mSettingItemImageAreaWidths[index];
		int switchX = x + width - textAreaWidth - imageAreaWidth;
		
		int currentValue = mSettingItemValues[index];
		
		if (ENABLE_IMAGE_ICONS && mSwitchItemIcons[index] != null) {
			Image icon = mSwitchItemIcons[index][currentValue];
			if (icon != null) {
				g.drawImage(icon, switchX + (imageAreaWidth >> 1), y + (height >> 1), 
						Graphics.HCENTER | Graphics.VCENTER);
			}
		}
		
		if (ENABLE_VELRONO_ICONS && mSwitchItemSprites[index] != null) {
			SpriteObject sprite = mSwitchItemSprites[index];
			if (currentValue != sprite.CurrentAnimationIndex) {
				sprite.setAnimation(currentValue, -1, true);
			}
			sprite.draw(g, switchX + sprite.PivotX + ((imageAreaWidth - sprite.Width) >> 1),
					y + sprite.PivotY + ((height - sprite.Height) >> 1));
		}
		
		if (mSwitchItemTexts[index] != null) {
			string text = mSwitchItemTexts[index][currentValue];
			if (text != null) {
				int textX = switchX + imageAreaWidth + itemXMargin;
				int textY = y + ((height - mSelectionFontHeight) >> 1);
				if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
					mSelectionImageFont.drawString(g, text, textX, textY, Graphics.TOP | Graphics.LEFT);
				} else {
					g.setFont(mSelectionFont);
					g.drawString(text, textX, textY, Graphics.TOP | Graphics.LEFT);
				}
			}
		}
	}
	
	/// <summary>
	/// Draws a framed input box whose colours show editing, copies the text into mInputChars, and
	/// draws it with a '+' prefix for integer mappings. Text wider than the box scrolls to keep the
	/// cursor near the middle. The cursor blinks during the last 500 ms of each second, unless a
	/// multi-tap is pending or the text is full.
	/// </summary>
	private void drawInput(Graphics g, int index, int x, int y, int width, int height) {
		if (ENABLE_INPUT_ITEMS) {
			x += ITEM_X_MARGIN;
			
			int outerBorderColor;
			int innerBorderColor;
			int backgroundColor;
			int textColor;
			if (mInputEditing && mSelectedIndex == index) {
				outerBorderColor = 0xA40200;
				innerBorderColor = 0xFF8A00;
				backgroundColor = 0xFFFFFF;
				textColor = 0x8F0200;
			} else {
				outerBorderColor = 0xFFFFFF;
				innerBorderColor = 0x333333;
				backgroundColor = 0xB2B2B2;
				textColor = 0x420100;
			}
			
			g.setColor(outerBorderColor);
			g.drawRect(x, y, width - 1, height - 1);
			g.setColor(innerBorderColor);
			g.drawRect(x + 1, y + 1, width - 3, height - 3);
			iWrapper.fillRect(x + 2, y + 2, width - 4, height - 4, backgroundColor);
			
			if (!ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				g.setColor(textColor);
			}
			
			bool cursorVisible = mInputCursorBlinkTimer % INPUT_CURSOR_BLINK_DURATION > 500;
			
			int textX = x + 4;
			int textY = y + 3;
			int maxTextWidth = width - 8;
			if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				maxTextWidth -= mTextImageFont.EmptyStringWidth;
			}
			
			int length = mInputItemTexts[index].Length;
			// An empty text stores a terminating char so the buffer is never read uninitialised.
			if (length == 0) {
				mInputChars[0] = '\0';
			} else {
				for (int i = 0; i < length; i++) {
					mInputChars[i] = mInputItemTexts[index][i];
				}
			}
			
			int textWidth = 0;
			int cursorOffset = 0;
			if (mInputItemMappingTypes[index] == Toolkit.INPUT_MAPPING_INTEGER) {
				char prefix = '+';
				if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
					textWidth += mTextImageFont.charWidth(prefix);
				} else {
					textWidth += mTextFont.charWidth(prefix);
				}
			}
			for (int i = 0; i < length; i++) {
				if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
					textWidth += mTextImageFont.charWidth(mInputChars[i]);
				} else {
					textWidth += mTextFont.charWidth(mInputChars[i]);
				}
				// Pixel position of the end of the character before the cursor.
				if (i == mInputTextPosition - 1) {
					cursorOffset = textWidth;
				}
			}
			if (mInputEditing && index == mSelectedIndex) {
				textWidth += 2;
			}
			
			bool fitsIntoBox = textWidth <= maxTextWidth;
			
			int clipX = g.getClipX();
			int clipY = g.getClipY();
			int clipWidth = g.getClipWidth();
			int clipHeight = g.getClipHeight();
			
			if (!fitsIntoBox) {
				int clipMaxX = clipX + clipWidth;
				int newClipX = System.Math.Max(clipX, textX);
				int newClipMaxX = System.Math.Max(newClipX, System.Math.Min(clipMaxX, textX + maxTextWidth));
				iWrapper.setClip(newClipX, clipY, newClipMaxX - newClipX, clipHeight);
				
				if (mInputEditing && index == mSelectedIndex) {
					// keep the cursor in the middle of the box
					int scrollOffset = cursorOffset + (maxTextWidth >> 1) - maxTextWidth;
					scrollOffset = System.Math.Max(System.Math.Min(scrollOffset, textWidth - maxTextWidth), 0);
					textX -= scrollOffset;
				}
			}
			
			if (mInputItemMappingTypes[index] == Toolkit.INPUT_MAPPING_INTEGER) {
				char prefix = '+';
				if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
					mTextImageFont.drawChar(g, prefix, textX, textY, Graphics.TOP | Graphics.LEFT);
					textX += mTextImageFont.charWidth(prefix);
				} else {
					g.drawChar(prefix, textX, textY, Graphics.TOP | Graphics.LEFT);
					textX += mTextFont.charWidth(prefix);
				}
			}
			
			if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
				int charX = textX;
				for (int i = 0; i < length; i++) {
					mTextImageFont.drawChar(g, mInputChars[i], charX, textY, Graphics.TOP | Graphics.LEFT);
					charX += mTextImageFont.charWidth(mInputChars[i]);
				}
			} else {
				g.drawChars(mInputChars, 0, mInputItemTexts[index].Length, textX, textY, 
						Graphics.TOP | Graphics.LEFT);
			}
			
			if (mInputEditing && index == mSelectedIndex) {
				if (cursorVisible && mInputKeyVariationTimer <= 0 && 
						mInputTextPosition < mInputItemTexts[index].Capacity) {
					// The cursor x is the text start, already past any prefix, plus the widths of
					// the characters before the cursor.
					for (int i = 0; i < mInputTextPosition; i++) {
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							textX += mTextImageFont.charWidth(mInputChars[i]);
						} else {
							textX += mTextFont.charWidth(mInputChars[i]);
						}
					}
					g.fillRect(textX, textY, 2, height - 6);
				}
			}
			
			iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
		}
	}
	
	/// <summary>
	/// Draws cells row by row; each cell shows its sprite, else its icon, else its text lines,
	/// placed by its column's alignment flags inside the cell borders.
	/// </summary>
	private void drawTable(Graphics g, int index, int x, int y, int width, int height) {
		int itemXMargin = ITEM_X_MARGIN;
		if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT) {
			itemXMargin = mItemMargins[index];
		}
		
		int[] columnWidths = mTableItemColumnWidths[index];
		int[] rowHeights = mTableItemRowHeights[index];
		int[] columnAlignments = mTableItemColumnAlignments[index];
		int columnCount = columnWidths.Length;
		int rowCount = rowHeights.Length;
		
		if (!ENABLE_IMAGE_FONT_IMPLEMENTATION) {
			g.setFont(mTextFont);
		}
		g.setColor(0x000000);
		
		int rowY = y;
		for (int row = 0, cell = 0; row < rowCount; row++) {
			// Row spacing stays empty below each cell.
			int cellHeight = rowHeights[row] - TEXT_LINE_Y_MARGIN;
			int columnX = x + itemXMargin;
			
			for (int column = 0; column < columnCount; column++, cell++) {
				int cellWidth = columnWidths[column] - (TABLE_CELL_X_BORDER << 1);
				int alignment = columnAlignments[column];
				int cellX = columnX + TABLE_CELL_X_BORDER;
				int cellY = rowY;
				
				if (ENABLE_VELRONO_ICONS && mTableItemSprites[index] != null && mTableItemSprites[index][cell] != null) {
					SpriteObject sprite = mTableItemSprites[index][cell];
					if ((alignment & ALIGNMENT_HORIZONTAL_CENTERED) != 0) {
						cellX += (cellWidth - sprite.Width) >> 1;
					} else if ((alignment & ALIGNMENT_RIGHT) != 0) {
						cellX += cellWidth - sprite.Width;
					}
					if ((alignment & ALIGNMENT_VERTICAL_CENTERED) != 0) {
						cellY += (cellHeight - sprite.Height) >> 1;
					} else if ((alignment & ALIGNMENT_BOTTOM) != 0) {
						cellY += cellHeight - sprite.Height;
					}
					sprite.draw(g, cellX + sprite.PivotX, cellY + sprite.PivotY);
				} else if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null && mTableItemIcons[index][cell] != null) {
					Image icon = mTableItemIcons[index][cell];
					if ((alignment & ALIGNMENT_HORIZONTAL_CENTERED) != 0) {
						cellX += (cellWidth - icon.Width) >> 1;
					} else if ((alignment & ALIGNMENT_RIGHT) != 0) {
						cellX += cellWidth - icon.Width;
					}
					if ((alignment & ALIGNMENT_VERTICAL_CENTERED) != 0) {
						cellY += (cellHeight - icon.Height) >> 1;
					} else if ((alignment & ALIGNMENT_BOTTOM) != 0) {
						cellY += cellHeight - icon.Height;
					}
					g.drawImage(icon, cellX, cellY, Graphics.TOP | Graphics.LEFT);
				} else if (mTableItemTexts[index] != null && mTableItemTexts[index][cell] != null) {
					string[] lines = mTableItemTexts[index][cell];
					int textHeight = lines.Length * mTextFontHeight;
					if ((alignment & ALIGNMENT_VERTICAL_CENTERED) != 0) {
						cellY += (cellHeight - textHeight) >> 1;
					} else if ((alignment & ALIGNMENT_BOTTOM) != 0) {
						cellY += cellHeight - textHeight;
					}
					
					int lineY = cellY;
					for (int i = 0; i < lines.Length; i++) {
						string line = lines[i];
						int lineX = cellX;
						if ((alignment & (ALIGNMENT_HORIZONTAL_CENTERED | ALIGNMENT_RIGHT)) != 0) {
							int lineWidth;
							if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
								lineWidth = mTextImageFont.stringWidth(line);
							} else {
								lineWidth = mTextFont.stringWidth(line);
							}
							if ((alignment & ALIGNMENT_HORIZONTAL_CENTERED) != 0) {
								lineX += (cellWidth - lineWidth) >> 1;
							} else if ((alignment & ALIGNMENT_RIGHT) != 0) {
								lineX += cellWidth - lineWidth;
							}
						}
						
						if (ENABLE_IMAGE_FONT_IMPLEMENTATION) {
							mTextImageFont.drawString(g, line, lineX, lineY, Graphics.TOP | Graphics.LEFT);
						} else {
							g.drawString(line, lineX, lineY, Graphics.TOP | Graphics.LEFT);
						}
						lineY += mTextFontHeight;
					}
				}
				
				columnX += columnWidths[column];
			}
			rowY += rowHeights[row];
		}
	}
	
	/// <summary>
	/// Draws the selected child menu inside the item area, then, with several children, the left
	/// and right arrows centred vertically in the spaces beside it.
	/// </summary>
	private void drawSubMenus(Graphics g, int x, int y) {
		if (ENABLE_SUB_MENUS) {
			if (mSelectedIndex != INVALID_ITEM_INDEX) {
				MenuObject subMenu = mSubMenus[mSelectedIndex];
				iWrapper.setClip(x + mItemAreaX, y + mItemAreaY, mItemAreaWidth, mItemAreaHeight);
				subMenu.doDraw(g, x + mItemAreaX, y + mItemAreaY);
			}
			
			if (mHasSeveralSubMenus) {
				iWrapper.setClip(x + mItemAreaX - smScrollArrowLeftSpace, y + mItemAreaY, 
						mItemAreaWidth + smScrollArrowLeftSpace + smScrollArrowRightSpace, mItemAreaHeight);
				
				int leftArrowX = x + mItemAreaX - smScrollArrowLeftSpace + (smScrollArrowLeftSpace >> 1);
				int rightArrowX = x + mItemAreaX + mItemAreaWidth + smScrollArrowRightSpace - 
						smScrollArrowLeftSpace + (smScrollArrowLeftSpace >> 1);
				int arrowY = y + mItemAreaY + (mItemAreaHeight >> 1);
				
				int drawX = leftArrowX - (smScrollLeftAnimations.Width >> 1);
				int drawY = arrowY - (smScrollLeftAnimations.Height >> 1);
				smScrollLeftAnimations.draw(g, drawX + smScrollLeftAnimations.PivotX, 
						drawY + smScrollLeftAnimations.PivotY);
				
				drawX = rightArrowX - (smScrollRightAnimations.Width >> 1);
				drawY = arrowY - (smScrollRightAnimations.Height >> 1);
				smScrollRightAnimations.draw(g, drawX + smScrollRightAnimations.PivotX, 
						drawY + smScrollRightAnimations.PivotY);
			}
		}
	}

	/// <summary>
	/// Destroys every item, which frees item sprites and releases child menus, then frees the title
	/// sprite. The shared static arrow sprites are left alone.
	/// </summary>
	public virtual void releaseScreen() {
		if (mItemTypes != null) {
			for (int i = 0; i < mMaxItemCount; i++) {
				destroyItem(i);
			}
		}
		
		// free all loaded menu sprites
		if (ENABLE_VELRONO_ICONS) {
			if (mTitleBarSprite != null) {
				mTitleBarSprite.freeResources();
			}
		}
	}
	
	/// <summary>
	/// The body is empty, so calling it draws nothing.
	/// </summary>
	public virtual void drawLoadingScreen(Graphics g, string[] loadingText, int loadingPercentage) {
	}
}
