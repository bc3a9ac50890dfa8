/*
 * Declares layout flags and appearance modes as integer constants; the layout values occupy
 * separate bits so they can be ORed together.
 */
namespace evdelix.javax.microedition.lcdui
{
    public class Item
    {
        //---- LAYOUT ---
        public const int LAYOUT_DEFAULT = 0;
        public const int LAYOUT_LEFT = 1;
        public const int LAYOUT_RIGHT = 2;
        /// <summary>
        /// The horizontal values share the low two bits: CENTER (3) equals LEFT | RIGHT.
        /// </summary>
        public const int LAYOUT_CENTER = 3;
        public const int LAYOUT_TOP = 16; 
        public const int LAYOUT_BOTTOM = 32;
        /// <summary>
        /// Likewise VCENTER (48) equals TOP (16) | BOTTOM (32).
        /// </summary>
        public const int LAYOUT_VCENTER = 48;
        public const int LAYOUT_NEWLINE_BEFORE = 0x100;
        public const int LAYOUT_NEWLINE_AFTER = 0x200;    
        public const int LAYOUT_SHRINK = 0x400;
        public const int LAYOUT_EXPAND = 0x800;
        public const int LAYOUT_VSHRINK = 0x1000;
        public const int LAYOUT_VEXPAND = 0x2000;            
        public const int LAYOUT_2 = 0x4000;   
          
        //--- APPEARANCE_MODE
        public const int PLAIN = 0;
        public const int HYPERLINK = 1;  
        public const int BUTTON = 2;
    }
}
