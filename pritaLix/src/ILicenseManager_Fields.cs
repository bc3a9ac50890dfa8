/// <summary>
/// Groups read-only integer codes by prefix: app and game events numbered 2 to 7, license states,
/// and item positions. Values repeat across the groups, so a code has meaning only within its own
/// group.
/// </summary>
public struct ILicenseManager_Fields {

    public static readonly int APP_START = 2; public static readonly int GAME_START = 3; public static readonly int ENTER_FROM_MENU = 4; public static readonly int GAME_END = 5; public static readonly int GAME_PAUSE = 6; public static readonly int GAME_RESUME = 7; public static readonly int STATE_NOT_FINISHED = 0; public static readonly int STATE_LICENSE_VALID = 2; public static readonly int STATE_LICENSE_INVALID = 3; public static readonly int STATE_FREE_TRIAL_MODE = 4; public static readonly int ITEM_POSITION_TOP = 0; public static readonly int ITEM_POSITION_BOTTOM = 1; 
    
    
}
