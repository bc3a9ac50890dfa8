/**
* This class manages the build options, allowing to select specific code
* branches to build, optimize and evaluate. In addition, a set of constant
* parameters have been included to adjust the size and aspect of the player's
* bars, the base responsiveness, the physics properties, the scoring system,
* among other parameters. Warning: after changing the options or the
* configurable parameters, remember to build the source code by going to Menu
* Project / Build All. You will need to generate a new Jad.
* This file is the full external-readable version, therefore some parameters
* will be displayed in grey and you will not be able to change them.
*
* Options marked with an [F] are Features that are visible/accesible in the
* final product.
*
* Options marked with an [I] are features that are there for special
* considerations of a project or may only apply to partners. Most of these
* options are there only what was thought could be re-usable in future
* circumstances e.g. Boss may sleep at certain times, but another project may
* not need that feature therefore we left it optional.
*
* Options marked with an [O] are just to be used by the WelbeTix Mobile Game
* Engine Developers to build the product or for internal use.
**/

public sealed class Statics
{
    public const bool ENABLE_VELRONO_ICONS = true;
    public const bool USE_VELMEVAN_LOGO = true;
    public const bool ENABLE_VELRONO_SCROLL_ARROWS = true;
#region /***** VISUAL OPTIONS *****/
    /* The enableTitleBars activates or deactivates the title bars and controls
	 * if the background color of the used title bars color will be used or
	 * not. true means the colors will be used, false means no titlebars
	 * will be displayed and the background will always be from the image
	 * (if images are used for backgrounds). [F]
	 **/
    public const bool ENABLE_TITLE_BARS = true;

    /* Enables support for tickertapes on side (separated by ENABLE_X!)
	 **/
    public const bool ENABLE_TICKER_TAPE = false;

    /* The enableIcons variable activates or deactivates the display of
	 * images in the menu items. true means the images will be used, false
	 * means the images will never be used. [F]
	 **/
    public const bool ENABLE_ICONS = true;

    /* The enableItemScroll variable activates or deactivates the automatic
	 * scrolling of items when the item is selected. true means the items
	 * will be scrolled and the select arrows will be displayed, false
	 * means the items will not be scrolled and the arrows will not be
	 * shown. [F]
	 **/
    public const bool ENABLE_ITEM_SCROLLING = true;

    /* The enableSmoothTextScroll variable activates or deactivates the
	 * smooth scrolling of the texts inside the selected menu item.
	 * i.e. when this is set, item scrolling is applied in normal pixel
	 * level. true means that it will be smoothly scrolled, false means
	 * that it will NOT be smoothly scrolled. [F]
	 **/
    public const bool ENABLE_SMOOTH_TEXT_SCROLLING = true;

    /* The enableTitleBarCustomBackground flag determinates whether the
	 * background images customized per each title bar are used or not,
	 * of course the enableTitleBars variable has to be set to true
	 * this time, so the titlebars appear in the first place. true means
	 * the images will be used, false means no titlebar-specific images
	 * will be used but the overall customizable background will be used
	 * instead. e.g. when enableTitleBarCustomBackground is set to true,
	 * different title bars will have different backgrounds, but when it
	 * is set to false all title bars will have the same background. [F]
	 **/
    public const bool ENABLE_CUSTOM_TITLE_BAR_BACKGROUND = false;

    /* The enableCustomBackground variable activates or deactivates the
	 * use of a custom background. true means the custom background will
	 * be used and false means the custom background will not be used. [F]
	 **/
    public const bool ENABLE_CUSTOM_BACKGROUND = true;

    /* The enableBackgroundGradient variable activates or deactivates the
	 * gradient on the background. true means the gradient will be used.
	 * false means the gradient will not be used. [F]
	 **/
    public const bool ENABLE_TITLE_BAR_GRADIENT = false;

    /* The enableBackgroundGradient variable activates or deactivates the
	 * use of the background gradient. true means the background gradient
	 * will be used and false means the background gradient will not be
	 * used. [F]
	 **/
    public const bool ENABLE_BACKGROUND_GRADIENT = true;

    /* The enableInputBox variable activates or deactivates the use of input
	 * boxes. true means the input boxes will be used and false means
	 * the input boxes will not be used. [F]
	 **/
    public const bool ENABLE_INPUT_ITEMS = true;

    /* The enableSliderItems variable activates or deactivates the use of
	 * items that are actually slider values. true means the slider items
	 * will be used and false means the slider items will not be used.
	 * [F]
	 **/
    public const bool ENABLE_SLIDER_ITEMS = true;

    /* The enableTableItems variable activates or deactivates the use of
	 * items that are actually cells of a table. true means the 2x2 items
	 * will be used and false means the 2x2 items will not be used. [F]
	 **/
    public const bool ENABLE_TABLE_ITEMS = true;

    /* The enableExtendedItemParameters variable activates or deactivates
	 * the use of menu items with extended parameters (basically 2x2
	 * tables, sliders, input boxes, etc.)
	 **/
    public const bool ENABLE_EXTENDED_ITEM_PARAMETERS = false;

    /* The TEXT_LINE_Y_MARGIN defines the ALLOWED offset in the y axis for
	 * texts in the menu and/or description text. This is to prevent some
	 * text lines from being rendered with different y coordinate (moving
	 * only slightly up/down). E.g. the same letter 'M' in a string 'HiMei'
	 * on a subsequent line drawn from x=0 could result in exactly that y
	 * that makes it being displayed differently (half a pixel off)
	 * compared to the same character in another string. The value should
	 * NOT exceed 3 pixels. [CO]
	 **/
    public const int TEXT_LINE_Y_MARGIN = 2;

    /* Determines the margin for variuos items in the menu in the X axis.
	 **/
    public const int ITEM_X_MARGIN = 4;

    /* Determines the margin for variuos items in the menu in the Y axis.
	 **/
    public const int ITEM_Y_MARGIN = 4;

    /* Determines the unscrollable surface on the left and right sides of the
	 * screen
	 **/
    public const int SCREEN_X_MARGIN = 6;

    /* Determines the unscrollable surface on the top and bottom of the
	 * screen
	 **/
    public const int SCREEN_Y_MARGIN = 6;

    /* Determines the separation between the texts in parallel levels
	 * in sliders
	 **/
    public const int SLIDER_SECTION_WIDTH = 6;

    /* Determines border between the left, right part of a cell and the
	 * cell's border in x axis
	 **/
    public const int TABLE_CELL_X_BORDER = 6;

    /* Determines border between the upper, lower part of a cell and the
	 * cell's border in y axis
	 **/
    public const int TABLE_CELL_Y_BORDER = 6;

    /* The SELECTED_ITEM_RECTANGLE_BORDER variable defines the distance that
	 * 'selected' rectangles will be from the item border for single line
	 * texts.
	 **/
    public const int SELECTED_ITEM_RECTANGLE_BORDER = 5;

    public const int SLIDER_ACTIVE_COLOR = 0xffffff;
    public const int SLIDER_INACTIVE_COLOR = 0x000000;

    /// <summary>
    /// Two parallel sets of four colours, one set per input box state: outer border, inner border,
    /// background and text. Colours in this class are 24-bit 0xRRGGBB values with the top byte left
    /// at zero.
    /// </summary>
    public const int INPUT_BOX_ACTIVE_BORDER_COLOR = 0xa40200;
    public const int INPUT_BOX_ACTIVE_INNER_BORDER_COLOR = 0xff8a00;
    public const int INPUT_BOX_ACTIVE_BACKGROUND_COLOR = 0xffffff;
    public const int INPUT_BOX_ACTIVE_TEXT_COLOR = 0x8f0200;
    public const int INPUT_BOX_INACTIVE_BORDER_COLOR = 0xffffff;
    public const int INPUT_BOX_INACTIVE_INNER_BORDER_COLOR = 0x333333;
    public const int INPUT_BOX_INACTIVE_BACKGROUND_COLOR = 0xb2b2b2;
    public const int INPUT_BOX_INACTIVE_TEXT_COLOR = 0x420100;

    public const int TICKER_TAPE_BACKGROUND_COLOR = 0xffff00;
    public const int TICKER_TAPE_TEXT_COLOR       = 0xffffff;

    /// <summary>
    /// BACKGROUND_GRADIENT_COLOR and TITLE_BAR_GRADIENT_COLOR share 0x101020, but as separate
    /// literals.
    /// </summary>
    public const int BACKGROUND_COLOR = 0x00BAEB;
    public const int BACKGROUND_GRADIENT_COLOR = 0x101020;
    public const int TITLE_BAR_COLOR = 0xb0b0c0;
    public const int TITLE_BAR_GRADIENT_COLOR = 0x101020;
    public const int TITLE_BAR_TEXT_COLOR = 0x000000;
    public const int SELECTED_BACKGROUND_COLOR = 0x00fff0;
    
    public const int DEFAULT_TEXT_COLOR = 0x000000;
    public const int SELECTED_TEXT_COLOR = 0x000000;
    /// <summary>
    /// 0x7f is 127 in each channel, roughly half intensity.
    /// </summary>
    public const int ITEM_LOCKED_TEXT_COLOR = 0x7f7f7f;

    public const int TEXTBOX_TEXT_COLOR = 0x000000;

    public const int LOADING_BAR_BORDER_COLOR     = 0x7f7f7f;
    public const int LOADING_BAR_BACKGROUND_COLOR = 0x000000;
    public const int LOADING_BAR_FILL_COLOR       = 0xff0000;
    public const int LOADING_BAR_TEXT_COLOR       = 0xffffff;
    public const int COLOR_BLANK_TEXT             = 0x000000;

    public const bool PREVIEW = false;
    public const bool PREVENT_PARTIALLY_VISIBLE_LINES = true;
    public const bool LEVEL_EDITOR = false;
    public const bool USE_HORIZONTAL_SCROLL_ARROWS = true;
    public const int MINIMUM_LOADING_TIME = 100;
    public const bool ENABLE_IMAGE_ICONS = true;
    public const int BACKGROUND_GRADIENT_SLIDE_HEIGHT = 1;
    public const bool ENABLE_IMAGE_FONT_IMPLEMENTATION = true;
    public const int TITLE_BAR_GRADIENT_SLIDE_HEIGHT = 1;
    public const bool ENABLE_ITEM_SPECIFIC_TITLE_BARS = true;
    public const bool ENABLE_SUB_MENUS = true;
    public const bool USE_TITLE_LOGO = false;
    public const bool SHOW_SOUND_QUERY_ONCE = false;
    public const int BORDER_COLOR = 0x000000;
    public const int WELBETIX_LOGO_DURATION = 3000;
    public const bool USE_ONLY_FREE_TRIAL = false;
    public const int TITLE_DURATION = 5000;
    /// <summary>
    /// Set while USE_VIBRA is false.
    /// </summary>
    public const int VIBRA_ENABLED_DURATION = 500;
    /// <summary>
    /// Everything sits in one string, and each -inlineclass is followed by two class names. The
    /// compiler does not look inside string literals, so renaming any of these classes means
    /// editing this text by hand.
    /// </summary>
    public const string PROGUARD_WELBETIX_OPTIONS = "-microedition -inlineclass Game DCWall3D -inlineclass Intro GameEngine -inlineclass Achievements GameEngine -inlineclass Boss GameEngine -inlineclass Milestones GameEngine -inlineclass Tuner GameEngine -inlineclass Unlockables GameEngine -inlineclass Tile GameEngine -inlineclass ComputerScreenMenu GameEngine";
    public const bool ENABLE_CLASS_INLINING = true;
    public const bool USE_ACHIEVEMENT_INDICATORS = true;
    public const bool SHOW_LOADING_SCREEN_HINTS = true;
    public const bool USE_ACHIEVEMENT_ICON_RING = true;

    /* If true, small marks will be displayed in the menus upper and lower
	 * parts of main menus
	 **/
    public const bool USE_MENU_CORNERS = true;

    public const int COLOR_BLANK_SELECTED_TEXT_BACKGROUND = 0x90c0d6;

    /* To use interlaced rendering, where we draw the pixels every 2nd row,
	 * then every 2nd row but alternating, etc. by using some tricks with
	 * the clipping rectangles
	 **/
    public const bool USE_INTERLACE = false;

    /* if true, all 3D texture sizes have width of 4 pixels, and the u
	 * coordinate is set so that only half of the texture pixels are
	 * drawn (the left two out of four). This is a trick to use these
	 * 4x4x12bit textures that compress better
	 **/
    public const bool USE_4_PIXEL_WIDE_TEXTURES = true;

    public const bool FIX_BAD_TEXTURE_RENDERING = false;

    /* If true, the computer screens will show a small ASCII radar of the
	 * game's current state.
	 **/
    public const bool USE_AI_COMPUTER_SCREEN = true;
#endregion
#region /***** VIBRA OPTIONS ******/
	/// <summary>
	/// USE_VIBRA is false and the vibra implementation is named "EmptyVibra", so these durations
	/// are set alongside a switched-off vibra.
	/// </summary>
	public const int VIBRA_DURATION_BALL_BREAKS_BRICK = 100;
	public const int VIBRA_DURATION_BALL_HITS_PADDLE = 50;
#endregion

#region /***** ESSENTIAL DIMENSIONS *****/
	/// <summary>
	/// The paddle height, power-up box height and POWERUP_BOX_Y_OFFSET all equal 11, but they are
	/// separate literals. Changing one leaves the others unchanged.
	/// </summary>
	public const int PADDLE_WIDTH_IN_PXL           = 55;
	public const int PADDLE_WIDTH_EXTENSION_IN_PXL = 28;
	public const int PADDLE_HEIGHT_IN_PXL          = 11;
	/// <summary>
	/// An odd diameter puts a whole pixel at the centre, with 6 pixels on each side.
	/// </summary>
	public const int BALL_DIAMETER_IN_PXL          = 13;
	public const int POWER_UP_BOX_WIDTH_IN_PXL     = 22;
	public const int POWER_UP_BOX_HEIGHT_IN_PXL    = 11;
	public const int POWERUP_BOX_Y_OFFSET 		   = 11;

	/// <summary>
	/// A block plus its margin spans 9 + 1 = 10 pixels across and 4 + 1 = 5 down.
	/// </summary>
	public const int MILESTONE_IMAGE_BLOCK_WIDTH   = 9;
	public const int MILESTONE_IMAGE_BLOCK_HEIGHT  = 4;
	public const int MILESTONE_IMAGE_MARGIN_X      = 1;
	public const int MILESTONE_IMAGE_MARGIN_Y      = 1;
	public const int MILESTONE_IMAGE_Y_OFFSET      = 0;
	public const int MILESTONE_3D_IMAGE_SCALE      = 100;
	public const int MILESTONE_MENU_3D_IMAGE_Y_OFFSET      = 875;
	
	public const int ACHIEVEMENT_TEXT_Y_OFFSET 	   = 52;
	public const int ACHIEVEMENT_STAR_Y_OFFSET 	   = 280;
	public const int ACHIEVEMENT_STAR_SCALE 	   = 100;

	public const int ACHIEVEMENT_INDICATOR_BOX_SIZE = 2;
	public const int MILESTONE_INDICATOR_BOX_SIZE = 3;
	public const int MILESTONE_INDICATOR_OFFSET = 0;

	public const int TEXTBOX_X_SIDE_MARGIN = 0;
	public const int TEXTBOX_Y_SIDE_MARGIN = 0;

	/// <summary>
	/// Twice the 100 used by the other scale constants here.
	/// </summary>
	public const int HUD_NUMBERS_SCALE = 200;

	/* In percentage -> The game object movements speeds are relative
	 * to the physics' world. BALL_SPEED_PERCENTAGE == 100 means that the
	 * ball will move in the physics' world at a speed that can be
	 * described as (ball X speed) = (delta time). Modification of this
	 * parameter affects only in the game object's speed inside the world.
	 * For example, reducing the PADDLE_SPEED_PERCENTAGE to 50 will make
	 * the paddle to cross the whole physics' world 2x times slower, and
	 * the game's responsiveness will be almost unmodified since the
	 * physical world inside the simulator is the same.
	 **/
	public const int BALL_SPEED_PERCENTAGE              = 100;
	public const int PADDLE_SPEED_PERCENTAGE            = 100;
	public const int POWERUP_BOX_SPEED_PERCENTAGE       = 100;

	/* A limit of DELTA_TIME_LOWER_LIMIT * PHYSICS_GRAPHICS_UNIT_RATIO
	 * milliseconds will be used for simulating the game physics while falling
	 * through the tunnel during intro
	 **/
	public const int DELTA_TIME_LOWER_LIMIT = 25;
	/// <summary>
	/// DELTA_TIME_LOWER_LIMIT (25) and this bound enclose INITIAL_DELTA_TIME (40). With
	/// PHYSICS_GRAPHICS_UNIT_RATIO at 30, the product named in the note above is 25 * 30 = 750.
	/// </summary>
	public const int DELTA_TIME_UPPER_LIMIT = 80;
#endregion
#region /***** EYE CANDY OPTIONS *****/
	/* If true, then halo and wind effects are visible
	 **/
	public const bool USE_ALPHA_EFFECTS = true;

	/* Allows or disallows alpha-blended images and polygons
	 **/
	public const bool USE_ALPHA = true;
#endregion
#region /***** SOUND OPTIONS *****/
	/* Disables 3D completely
	 **/
	public const bool USE_M3G = true;
	/* Uses mascot instead of spheres in 3D
	 **/
	public const bool USE_MASCOT = false;

	/* If true,
	 * a single simple music track will be playing during the game, and during
	 * the intermezzo between special boards. Otherwise different themes will
	 * be playing.
	 **/
	public const bool PLAY_INGAME_MUSIC = true;
	public const bool PLAY_ONLY_ONE_INGAME_MUSIC = true;

	/* Disables sound effects
	 **/
	public const bool PLAY_SOUND_EFFECTS = false;

	/* Allows to disable the sound icon drawing (speaker logo) in the upper
	 * right corner of the menu.
	 **/
	public const bool USE_SOUND_ICON = true;
#endregion
#region /***** GRAPHICS OPTIONS *****/
	/* Allows to disable menu item icon rendering dynamically. E.g. for
	 * IdleTest midlet.
	 **/
        public const bool USE_MENU_ICONS =
                true;

        public const bool USE_MENU_LOGO = true;

	/* VELRONO_REDUCED_COLORS_FOLDER contains the name of the folder in
	 * where the VelroNo resources are put in
	 **/
	public const string VELRONO_REDUCED_COLORS_FOLDER = "null";

	/* If true, the score multiplier increment on zoomers is shown
	 **/
	public const bool USE_SCORE_MULTIPLIER_ZOOMERS = true;
	/* Particle effects: bricks falling apart etc.
	 **/
	public const bool USE_PARTICLE_EFFECTS = true;
	/* uses tutorial/demo board for presenting the gameplay
	 **/
	public const bool USE_TUTORIAL = true;
	/* If FALSE, then intro will not be "played" in the test case
	 **/
	public const bool USE_INTRO = true;
	/* If TRUE, beefed-up extended b- and xb- games will be also in the game
	 **/
	public const bool USE_EXTENDED_OBJECTS = true;
	/* If FALSE, the super expensive particle effect for nukes won't be
	 * used. No big difference in 2D purely software modes.
	 **/
	public const bool USE_HIGH_END_NUKE_BLAST = true;
	/* If FALSE, the green 100.000 texture is not used
	 **/
	public const bool USE_INTRO_FULLSCREEN_TEXTURE = true;
	/* If FALSE, bullets of real ones are fired and not shown with balls
	 **/
	public const bool USE_BULLET_SHELLS = false;
	/* Batch mode rendering for the blocks
	 **/
	public const bool BATCH_DRAW_BLOCKS = true;
	/* PlayField borders draw optimizations
	 **/
	public const bool BATCH_DRAW_PLAYFIELD_BORDERS = true;
        public const bool USE_ONE_TEXTURE_FOR_BLOCKS =
                true;

	/* Enable 3D extra zoom for camera
	 **/
	public const bool USE_EXTRA_ZOOM_FOR_CAMERA = false;

	/* If false draws asset with FOV = 30 for 120x120 screen. */
	public const bool USE_NORMAL_3D_ASSETS = true;

	/* If FALSE, top bar isn't shown and some other components too. Designed
	 * for testing the 3d visuals only.
	 **/
	public const bool USE_REDUCED_VISUALS = false;

	/* If TRUE, the size of selection text is reduced a bit to make them fit.
	 **/
	public const bool USE_SMALL_SELECTION_FONT = false;

	/* Behavior for the boss' tiles
	 **/
	public const bool USE_PULSING_BOSS_TILES = true;

	/* Behavior for the HUD
	 **/
        public const bool USE_SQUEEZED_HUD =
                false;

        public const bool DRAW_MILESTONES_IN_3D = true;
        public const bool USE_INTRO_3D_BACKGROUND =
                true;

	/* Prevent music from getting played if GMG is silent
	 **/
	public const bool PREVENT_MUSIC_AFTER_GMG = true;

	/* Disables/enables the 16x10 textures
	 **/
	public const bool USE_SMALL_TEXTURES = false;
#endregion
#region /***** CORE WELBETIX ENGINE OPTIONS *****/
	/* Disable/enable powerup features
	 **/
	public const bool USE_POWERUP_LASER = true;
	public const bool USE_POWERUP_MINE = true;
	public const bool USE_POWERUP_ROCKET = true;
	public const bool USE_POWERUP_UNSTOPPABLE = true;
	public const bool USE_POWERUP_SLOWDOWN = true;
	public const bool USE_POWERUP_SPEEDUP = true;
	public const bool USE_POWERUP_SMART_BOMB = true;
	public const bool USE_POWERUP_NUKE = true;
	public const bool USE_POWERUP_MAGNET = true;
	public const bool USE_POWERUP_GRENADE = true;
	public const bool USE_POWERUP_GUNS = true;
	public const bool USE_POWERUP_MIX = true;
	public const bool USE_POWERUP_2X = true;
	public const bool USE_POWERUP_4X = true;
	public const bool USE_POWERUP_BIG_PADDLE = true;
	public const bool USE_POWERUP_SMALL_PADDLE = true;
	public const bool USE_POWERUP_EXTRA_LIFE = true;
	public const bool USE_POWERUP_RANDOM = true;
	public const bool USE_POWERUP_MIRROR = true;
	public const bool USE_POWERUP_MULTIBALL = true;

	public const bool USE_POWERUP_VISIONTWIST = true;
	public const bool USE_POWERUP_NEARVISION = true;

        public const bool PP_DEBUG_VERBOSE =
                false; /* <*DEBUG_GENERAL : dump some particles effects system performances
								  measurement. NOT supported on mobile devices (requires
								  file system write access) */
#endregion
#region /***** DEBUG FEATURES *******/
	/* Informative debugging messages
	 * (if true, prints messages to the debug console, else no)
	 **/
	public const bool DEBUG = false;

	/* Informative debugging messages
	 * (if true, prints messages to the debug console, else no)
	 **/
	public const bool DEBUG_VERBOSE = true;

	/* Informative debugging messages concerning exceptions
	 * (if true, prints messages to the debug console, else no)
	 **/
	public const bool DEBUG_EXCEPTIONS = true;

	/* Informative debugging messages concerning asserts
	 * (if true, prints messages to the debug console, else no)
	 **/
	public const bool DEBUG_ASSERTIONS = true;

        public const bool DEBUG_USE_RECORD_STORE =
                false;

        public const bool USE_HIGHSCORES = true;
        public const int MAX_NUMBER_OF_SCORES = 1;
        /// <summary>
        /// While this is false, a higher score ranks above a lower one.
        /// </summary>
        public const bool LOWEST_SCORE_IS_THE_BEST = false;
#region /***** DEBUG OPTIONS WITH SPECIAL TOOLKIT *******/
	/* Shows the profiler's results panel, very convenient to find the CPU
	 * and memory bottleneck. Only works with the proper system support which
	 * is only WtkUEI_334 for now ...
	 **/
	public const bool DEBUG_PROFILER = false;
#endregion
#endregion
        /// <summary>
        /// Held as text, not as an int.
        /// </summary>
        public const string APPLICATION_ID = "1104";

#region Constants

        /// <summary>
        /// LOADING_BAR_COLOR and MILESTONE_BORDERCOLOR are defined through COLOR_WHITE, and
        /// MILESTONE_SCREEN_COLOR through COLOR_BLACK. Editing these two values recolours those as
        /// well.
        /// </summary>
        public const int COLOR_WHITE = 0xFFFFFF;
	public const int COLOR_BLACK = 0x000000;
	/// <summary>
	/// This is the same literal as BACKGROUND_COLOR but is not linked to it. Change both to keep
	/// the loading screen and the menu background matching.
	/// </summary>
	public const int LOADING_BACKGROUND_COLOR = 0x00BAEB;
	/// <summary>
	/// Separate from LOADING_BAR_FILL_COLOR (0xff0000) above. The two are set independently.
	/// </summary>
	public const int LOADING_BAR_COLOR = COLOR_WHITE;
	public const int MILESTONE_SCREEN_COLOR = COLOR_BLACK;
	public const int MILESTONE_BORDERCOLOR = COLOR_WHITE;
	public const int MILESTONE_GRADIENTSTART = 0xFF5C0D;
	public const int MILESTONE_GRADIENTEND = 0xFDD302;
	public const int MILESTONE_NOTFILLED = 0xD2D2D2;
	public const int FONT_COLOR_TEXT = 0x000000;
	public const int FONT_COLOR_SELECTION = 0xffffff;
	/// <summary>
	/// Decimal 0 is the same as 0x000000, black.
	/// </summary>
	public const int FONT_COLOR_BORDERS = 0;

	public const int FONT_COLOR_TITLEBAR = 0;
	public const int TEXTBOX_TOP_COLOR = 0x00AEFF;
	public const int TEXTBOX_BOTTOM_COLOR = 0x00D8FF;

	public const int COLOR_GREEN = 0x00ff00;
	public const int COLOR_BLANK_BACKGROUND = 0xffffff;
	public const int INACTIVE_ACHIEVEMENT_ICON_COLOR = 0xCCCCCC;
	
	/* Since in physics world 1 unit = 1 meter, it is hard to operate with
	 * 0.02 - 2 distances (for example, the brick height). In order to cope with
	 * it, we have to magnify the physics world 40 times to get nice-looking
	 * numbers, or we might get wrong results due to float precision reduction
	 * errors (think of doing 0.02 + 0.02 + 0.02 = ?). Thus we'll use 40 times
	 * zoomed-in numbers for physics, and then 1:40 scaling rations for
	 * rendering.
	 **/
	public const int PHYSICS_GRAPHICS_UNIT_RATIO = 30;

	public const int ACHIEVEMENT_LOADING_Y_OFFSET = 0;

	/// <summary>
	/// The leading false makes the whole expression false whatever USE_M3G holds. Changing that
	/// literal to true makes the flag simply follow USE_M3G.
	/// </summary>
	public const bool DISABLE_TUNNEL_MESH_BACKGROUND_IN_MENU  = false && USE_M3G;

	public const int MENU_SCREEN_RENDERING_Y_OFFSET  = 0;

	public const int MENU_TUNNEL_BACKGROUND_COLOR = 0x000000;

	/// <summary>
	/// Digit codes equal the character codes of '0' to '9', so KEYCODE_KEY_1 is 49 and
	/// KEYCODE_KEY_0 is 48. STAR (42) and POUND (35) are the codes of '*' and '#'.
	/// </summary>
	public const int KEYCODE_KEY_1 = 49;
	public const int KEYCODE_KEY_2 = 50;
	public const int KEYCODE_KEY_3 = 51;
	public const int KEYCODE_KEY_4 = 52;
	public const int KEYCODE_KEY_5 = 53;
	public const int KEYCODE_KEY_6 = 54;
	public const int KEYCODE_KEY_7 = 55;
	public const int KEYCODE_KEY_8 = 56;
	public const int KEYCODE_KEY_9 = 57;
	public const int KEYCODE_KEY_0 = 48;
	public const int KEYCODE_KEY_STAR = 42;
	public const int KEYCODE_KEY_POUND = 35;
	public const int KEYCODE_LEFT_SOFTKEY = -6;
	public const int KEYCODE_RIGHT_SOFTKEY = -7;
	public const int KEYCODE_ACTION_KEY = 8;
    /// <summary>
    /// These four and KEYCODE_ACTION_KEY (8) match the MIDP Canvas game-action numbers UP 1, LEFT
    /// 2, RIGHT 5, DOWN 6 and FIRE 8. They are on a different scale from the digit codes above.
    /// </summary>
    public const int KEYCODE_KEY_UP = 1;
    public const int KEYCODE_KEY_DOWN = 6;
    public const int KEYCODE_KEY_LEFT = 2;
    public const int KEYCODE_KEY_RIGHT = 5;
	/// <summary>
	/// The letter-group keys reuse the digit codes: ABC is 50 like KEYCODE_KEY_2, and so on up to
	/// WXYZ at 57 like KEYCODE_KEY_9. A C# switch cannot list a digit constant and its letter-group
	/// twin as case labels, because duplicate case values do not compile.
	/// </summary>
	public const int KEYCODE_KEY_ABC = 50;
	public const int KEYCODE_KEY_DEF = 51;
	public const int KEYCODE_KEY_GHI = 52;
	public const int KEYCODE_KEY_JKL = 53;
	public const int KEYCODE_KEY_MNO = 54;
	public const int KEYCODE_KEY_PQRS = 55;
	public const int KEYCODE_KEY_TUV = 56;
	public const int KEYCODE_KEY_WXYZ = 57;
	/// <summary>
	/// WHITESPACE shares 48 with KEYCODE_KEY_0, SYMBOL shares 42 with STAR, and UPPER_CASE shares
	/// 35 with POUND. The same duplicate-label rule applies to these pairs.
	/// </summary>
	public const int KEYCODE_KEY_WHITESPACE = 48;
	/// <summary>
	/// CLEAR, BACK, RED_DIAL and GREEN_DIAL all hold -11111, so a key code alone cannot tell these
	/// four apart.
	/// </summary>
	public const int KEYCODE_KEY_CLEAR = -11111;
	public const int KEYCODE_KEY_SYMBOL = 42;
	public const int KEYCODE_KEY_UPPER_CASE = 35;
	public const int KEYCODE_KEY_BACK = -11111;
	public const int KEYCODE_RED_DIAL_KEY = -11111;
	public const int KEYCODE_GREEN_DIAL_KEY = -11111;

	public const int SK_ID_EMPTY = 65535;

	public const string MASTER_PROFILE = "null";
        public const int WELBETIX_PERFORMANCE = 1000;

	/* Pixel count and heap limit are crucial numbers meant for developer
	 * guidance
	 **/
        public const int PIXEL_COUNT = 320 * 240 * 2;
	/* (Recommended) heap limit for WTK environment ! */
	public const int HEAP_LIMIT = 128000;
	/// <summary>
	/// Not related to JAR_SIZE_LIMIT, which is the constant the pack size limits derive from.
	/// </summary>
	public const int ABSOLUTE_JAR_SIZE_LIMIT = 100000000;

	/// <summary>
	/// USE_M3G is a separate bool and nothing ties it to this id, so the two are kept consistent by
	/// hand.
	/// </summary>
	public const int USED_3D_API = M3G;

	public const int SOUND_FORMAT = SOUND_WAV;

	public const int PERFORMANCE_3D = 1000;
	public const bool USE_AFFINE_TEXTURE_3D = true;
	public const bool USE_GROUPING_3D = true;
	public const bool USE_LINEAR_FILTERING_3D = true;
	public const bool HAS_SPRITE_BUG_3D = false;
	/* (Recommended) not implemented right now */
	public const bool USE_MULTI_TEXTURE_3D = false;
	/* (Depends) < USE_AFFINE_TEXTURE_3D */
	public const int M3G_DEPTH_OFFSET_3D = 3;

        public const int PERFORMANCE_FLOAT = 0;

	/* Some new NVIDIA chips have the memory missalignment bug */
	public const bool FIX_MBX_CHIP_3D_HEAP_BUG = false;

	/* Draw background textures with real 3D polygons
	 **/
        public const bool USE_TRUE_3D_BACKGROUND =
                true;

        public const bool FIX_FREE_3D_WORLD = false;

        public const bool USE_16BIT_M3G_RESOURCES = false;

	public const bool USE_MIDP2 = true;

	public const bool USE_NOKIA_UI_API = false;
	
	public const bool USE_SPRINT_API = false;
	
	public const bool USE_DOJA_API = false;
	
	/// <summary>
	/// Of the platform switches in this class, only this one and USE_MIDP2 are on. USE_J2SE,
	/// USE_ANDROID, USE_DOJA_API, USE_NOKIA_UI_API and USE_SPRINT_API are off.
	/// </summary>
	public const bool USE_IPHONE = true;

        /// <summary>
        /// Implementation choices are held as text, so a misspelt name still compiles. "none" is
        /// likewise plain text.
        /// </summary>
        public const string USED_SOUND_IMPLEMENTATION =
                "MMAPISound";

        public const string USED_CANVAS_IMPLEMENTATION =
                "MIDP2TouchScreenCanvas";
		
	public const string USED_VIBRA_IMPLEMENTATION = "EmptyVibra";
	
	public const string USED_BACKLIGHT_IMPLEMENTATION = "none";

        public const string USED_RESOURCE_IMPLEMENTATION =
                "Resource";

        public const string USED_RECORDSTORE_IMPLEMENTATION =
                "FileSystem";
	
	public const string USED_GRAPHICS_IMPLEMENTATION = "none";

        public const string USED_KEY_IMPLEMENTATION =
                "KeypadNoNumbers";

        public const string USED_FONT_IMPLEMENTATION = "none";

	/// <summary>
	/// Set to an id even though USE_HIGH_SCORE_MANAGER is false. The id and the switch are
	/// independent constants.
	/// </summary>
	public const int USED_HIGH_SCORE_MANAGER = 2;

        public const int USED_LICENSE_MANAGER = 0;

	public const bool USE_HIGH_SCORE_MANAGER = false;
	
	public const bool USE_LICENSE_MANAGER = false;
	
	public const bool USE_TELL_A_FRIEND = false;

	/* add Samsung specific SMS stuff in Games/SendSMSCommand.java file
	 **/
	public const bool USE_SAMSUNG_SMS = false;

	/* add Siemens specific SMS subject in Games/SendSMSCommand.java
	 * file
	 **/
	public const bool USE_SIEMENS_SMS = false;

	/* SMS message won't contain random game's name + leaves out some
	 * mandatory text lines
	 **/
	public const bool USE_SHORT_SMS_MESSAGE = false;

	/* separate sms messge sending to a thread
	 **/
	public const bool USE_THREAD_FOR_SMS = false;

	public const bool SUPPORTS_MMS_MESSAGES = false;

	/// <summary>
	/// Follows SUPPORTS_MMS_MESSAGES, so MMS cannot be switched on here without first marking it
	/// supported.
	/// </summary>
	public const bool USE_MMS_MESSAGES = SUPPORTS_MMS_MESSAGES;

	/* separate MMS message sending to a thread. Not used yet - only
	 * defined
	 **/
	public const bool USE_THREAD_FOR_MMS = false;

	public const bool USE_GET_MORE_GAMES = false;

	/* When this is set to TRUE, game will go back to the game community
	 * before POSTing tell-a-friend or GMG-ing from internal link in the game
	 **/
	public const bool USE_GMG_MULTI_LINK_FLOW = false;

	/* Flow change where instead of GET asset image link the game will POST
	 * with form parameters and get the image from the game community
	 * server(in demo pages is quite hard to make additional steps with
	 * links etc. so instead. This is INDENDENT of USE_GET_MORE_GAMES
	 * variable so DON'T BE CONFUSED if this variable doesn't make sense at
	 * first
	 **/
	public const bool USE_LINK_IMAGES_IN_GMG = false;

	public const bool USE_MOBILE_LEAGUE = false;

	public const bool USE_HYBRID_HIGHSCORES = false;
	
	public const bool USE_SPRINT_HIGHSCORES = false;

	public const bool USE_3UK_HIGHSCORES_WRAPPER = false;

	public const bool USE_VODAFONE_TRIAL = false;

	public const bool HIDE_CANVAS_IN_MOBILE_LEAGUE = false;

	public const bool HIDE_CANVAS_ON_PLATFORM_REQUEST = false;

	public const bool REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS = false;

	public const bool REMOVE_DISPLAYABLE_FULLY = false;

	/* NOTE: If USE_YIELD_TO_INTERRUPT is true, this option will yield to
	 * interrupts no matter who causes them (pause or resume). Otherwise
	 * this option will self-interrupt **/
	public const bool MINIMIZE_ON_SYS_NOTIFICATION = false;

	public const bool USE_CUSTOM_DATA_INPUT_STREAM = false;

        public const bool USE_PLATFORM_REQUEST = true;

	/* Applies only for talkmaster's sound platform requests (call us free,
	 * blackberry signal sound request etc.) This is DANGEROUS since depends
	 * if ongoing platform request died while game was paused from this
	 * source**/
	public const bool EXIT_ON_PLATFORM_REQUEST = true;

	/* Applies only for fun delivery ingame purchased platform request
	 **/
	public const bool PAUSE_ON_PLATFORM_REQUEST = false;

        public const bool USE_THREAD_FOR_PLATFORM_REQUEST =
                false;

	public const int DEFAULT_TITLE_BAR_ALIGNMENT = 0;

	public const int DEFAULT_MENU_SCREEN_ALIGNMENT = 0;

	public const int DEFAULT_TEXT_SCREEN_ALIGNMENT = 0;
	
	public const bool CONNECTION_KEEPALIVE = false;

	/* This options enables the in-game logic updating thread to be
	 * temporarily paused when fun delivery network related canvases take
	 * over main logic. The reason logic is kept active is because some
	 * accounts need network related HTTP cookies to be updated by GMG(what
	 * we don't know may be the reason) and that requires assets to be
	 * downloaded and updated by GameCanvas. This can't be done while game
	 * is sleeping that's why the sleep option have to be activated for some
	 * accounts in these rare cases
	 **/
        public const bool SLEEP_IN_ML_LOGIC_UPDATE =
                false;

	/* Mobile-League specific needed control to tell if persistent menus of
	 * network communications should be freed when Mobile league is
	 * activated in the completion/no connection/login rejected situations.
	 **/
	public const bool FREE_MENUS_IN_NETWORK_COMPONENTS = true;

	/* If this flag is TRUE, the application name/id are read from RMS
	 * instead of the constants
	 * "GameEngine.Statics.APP_NAME"/"GameEngine.Statics.APPLICATION_ID".
	 * If it weren't read from RMS, they would be always fixed across
	 * duplicated games. **/
	public const bool DYNAMIC_APP_NAME_AND_ID = false;

	public const bool USE_FREE_TRIAL = false; /* true means the game has a
	* free trial time limit that can be initiated everytime; basically it
	* expires after DEMO_TIME_LIMIT minutes **/
	public const bool USE_HYBRID_FREE_TRIAL = true; /* true means the free
	* trial (or DEMO_MODE in old code) behaves a bit differently in that
	* only one play-though is allowed and the remaining time is a reserve
	* for next boards. Expired means only end scrolls after current board.
	* For now expiring only applies to level pack style games with
	* allowance for more plays than one which is defined in
	* DEMO_PLAY_COUNT_LIMIT**/
	public const bool USE_MENU_ITEM_FOR_HIGH_SCORE_MANAGER = true;

	/* Since a single menu item can only be mapped into one thing
	 * USE_MENU_ITEM_FOR_HIGH_SCORE_MANAGER and
	 * USE_MENU_ITEM_FOR_LICENSE_MANAGER can't both be true at the same
	 * time, but they can both be false at the same time **/
	public const bool USE_MENU_ITEM_FOR_LICENSE_MANAGER = !USE_MENU_ITEM_FOR_HIGH_SCORE_MANAGER;

	/* True if license managers menu item is placed on top of the "main
	 * menu" (or the independent neutral menu) **/
	public const bool LICENSE_MANAGER_MENU_ITEM_ON_TOP = false;

	public const bool USE_TIMER_FOR_LICENSE_MANAGER = false;

	public const bool ENABLE_SETTING_RECORD_STORE_READ_ONLY = false;

	/// <summary>
	/// Same value as LG_TNB_DEMO_TIME; the two are not linked.
	/// </summary>
	public const int DEMO_TIME_LIMIT = 60;
        public const int DEMO_PLAY_COUNT_LIMIT =
                5;
	public const bool USE_UNLOCKABLE_TRIAL = false;

	/* If this flag is true then game uses Boss game server (dandelion
	 * gameservertimerprogram by default) to sync game server time which
	 * will be used instead of client time and then checks if 1 day has
	 * passed since last time the same or given boss' milestone was reached
	 * before it gives the player his new milestone. Otherwise it's checks
	 * settings from client time which contains a trivially manipulatable
	 * vulnerability **/
	public const bool USE_GAME_SERVER = false;

        public const bool USE_NETWORK =
                true;

	public const int SYSTEM_COMPONENT_SLEEP_TIME = 0;

        public const bool USE_GAME_COMMUNITY_BLOCKING_CALLS =
                true;

        /* In-game advertising versus Mobile League **/
        public const bool USE_INGAME_ADVERTISING =
                false;
	
	public const bool SLEEP_AFTER_PLATFORM_REQUEST = false;

	/// <summary>
	/// Both inputs are false here, so this is false. Switching on either USE_VELRONO_PNG_FORMAT or
	/// USE_VODAFONE_TRIAL turns it on without touching this line.
	/// </summary>
	public const bool USE_NETWORK_USAGE_TERMS =
                USE_VELRONO_PNG_FORMAT || USE_VODAFONE_TRIAL;

	/* If true game will show additional link points in GMG which are
	 * automatically collected during new GMG link retrieval and use the
	 * images to display them in the game
	 **/
	public const bool USE_GMG_LINK_ASSETS = false;

	/* SonyEricsonn specific GMG menu variations
	 **/
	public const bool USE_SONYERICSSON_EMBED = false;

	/* ChocolateClub ingame advertising
	 **/
	public const bool USE_CHOCOLATE_CLUB = false;

	/* If flag is true we're using sony ericsson packaging tools that will
	 * automatically move some content such as sounds close to the flash
	 * memory
	 **/
	public const bool USE_PACKAGER_DROPPABLE_CONTENT = false;

	public const int USED_SERVER_SOCKET_CONNECTION = 0;
	
	/* Usful parameters in case we want to include Fun Delivery ingame
	 * purchase button in the the applications main menu
	 **/
	public const bool USE_FUN_DELIVERY_WITH_GMG = false;

        /// <summary>
        /// PAYMENT_MANAGER_APPLE_APP_STORE is 1, and PAYMENT_MANAGER_NONE (0) is the only other id
        /// defined.
        /// </summary>
        public const int USED_PAYMENT_MANAGER = PAYMENT_MANAGER_APPLE_APP_STORE;

	public const int USED_HTTP_CONNECTION = 1;
	
	public const int USED_TWITTER_CONNECTION = 1;

	public const int USED_WCRM_CLIENT = 0;
	
	public const int WCRM_PROJECT_ID = 0x0000;
	/* END OF NETWORK OPTIONS **/
        public const bool USE_CALL_SERIALLY =
                true;

	public const bool CLOSE_MAIN_LOOP_ON_PAUSE = false;

	public const bool DISABLE_MAIN_LOOP_PAUSING = false;
	
	public const bool DISABLE_HIDE_NOTIFY_PAUSE = false;
	
	public const bool SKIP_FIRST_HIDE_NOTIFY_PAUSE = false;
	
	public const bool FORCE_RESUMING_ON_SHOW_NOTIFY = false;
	
	/// <summary>
	/// Follows PAUSE_ON_PLATFORM_REQUEST, which is false here. Changing that flag changes this one.
	/// </summary>
	public const bool PAUSE_ON_SHOW_NOTIFY = PAUSE_ON_PLATFORM_REQUEST;
	
	/// <summary>
	/// MINIMIZE_ON_SYS_NOTIFICATION behaves differently depending on this flag, as its note
	/// describes.
	/// </summary>
	public const bool USE_YIELD_TO_INTERRUPT = true;

	public const int INTERRUPTION_SLEEP_TIME = 1;
	
	public const bool IGNORE_END_OF_MEDIA_EVENTS = false;
	
	public const bool USE_MANUAL_PAUSE = false;
	
	public const int MANUAL_PAUSE_TIME = 2000;
	
	public const bool FIX_BROKEN_CLOCK_ON_MANUAL_PAUSE = false;
	
	public const bool SKIP_LOOP_AFTER_KEY_EVENT = false;	
	
	public const bool SYNCHRONIZED_CALL_SERIALLY = true;

	public const bool BUFFER_KEY_AND_APP_EVENTS = false;
	
	public const bool USE_BLACKBERRY_PHONE_LISTENER =
		false;

	/// <summary>
	/// Lies between DELTA_TIME_LOWER_LIMIT (25) and DELTA_TIME_UPPER_LIMIT (80).
	/// </summary>
	public const int INITIAL_DELTA_TIME = 40;
	
	/// <summary>
	/// Paired by name with SLEEP_AFTER_PLATFORM_REQUEST, which is false here.
	/// </summary>
	public const int SLEEP_TIME_AFTER_PLATFORM_REQUEST = 300;

	public const bool USE_SOUND = true;
	public const bool USE_SOUND_EFFECTS = true;
	public const bool PLAY_MUSIC_AND_EFFECTS_SIMULTANEOUSLY = true;
    public const bool SOUND_LOOPING_BUG = false;
	public const bool USE_SOUND_DURATION_FOR_LOOPING = false;
	public const bool PLAY_EMPTY_SOUND_TO_STOP =
                false;
	public const bool PLAY_EMPTY_MIDI_AT_PAUSE = false;
	public const bool VOLUME_CONTROL_PROBLEMS = false;
	public const bool STOP_SOUND_ON_PAUSE = true;
	public const bool STOP_SOUND_INSTEAD_OF_PAUSE_SOUND = false;
	public const bool STOP_SOUND_ON_RESUME = false;
	public const bool PRELOAD_SOUNDS = false;
	public const bool PRELOAD_MULTIPLE_PLAYERS = false;
	public const bool PREFETCH_SOUNDS_ON_LOADING = false;
	public const bool USE_INGAME_VOLUME_CONTROL = false;
	public const int DEFAULT_SOUND_VOLUME = 50;

	/* After recordstore is written and finished, set this to true, and the
	 * game will stop fetching values constantly from recordstore. See if
	 * this has any effect **/
	public const bool TRIVIAL_RECORDSTORE_ACT = false;
	public const bool STOP_ON_EVENT = false;
	public const bool WAIT_ON_UPDATE = false;
        public const bool DELAY_SOUNDS_ON_RESUME =
                false;
	public const bool SKIP_SIMULTANEOUS_SOUND_EFFECTS = false;
	public const bool SKIP_SOUNDS_AFTER_PAUSE_UNTIL_KEY_PRESS = false;
	public const bool CALL_GET_DURATION_WHILE_PLAYING_MUSIC = false;
	
	/* This flag indicates if nokia's simultaneous_sound_effects feature is
	 * used atm
	 **/
	public const bool PLAY_SIMULTANEOUS_SOUND_EFFECTS = false;

	/* Sonyericsson 'turn sound on' notification, supports only sonyericsson
	 * muting method
	 **/
	public const bool USE_SOUND_MUTED_NOTIFICATION_SCREEN = false;

	/* USE_RECORDSTORE implies using RMS to store the sound control settings
	 **/
	public const bool SUPPORTS_SOUND_RATE_CONTROL = true;
	public const bool SUPPORTS_SOUND_MASTER_VOLUME_CONTROL = true;
	public const bool SUPPORTS_SOUND_CHANNEL_VOLUME_CONTROL = true;

	/// <summary>
	/// Capability and use are kept apart. The three SUPPORTS_ flags above are true while these keep
	/// the controls off.
	/// </summary>
	public const bool USE_SOUND_RATE_CONTROL = false;
	public const bool USE_SOUND_MASTER_VOLUME_CONTROL = false;
	public const bool USE_SOUND_CHANNEL_VOLUME_CONTROL = false;

	/* NOTE: now only Nokia 6630 without M3G screen rendering uses this
	 * setting - use common sense when trying to apply this setting. This
	 * slows the game quite considerably. **/
	public const bool SET_SOUND_CONTROLS_ON_EVERY_LOOP = false;
	
	public const bool USE_BACKLIGHT = false;
	public const bool USE_VIBRA =
                false;
	/// <summary>
	/// True while USE_BACKLIGHT is false and USED_BACKLIGHT_IMPLEMENTATION is "none".
	/// </summary>
	public const bool ON_BACKLIGHT_WITH_EVERY_LOOP = true;

	public const bool USE_MOUSE_POINTER_IMAGE = false;

	public const bool USE_J2SE =
                false;

	public const bool USE_ANDROID =
		false;

	public const string BOT_CLASSPATH = "j2me2android.jar;android.jar";
	
	/// <summary>
	/// The text "null" is a four-letter string, not a null reference, so RESOURCE_PATH == null is
	/// false and comparisons must be against "null". The same applies to every other setting here
	/// that holds "null".
	/// </summary>
	public const string RESOURCE_PATH = "null";

	public const bool SHOW_FPS = false;
	public const bool SHOW_ONSCREEN_HEAP_USAGE = false;
	public const bool USE_CONTROLLER = false;
	public const int USED_CONTROLLER = 0;
	/// <summary>
	/// Equal on and off thresholds (200 each) leave no gap between switching on and switching off.
	/// </summary>
	public const int CONTROLLER_THRESHOLD_ON = 200;
	public const int CONTROLLER_THRESHOLD_OFF = 200;

	public const bool USE_MAIN_MENU_ITEM_FOR_CONTROLLER = false;
	public const bool USE_SETTINGS_MENU_SWITCH_ITEM_FOR_CONTROLLER = false;
	public const bool SUPPORTS_BLUETOOTH = false;

	public const bool SUPPORTS_ACCELEROMETER = true;
	public const bool USE_ACCELEROMETER = false;
	public const int USED_ACCELEROMETER_CONTROL_SCHEME = ACCELEROMETER_CONTROL_SCHEME_ANALOG_DIRECTIONS;
	public const int ACCELEROMETER_ZERO_Y_ANGLE = 0;
	public const int ACCELEROMETER_ANALOG_RANGE_ANGLE = 45;
	public const int ACCELEROMETER_DEVICE_MAX_ANGLE_VALUE = -1;

	public const string MIDLET_ICON = "16x16x12";
	public const string MIDLET_ICON_FILE_NAME = "icon.png";

        public const bool USE_DYNAMIC_LANGUAGE_CHANGE =
                true;

        public const bool RESOURCE_STREAM_MEMORY_LEAK = false;
        public const bool DISABLE_FREE_IMAGE_RESOURCES = false;
	public const bool RESOURCE_CACHING = false;
	
	/* This boolean flag controls whether the images are cached or not.
	 **/
	public const bool IMAGE_CACHING = false;
	
	/* Allows caching of different texts
	 **/
	public const bool TEXT_CACHING = false;

	public const bool KEEP_SOUND_FILE_EXTENSIONS = true;
	public const bool KEEP_IMAGE_FILE_EXTENSIONS = true;

	/// <summary>
	/// Both pack limits come from JAR_SIZE_LIMIT (500). The resource limit equals it and the text
	/// limit is 500 / 5 = 100. Integer division drops any remainder, so a limit of 503 would still
	/// give 100.
	/// </summary>
	public const int MAX_RESOURCE_PACK_SIZE = JAR_SIZE_LIMIT;
	public const int MAX_TEXT_PACK_SIZE = JAR_SIZE_LIMIT / 5;
	/// <summary>
	/// Also an input to USE_NETWORK_USAGE_TERMS, so turning this on turns that on too.
	/// </summary>
	public const bool USE_VELRONO_PNG_FORMAT = false;
        public const bool VELRONO_HEAP_LOADING =
                true;

	public const string VELRONO_COLOR_CORRECTION = "null";
	/// <summary>
	/// Despite the USE_ prefix, this holds a format name as a string, not a bool.
	/// </summary>
	public const string USE_VELRONO_IMAGE_FORMAT = "PNG";

	/* Background images, titlebars etc. will be packed into a single
	 * resource file to save space.
	 **/
	public const bool VELRONO_PACK_IMAGES = false;

	public const bool USE_ALPHA_IMAGES = true;
	public const bool DO_GC_IN_EVERY_LOOP = false;
	public const int PRELOAD_HEAP_SIZE = 0;
	
	/* Flag must be true if asset size is around 100K and loaded in the end
	 * of menu loading and assets after that don't fit in heap.
	 **/
	public const bool SLOW_RECORD_STORE_HANDLING = false;
	public const bool USE_OPTIMIZED_TEXT_PACKING = false;
	
	/* This variable is used to allow the loaded images to be smaller than
	 * they actually are defined resource pack. This affects only the
	 * loading of the images, not the storing of the resource packs (only on
	 * the devices that use the granny reindexer for reading the image sizes
	 * from the hard disk)
	 **/
	public const int IMAGE_SCALE_FACTOR = 1;
	
	/* NOTE: Normally the data arrays are deleted from heap right after
	 * created image. So if we want to see texture atlases we must prevent
	 * that and allocation more resources. Hence this flag.
	 **/
	public const bool UNPACK_ALL_RESOURCES = false;
	
	public const bool USE_ALA_CARTE_RESOURCE_LOADING = false;
        public const bool USE_REAL_SCREEN_SIZE =
                true;
	/// <summary>
	/// 480 x 320 gives 153,600 pixels, the same total as PIXEL_COUNT (320 * 240 * 2). Neither is
	/// computed from the other, so resizing leaves PIXEL_COUNT unchanged. The width exceeds the
	/// height, in line with SCREEN_RATIO being LANDSCAPE.
	/// </summary>
	public const int REAL_SCREEN_WIDTH = 480;
	public const int REAL_SCREEN_HEIGHT = 320;
	public const bool USE_LETTER_BOX = false;
	public const int LETTER_BOX_SCREEN_WIDTH = 100;
	public const int LETTER_BOX_SCREEN_HEIGHT = 100;
	/// <summary>
	/// CENTER is declared further down the class. C# lets a const refer to a later const of the
	/// same class as long as no cycle forms, and the same holds for the other option ids used
	/// before their declaration.
	/// </summary>
	public const int LETTERBOX_SCREEN_HORIZONTAL_POSITION = CENTER;
	public const int LETTERBOX_SCREEN_VERTICAL_POSITION = CENTER;
	public const bool USE_CHANGING_SCREEN_SIZE = false;
	public const int SCREEN_RATIO = LANDSCAPE;
	/// <summary>
	/// A comma-separated pair held as text. It is not derived from REAL_SCREEN_WIDTH and
	/// REAL_SCREEN_HEIGHT and does not change when they do.
	/// </summary>
	public const string RESOLUTION = "120,130";
	public const bool USE_ROTATING_SCREEN = false;
	public const bool LANDSCAPE_MODE_NOT_SUPPORTED = false;
	public const bool REAL_WIDTH_HEIGHT_AT_PORTRAITSCREEN = false;
	public const bool PORTRAIT_MODE_NOT_SUPPORTED = false;
	public const int LANDSCAPE_WIDTH_PERCENTAGE = 75;
	public const int MIDLET_APP_ORIENATION = APP_ORIENTATION_BOTH_LANDSCAPE_AND_PORTRAIT;
	
	/* This flag must be set to FALSE in N-gage unless the loading works
	 * perfectly, otherwise black screen will be shown when the game launches
	 * foreground.
	 **/
	public const bool USE_DOUBLE_BUFFERING = false;
	public const bool USE_GRAPHICAL_FONT = true;
	public const bool FORCE_REDRAW = false;
	public const bool DISABLE_DRAWING_OUTSIDE_VIEWPORT = false;
	public const bool KEYPRESS_STARVATION_FIX = false;
        public const bool SET_FULL_SCREEN_CLIP =
                false;
	public const bool USE_SET_CLIP = true;
	public const bool USE_DRAW_TO_IMAGE = true;
	public const int MAX_IMAGE_WIDTH = -1;
	public const int MAX_IMAGE_HEIGHT = -1;
	public const bool PASSIVE_MATRIX_DISPLAY = false;
	public const bool FORCE_GRAPHICAL_FONT = false;
	public const bool USE_REALTIME_TRANSFORMATIONS_FOR_ALPHA_IMAGES = true;
	public const bool USE_GRADIENT = true;
	/// <summary>
	/// RENDERING_PLATFORM_WELBETIX is 2 among the platform ids declared near the end of the class.
	/// </summary>
	public const int USED_RENDERING_PLATFORM = RENDERING_PLATFORM_WELBETIX;
	public const bool FIX_MIDP2_GETRGB_BUG = false;
	public const bool REVERSE_DIGITS_IN_ARABIC_STRINGS = false;
	public const bool REVERSE_PARENTHESES_IN_ARABIC_STRINGS = false;
	public const bool REVERSE_BRACKETS_IN_ARABIC_STRINGS = false;
	public const bool USE_NOKIA_DISCLAIMER = false;
	/// <summary>
	/// Set while USE_NOKIA_DISCLAIMER is false.
	/// </summary>
	public const int DISCLAIMER_DISPLAY_TIME = 10000;
        /// <summary>
        /// The keypad id and USED_KEY_IMPLEMENTATION ("KeypadNoNumbers") are set separately, and
        /// the compiler does not keep them in step.
        /// </summary>
        public const int KEYPAD_TYPE = KEYPAD_NO_NUMBERS;
	public const bool USE_SYSTEM_INPUT = false;
        /// <summary>
        /// Touch input is on while SUPPORTS_FULL_TOUCH is false; the two flags are set separately.
        /// </summary>
        public const bool USE_TOUCH_SCREEN = true;
	/// <summary>
	/// 8 is also KEYCODE_ACTION_KEY's value. KEY_CODE_SYMBOL (49) is a separate constant from
	/// KEYCODE_KEY_SYMBOL (42).
	/// </summary>
	public const int KEY_CODE_ERASE_KEY = 8;
	public const int KEY_CODE_SYMBOL = 49;
	public const int KEY_CODE_WHITESPACE = 48;
	public const bool USE_VOLUME_CONTROL_KEYS = false;
	public const int KEY_CODE_VOLUME_UP = 0;
	public const int KEY_CODE_VOLUME_DOWN = 0;
    public const bool USE_EXIT_CONFIRMATION =
        true;

	public const bool ENABLE_USER_NAME_INPUT = false;
        public const bool ENABLE_NUMERIC_INPUT =
                false;
	public const bool ENABLE_PHONENUMBER_INPUT = false;
	public const bool ENABLE_TEXT_INPUT = false;
	public const bool ENABLE_LOCALIZED_TEXT_INPUT = false;
	public const bool USE_CHEAT_CODE =
        true;
	public const bool USE_ZEEMOTE = false;
	public const bool SUPPORTS_FULL_TOUCH = false;
	/// <summary>
	/// MOUSE_NONE is declared near the end of the class.
	/// </summary>
	public const int USED_MOUSE_IMPLEMENTATION = MOUSE_NONE;
	public const bool USE_INPUT_FIELD = false;
	public const bool USE_MOUSE_WHEEL_EVENTS = false;
	/// <summary>
	/// Set to the WelbeTix implementation although USE_VIRTUAL_KEYPAD is false.
	/// </summary>
	public const int USED_VIRTUAL_KEYPAD_IMPLEMENTATION = VIRTUAL_KEYPAD_IMPLEMENTATION_WELBETIX;

	/* If this flag is true, the game will check if there's already a
	 * virtual keypad shown in the GameCanvas and return immediately if
	 * there is
	 **/
	public const bool USE_VIRTUAL_KEYPAD = false;
	public const int VIRTUAL_KEY_ICON_WIDTH = 0;
	public const int VIRTUAL_KEY_ICON_HEIGHT = 0;
	public const bool USE_SHORT_SOFTKEY_LABELS = false;
	public const bool USE_BUTTON_FOR_SOFTKEYS = true;
	public const bool USE_SHORT_SK_GREEK_AS_ENGLISH = false;
	public const bool NEGATIVE_SOFTKEY_NOT_VISIBLE = false;
	public const bool DELAY_ON_SETTING_SOFTKEYS = true;
	public const bool SOFTKEY_REMOVAL_FIX = false;
	/// <summary>
	/// These follow KEYCODE_LEFT_SOFTKEY and KEYCODE_RIGHT_SOFTKEY. The alternative codes below
	/// repeat -6 and -7 as literals and would not follow an edit there.
	/// </summary>
	public const int KEY_CODE_LEFT_SOFTKEY = KEYCODE_LEFT_SOFTKEY;
	public const int KEY_CODE_RIGHT_SOFTKEY = KEYCODE_RIGHT_SOFTKEY;
	public const int ALTERNATIVE_KEY_CODE_LEFT_SOFTKEY = -6;
	public const int ALTERNATIVE_KEY_CODE_RIGHT_SOFTKEY = -7;
	public const bool SOFTKEY_EVENT_ON_KEY_RELEASED = false;
	public const int SOFTKEY_OUTLINE_COLOR = 0;
	public const int SOFTKEY_COLOR = 0xffffff;
	public const int SOFTKEY_AREA_BACKGROUND_COLOR = 0xffffff;
	public const int SOFT_KEY_FONT_STYLE = FONT_STYLE_BOLD;
	public const int SOFT_KEY_FONT_FACE = FONT_FACE_MONOSPACE;
	public const int SOFT_KEY_FONT_SIZE = FONT_SIZE_SMALL;
	public const bool USE_GRAPHICAL_FONT_FOR_SOFTKEYS = false;
	public const int SOFT_KEY_MARGIN = 2;
	public const bool USE_LEFT_SK_AS_DEFAULT = true;
	/// <summary>
	/// Feeds SOFTKEY_ADJUSTMENT_ACCORDING_TO_DEVICE, which compares it against TOP.
	/// </summary>
	public const int SOFTKEY_POSITION = BOTTOM;
	public const bool DRAW_SOFTKEY_ICON = false;
	public const bool FIX_SK_PLACEMENT_USING_EMPTY_SK = false;
	public const bool PAD_SOFTKEY_WITH_BLANK = false;
	/// <summary>
	/// Tied to USE_SHORT_SOFTKEY_LABELS, as is USE_MIDDLE_SOFTKEY below. Turning short labels on
	/// enables both.
	/// </summary>
	public const bool USE_BACK_KEY_FUNCTIONALITY = USE_SHORT_SOFTKEY_LABELS;
	public const bool USE_CLEAR_KEY_FUNCTIONALITY = false;
	/// <summary>
	/// Unrelated to KEYCODE_KEY_BACK (-11111); the two back-key codes are set apart.
	/// </summary>
	public const int KEY_CODE_BACK_KEY = -11;
	public const bool USE_MIDDLE_SOFTKEY = USE_SHORT_SOFTKEY_LABELS;
	public const int KEY_CODE_MIDDLE_SOFTKEY = -5;
	public const bool USE_SE_RETURN_KEY = false;
	public const bool REVERSE_SOFTKEYS_IN_SYSTEM_COMPONENTS = false;
	public const int CUSTOM_SOFTKEY_AREA_HEIGHT = 0;
	/// <summary>
	/// This is 0 while USE_VODAFONE_TRIAL is false. With that flag true, the result is 5 when
	/// SOFTKEY_POSITION is TOP and -5 for any other position, so the current BOTTOM setting would
	/// give -5.
	/// </summary>
	public const int SOFTKEY_ADJUSTMENT_ACCORDING_TO_DEVICE = USE_VODAFONE_TRIAL ?
		(SOFTKEY_POSITION == TOP ? 5 : -5) : 0;
	public const bool USE_DISABLING_SOFTKEY_DRAWING = false;
	
	public const bool ENABLE_RIM_APP_WORLD_IMPL = false;
	
	public const bool ENABLE_LG_TNB_WRAPPER = false;
	
	/// <summary>
	/// Same 5 and 60 as DEMO_PLAY_COUNT_LIMIT and DEMO_TIME_LIMIT, but written as separate
	/// literals.
	/// </summary>
	public const int LG_TNB_DEMO_COUNT = 5;
	public const int LG_TNB_DEMO_TIME = 60;
	
	/// <summary>
	/// FONT_SIZE_MEDIUM is 0, the same number as FONT_STYLE_PLAIN and FONT_FACE_SYSTEM.
	/// </summary>
	public const int MENU_TITLE_FONT_FACE = FONT_FACE_MONOSPACE;
	public const int MENU_TITLE_FONT_SIZE = FONT_SIZE_MEDIUM;
	public const int MENU_TITLE_FONT_STYLE = FONT_STYLE_BOLD;
	public const int MENU_TEXT_FONT_FACE = FONT_FACE_MONOSPACE;
	public const int MENU_TEXT_FONT_SIZE = FONT_SIZE_SMALL;
	public const int MENU_TEXT_FONT_STYLE = FONT_STYLE_PLAIN;
	public const string MIDP_PROFILE = "MIDP-2.0";
	public const string CLDC_PROFILE = "CLDC-1.1";
	public const string OBFUSCATOR = "proguard";
	/// <summary>
	/// Options are separated by "; ". The doubled backslash puts a literal \; into the string,
	/// which keeps the semicolon inside the braces from reading as another separator. The signature
	/// there must match touchEventOccurred exactly, int[][] then int[].
	/// </summary>
	public const string OBFUSCATOR_OPTIONS =
			"-keepclasseswithmembers public class * extends WelbeTixMIDlet; -overloadaggressively; -dontusemixedcaseclassnames; -allowaccessmodification; -defaultpackage; -keepclassmembers class WelbeTixMIDlet{public void touchEventOccurred(int[][], int[])\\;}";
	public const string COMPRESSOR = "none";
	/// <summary>
	/// A semicolon-separated jar list, in the same form as BOT_CLASSPATH.
	/// </summary>
	public const string CLASSPATH = "rt.jar;MicrojocsEmu.jar;lwjgl.jar;lwjgl_util.jar;cldcapi10.jar;midpapi20.jar;mmapi.jar;wma11.jar";
	public const string PACKAGER_PROFILE = "null";
	/// <summary>
	/// A version given as text, not a number.
	/// </summary>
	public const string BUILD_TARGET = "1.4";
	/// <summary>
	/// Hyphen-separated language codes, five in all.
	/// </summary>
	public const string  BUILD_LANGUAGES = "en-fr-it-de-es";
	public const bool PACK_MIDLET_SUITE = true;
	
	public const string BUILD_OPTIONS = "null";
	
	public const bool DEBUG_TOOLKIT = false;
	
	public const int CURRENT_YEAR = 2010; // The year when the BP was produced

	public const int DEVICE_ID = 0;
	public const bool USE_ALTERNATE_MIDLET_NAME_IN_PACKAGER = false;
	public const int USED_DEVICE_VIRTUAL_KEY_PAD = 1;
	public const bool SKIP_OBFUSCATION = false;
	
	/// <summary>
	/// Space-separated switches. "-iphone" sits beside USE_IPHONE being true, but nothing in code
	/// ties the two.
	/// </summary>
	public const string ADDITIONAL_PARAMETER_FOR_MICROJOCS_EMU = "-iphone -keymap PC";
#endregion
#region /***** 3D API monitor constants *******/
	public const int NO_3D = 0;
	public const int MASCOT = 1;
	public const int M3G = 2;
#endregion
#region /***** Sound format options *****/
	/// <summary>
	/// These are ids, not an ordering: MIDI_1 (10), MP3 (11) and MIDI_MP3 (12) follow out of
	/// sequence. Every value from 1 to 12 is taken, so a new format needs 13 or above to stay
	/// unique.
	/// </summary>
	public const int SOUND_MIDI = 1;
	public const int SOUND_MIDI_4 = 2;
	public const int SOUND_MIDI_1 = 10;
	public const int SOUND_OTT = 3;
	public const int SOUND_MMF = 4;
	public const int SOUND_SPF = 5;
	public const int SOUND_WAV = 6;
	public const int SOUND_MP3 = 11;
	public const int SOUND_MIDI_WAV = 7;
	public const int SOUND_MIDI_AMR = 8;
	public const int SOUND_MIDI_OTT = 9;
	public const int SOUND_MIDI_MP3 = 12;
#endregion
#region Keypad options

	public const int KEYPAD_STANDARD = 1;
	public const int KEYPAD_3650 = 2;
	public const int KEYPAD_7600 = 3;
	public const int KEYPAD_NO_NUMBERS = 4;
	public const int KEYPAD_BLACKBERRY = 5;
	public const int KEYPAD_NO_NAVIGATION = 6;
	public const int KEYPAD_QWERTY = 7;
#endregion
#region Layout options

	public const int BOTTOM = 1;
	public const int TOP = 2;
	public const int RIGHT = 3;
	public const int LEFT = 4;
	public const int CENTER = 5;
#endregion
#region Screen ratio options

	/// <summary>
	/// These ids overlap the layout ids above, for example LANDSCAPE and LEFT are both 4. Both are
	/// plain int, so passing one kind where the other is expected is not caught.
	/// </summary>
	public const int HIGH_PORTRAIT = 1;
	public const int PORTRAIT = 2;
	public const int SQUARE = 3;
	public const int LANDSCAPE = 4;
	public const int WIDE_LANDSCAPE = 5;
#endregion
#region Font options
	
	/// <summary>
	/// These values match the MIDP Font constants. Zero means something different in each group
	/// (plain style, medium size, system face), so a value only makes sense next to its own group.
	/// </summary>
	public const int FONT_STYLE_PLAIN = 0;
	public const int FONT_STYLE_BOLD = 1;
	public const int FONT_SIZE_SMALL = 8;
	public const int FONT_SIZE_MEDIUM = 0;
	public const int FONT_SIZE_LARGE = 16;
	public const int FONT_FACE_SYSTEM = 0;
	public const int FONT_FACE_MONOSPACE = 32;
	public const int FONT_FACE_PROPORTIONAL = 64;
#endregion
#region MIDP Keycode predefining

	/// <summary>
	/// Same numbers as KEYCODE_KEY_0, KEYCODE_KEY_1, STAR and POUND, but declared separately.
	/// Changing one set does not change the other.
	/// </summary>
	public const int MIDP_KEY_CODE_NUM0 = 48;
	public const int MIDP_KEY_CODE_NUM1 = 49;
	public const int MIDP_KEY_CODE_STAR = 42;
	public const int MIDP_KEY_CODE_POUND = 35;
#endregion
#region Virtual keyboard options

	public const int VIRTUAL_KEYPAD_NONE = 0;
	public const int VIRTUAL_KEYPAD_FULL = 1;
	public const int VIRTUAL_KEYPAD_NAVIGATIONKEY = 2;
#endregion
#region Application orientation options

	public const int APP_ORIENTATION_BOTH_LANDSCAPE_AND_PORTRAIT = 0;
	public const int APP_ORIENTATION_LANDSCAPE_ONLY = 1;
	public const int APP_ORIENTATION_PORTRAIT_ONLY = 2;
#endregion
#region Accelerometer control schemes

	public const int ACCELEROMETER_CONTROL_SCHEME_ANALOG_DIRECTIONS = 0;
	public const int ACCELEROMETER_CONTROL_SCHEME_RAW_DATA = 1;
#endregion
#region /***** Jad generation constants *******/
	/// <summary>
	/// Changing this moves MAX_RESOURCE_PACK_SIZE and MAX_TEXT_PACK_SIZE with it.
	/// ABSOLUTE_JAR_SIZE_LIMIT is a separate literal and does not follow.
	/// </summary>
	public const int JAR_SIZE_LIMIT = 500;
#endregion

	/* If true, shows a loading bar in record store when it needs to be
	 * rewritten. This might give the user more peace of mind or erase the
	 * impression that a game has frozen because the record writing takes so
	 * long, but the loading bar (which is active when altering the
	 * recordstore items) shows up in the ingame settings window temporarily
	 * and can disturb the normal processing **/
	public const bool USE_LOADING_BAR_FOR_RECORD_STORE = false;
	
	/* Rendering platform id's. If you add a new implementation you will need
	 * to also modify the method!
	 * core.game.GameObject.modifyBasicPropertiesToFitRenderingPlatform
	 * */
	public const int RENDERING_PLATFORM_SIMPLE = 0; // Bit blitter, microJOCS
	public const int RENDERING_PLATFORM_MIDP2 = 1; // Java ME (PC or Phone)
	public const int RENDERING_PLATFORM_WELBETIX = 2; // ScarEngine software (phone)
	public const int RENDERING_PLATFORM_OPENGL = 3; // OpenGL PC emu
	
	public const int MOUSE_NONE = 0;
	public const int MOUSE_WELBETIX = 1;
	public const int PAYMENT_MANAGER_NONE = 0;
	public const int PAYMENT_MANAGER_APPLE_APP_STORE = 1;
	
	public const int PAYMENT_PRODUCT_SUBSCRIPTION = 1;
	public const int PAYMENT_PRODUCT_CONSUMABLE = 2;
	public const int PAYMENT_PRODUCT_NONCONSUMABLE = 3;
	public const int VIRTUAL_KEYPAD_IMPLEMENTATION_NONE = 0;
	public const int VIRTUAL_KEYPAD_IMPLEMENTATION_WELBETIX = 1;
	public const int VIRTUAL_KEYPAD_IMPLEMENTATION_ANDROID = 2;
		
	/// <summary>
	/// Unlike every other member here, this is a static property and not a compile-time constant.
	/// It cannot appear in another const initializer, a switch case label or an attribute, and it
	/// is read afresh on each access.
	/// </summary>
	public static bool FREE_IPHONE_VERSION
	{
		// Nothing is cached here. Every read calls XBOXLive.isTrial(), so a caller that needs one
		// stable answer for a whole screen should read it once and keep the result.
		get { return XBOXLive.isTrial(); }
	}
}
