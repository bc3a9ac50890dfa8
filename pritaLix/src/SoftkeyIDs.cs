/// <summary>
/// Static readonly integer identifiers for softkeys. They run from 0 through 15 in order, and then
/// NEW_GAME takes 37. Because they are readonly fields and not constants, they can't be used as
/// switch case labels.
/// </summary>
public struct SoftkeyIDs_Fields
{
    // soft key identifiers
    public static readonly int SK_ID_SELECT = 0;
    public static readonly int SK_ID_OK = 1;
    public static readonly int SK_ID_YES = 2;
    public static readonly int SK_ID_EDIT = 3;
    public static readonly int SK_ID_CHANGE = 4;
    public static readonly int SK_ID_BACK = 5;
    public static readonly int SK_ID_EXIT = 6;
    public static readonly int SK_ID_NO = 7;
    public static readonly int SK_ID_ERASE = 8;
    public static readonly int SK_ID_PAUSE = 9;
    public static readonly int SK_ID_DONE = 10;
    public static readonly int SK_ID_CANCEL = 11;
    public static readonly int SK_ID_NEXT = 12;
    public static readonly int SK_ID_MENU = 13;
    public static readonly int SK_ID_SKIP = 14;
    public static readonly int SK_ID_CONTINUE = 15;
    public static readonly int SK_ID_NEW_GAME = 37;
}
