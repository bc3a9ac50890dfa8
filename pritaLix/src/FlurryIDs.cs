/*
 * Defines distinct integer event identifiers, numbered consecutively from 0 to 27. They cover
 * launch, menu visits, game-mode starts and first starts, upsell displays and successes, input
 * style, level and mode completion in the free edition, and language changes.
 */
using evdelix;
using Engine3D;

public class FlurryIDs
{
    public const int EVENT_LAUNCH = 0;
    public const int EVENT_MENU = 1;
    public const int EVENT_MENU_PLAY = 2;
    public const int EVENT_MENU_PLAY_REVOLUTION = 3;
    public const int EVENT_MENU_PLAY_CLASSIC = 4;
    public const int EVENT_MENU_PLAY_TIME_ATTACK = 5;
    public const int EVENT_REVOLUTION_STARTED = 6;
    public const int EVENT_CLASSIC_STARTED = 7;
    public const int EVENT_TIME_ATTACK_STARTED = 8;
    /// <summary>
    /// The first-start IDs 9 to 11 list classic before revolution, while the plain start IDs 6 to 8
    /// begin with revolution, so the two groups do not line up one to one.
    /// </summary>
    public const int EVENT_CLASSIC_STARTED_FIRST = 9;
    public const int EVENT_REVOLUTION_STARTED_FIRST = 10;
    public const int EVENT_TIME_ATTACK_STARTED_FIRST = 11;
    public const int EVENT_MENU_OPTIONS = 12;
    public const int EVENT_MENU_OPTIONS_INFO = 13;
    public const int EVENT_MENU_OPTIONS_SETTINGS = 14;
    public const int EVENT_MENU_OPTIONS_ACHIEVEMENTS = 15;
    public const int EVENT_PAUSE_MENU = 16;
    public const int EVENT_PAUSE_TO_MAIN_MENU = 17;
    public const int EVENT_UPSALE_MAIN_MENU_SHOWN = 18;
    public const int EVENT_UPSALE_GAME_OVER_SHOWN = 19;
    public const int EVENT_UPSALE_MAIN_MENU_SUCCESS = 20;
    public const int EVENT_UPSALE_GAME_OVER_SUCCESS = 21;
    public const int EVENT_GMG_MAIN_MENU = 22;
    public const int EVENT_PLAYS_WITH_ARROWS = 23;
    public const int EVENT_PLAYS_WITH_DRAG = 24;
    public const int EVENT_LEVEL8_COMPLETED_FREE = 25;
    public const int EVENT_REVOLUTION_COMPLETED_FREE = 26;
    public const int EVENT_LANGUAGE_CHANGED = 27;
}
