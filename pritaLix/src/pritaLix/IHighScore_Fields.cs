using System.Linq;

namespace pritaLix
{
    /// <summary>
    /// Static readonly, not const, so these cannot serve as switch case labels.
    /// </summary>
    public struct IHighScore_Fields
    {
        static public readonly int DID_NOT_MAKE_IT_TO_LIST = -1;
        /// <summary>
        /// Equals DID_NOT_MAKE_IT_TO_LIST (-1), so the two cannot be told apart by value.
        /// </summary>
        static public readonly int CHIPS_INDEX = -1;

        // Where the score entry comes from
        static public readonly int ENTER_FROM_MENU = 0;
        static public readonly int ENTER_FROM_GAME = 1;
        static public readonly int APP_START = 2;

        // How we determine if the high score object is OK to use.
        static public readonly int STATE_NOT_FINISHED = 0;
        static public readonly int STATE_DONE = 1;
    }
}
