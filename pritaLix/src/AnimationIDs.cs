/*
 * Gives every animation entry a fixed integer ID, numbered from 0 to 64 with no gaps, along with a
 * total count that bounds that range. The values are compile-time constants, so code that uses
 * them bakes the numbers in, and a renumbering only reaches code rebuilt against it.
 */
using J2XNA;


/// <summary>
/// Holds only constants and no state, so nothing here needs an instance.
/// </summary>
public class AnimationIDs
{
    /*
     * defines the RID_INVALID RID
     */
    public const int RID_INVALID = -1;


    /*
     * needs to listed for every used entry in the *.aiel file and needs to be
     * updated when ever this *.aiel file is changed.
     */
    public const int ANM_SCROLLING_PARTICLE = 0;
    /// <summary>
    /// Each ID is exactly one more than the one above it. A gap or a repeated value would break the
    /// rule, used below, that the count equals the last ID plus one.
    /// </summary>
    public const int ANM_CHE_BACKGROUND = 1;
    public const int ANM_MAINMENU_BACKGROUND_IMAGE = 2;
    public const int ANM_BUTTON_BACK = 3;
    public const int ANM_BUTTON_MAINMENU = 4;
    /// <summary>
    /// The HUD powerup IDs form the block 5 to 13. Nine values in a row; the last two are fade-out
    /// and select, not powerup kinds.
    /// </summary>
    public const int ANM_HUD_POWERUP_GRENADE = 5;
    public const int ANM_HUD_POWERUP_GUNS = 6;
    public const int ANM_HUD_POWERUP_JUMP = 7;
    public const int ANM_HUD_POWERUP_LASER = 8;
    public const int ANM_HUD_POWERUP_MINE = 9;
    public const int ANM_HUD_POWERUP_ROCKET = 10;
    public const int ANM_HUD_POWERUP_NUKE = 11;
    public const int ANM_HUD_POWERUP_FADEOUT = 12;
    public const int ANM_HUD_POWERUP_SELECT = 13;
    public const int ANM_HUD_LEFT = 14;
    public const int ANM_HUD_RIGHT = 15;
    public const int ANM_HUD_DRAGGABLE = 16;
    public const int ANM_HUD_PAUSE = 17;
    public const int ANM_TEXTBOX_ACHIEVEMENT = 18;
    public const int ANM_TEXTBOX_ACHIEVEMENT_REACHED = 19;
    public const int ANM_ACHIEVEMENT_SCROLL = 20;
    public const int ANM_LOGO_MAINMENU = 21;
    public const int ANM_ACHIEVEMENT_PROGRESSBAR = 22;
    public const int ANM_OVERLAYBOX = 23;
    public const int ANM_MAINMENU_LAYOUT = 24;
    public const int ANM_MAINMENU_LAYOUT_IN = 25;
    public const int ANM_TEXTBOX = 26;
    public const int ANM_BUTTON_PAUSE_MENU = 27;
    public const int ANM_BUTTON_TEXTBOX = 28;
    public const int ANM_ARROW_RIGHT1 = 29;
    public const int ANM_ARROW_UP1 = 30;
    public const int ANM_CONTAINER_SHADOW = 31;
    public const int ANM_ARROW_LEFT1 = 32;
    public const int ANM_ARROW_DOWN1 = 33;
    public const int ANM_BUTTON_OVERLAYBOX = 34;
    public const int ANM_LOCK_MAINMENU = 35;
    public const int ANM_CONTAINER_NEUTRAL = 36;
    public const int ANM_CONTAINER_POSITIVE = 37;
    public const int ANM_CONTAINER_NEGATIVE = 38;
    /// <summary>
    /// The powerup IDs form the block 39 to 62, which is 62 − 39 + 1 = 24 values in a row.
    /// </summary>
    public const int ANM_POWERUP_SLOWDOWNBALL = 39;
    public const int ANM_POWERUP_SPEEDUPBALL = 40;
    public const int ANM_POWERUP_MULTIBALL = 41;
    public const int ANM_POWERUP_MAGNET = 42;
    public const int ANM_POWERUP_LASER = 43;
    public const int ANM_POWERUP_MISSILO = 44;
    public const int ANM_POWERUP_NUKE = 45;
    public const int ANM_POWERUP_SMARTBOMB = 46;
    public const int ANM_POWERUP_UNSTOPPABLE = 47;
    public const int ANM_POWERUP_ROCKET = 48;
    public const int ANM_POWERUP_GRENADE = 49;
    public const int ANM_POWERUP_GUNS = 50;
    public const int ANM_POWERUP_MIXUP = 51;
    public const int ANM_POWERUP_DOUBLESCORE = 52;
    public const int ANM_POWERUP_QUADSCORE = 53;
    public const int ANM_POWERUP_BIGPADDLE = 54;
    public const int ANM_POWERUP_SMALLPADDLE = 55;
    public const int ANM_POWERUP_EXTRAPADDLE = 56;
    public const int ANM_POWERUP_MIRROR = 57;
    public const int ANM_POWERUP_RANDOM = 58;
    public const int ANM_POWERUP_JUMP = 59;
    public const int ANM_POWERUP_VISIONTWIST = 60;
    public const int ANM_POWERUP_NEARVISION = 61;
    public const int ANM_POWERUP_BIGBALL = 62;
    public const int ANM_MAINMENU_PREMIUM_UPSELL = 63;
    /// <summary>
    /// This is the highest ID. A new entry appended after it would take 65 and push the count to
    /// 66.
    /// </summary>
    public const int ANM_MAINMENU_CHOCBAR_BBR2 = 64;

    /// <summary>
    /// Equals the highest ID plus one (64 + 1 = 65), so it is the exclusive upper bound of valid
    /// IDs. It is also the length an array indexed by ID needs, and the marker value −1 lies below
    /// that range.
    /// </summary>
    public const int TOTAL_NUMBER_OF_ANIMATIONS = 65;
}
