/*
 * Wraps an XNA SpriteFont in the MIDP Font API. getFont caches one Font per size, the constructor
 * loads the SpriteFont named small, medium or large from the game's content, and the width and
 * height queries measure text with that SpriteFont. Face and style are kept only as values for the
 * getters and the is* checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace evdelix.javax.microedition.lcdui
{
    public class Font
    {
        public const int STYLE_PLAIN = 0;
        public const int STYLE_BOLD = 1;
        public const int STYLE_ITALIC = 2;
        public const int STYLE_UNDERLINED = 4;

        public const int SIZE_SMALL = 8;
        public const int SIZE_MEDIUM = 0;
        public const int SIZE_LARGE = 16;

        public const int FACE_SYSTEM = 0;
        public const int FACE_MONOSPACE = 32;
        public const int FACE_PROPORTIONAL = 64;

        public const int FONT_STATIC_TEXT = 0;
        public const int FONT_INPUT_TEXT = 1;

        private int face;
        private int style;
        private int size;

        private SpriteFont myfont;

        private static Dictionary<int, Font> fonts = new Dictionary<int, Font>();

        public static Font getDefaultFont()
        {
            return getFont(FACE_MONOSPACE, STYLE_PLAIN, SIZE_MEDIUM);
        }

        /// <summary>
        /// Retrieve a Font from it's font FACE (FACE_SYSTEM, FACE_MONOSPACE or FACE_PROPORTIONAL),
        /// STYLE consisting of some valoe between 0 and  7 (values are stored for the purpose
        /// of self documentation but are not used to retrieve fonts, the getStyle method can be
        /// used for this purpose), and size (SIZE_SMALL, SIZE_MEDIUM, or SIZE_LARGE).
        /// </summary>
        /// <param name="face"></param>
        /// <param name="style"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static Font getFont(int face, int style, int size)
        {
            // Because the key is the size alone, getFont(FACE_SYSTEM, STYLE_BOLD, SIZE_SMALL)
            // after getFont(FACE_MONOSPACE, STYLE_PLAIN, SIZE_SMALL) returns the first Font, with
            // its monospace face and plain style.
            int key = getFontKey(face, style, size);

            Font rtnFont = null;
            if (!fonts.TryGetValue(key, out rtnFont))
            {
                rtnFont = new Font(face, style, size);

                fonts.Add(key, rtnFont);
            }

            return rtnFont;
        }

        public int getStyle()
        {
            return this.style;
        }

        public int getSize()
        {
            return this.size;
        }

        public int getFace()
        {
            return this.face;
        }

        public bool isPlain()
        {
            // Plain means no style bit at all, so STYLE_UNDERLINED alone (4) is not plain.
            return ((1 == 1) && (this.style == STYLE_PLAIN));
        }

        public bool isBold()
        {
            // Style bits combine: style 3 reports both bold and italic.
            return ((1 == 1) && ((STYLE_BOLD & this.style) != 0));
        }

        public bool isItalic()
        {
            return ((1 == 1) && ((STYLE_ITALIC & this.style) != 0));
        }

        public bool isUnderlined()
        {
            return ((1 == 1) && ((STYLE_UNDERLINED & this.style) != 0));
        }

        public int Height
        {
            get { return this.getHeight(); }
        }

        private int _height = 0;

        public int getHeight()
        {
            // Measured once from the glyph "0" and cached; a measured height of 0 would be
            // remeasured on each call.
            if(_height == 0)
                _height = (int)myfont.MeasureString("0").Y;
            return _height;
        }

        public int BaselinePosition
        {
            get { return this.getBaselinePosition(); }
        }

        public int getBaselinePosition()
        {
            return 0;
        }

        public int charWidth(char ch)
        {
            char[] chars = new char[1];
            chars[0] = ch;
            // MeasureString returns a float width and the cast drops the fraction, so 12.7 pixels
            // reports 12.
            return (int)this.myfont.MeasureString(new String(chars)).X;
        }

        public int charsWidth(char[] ch, int offset, int length)
        {
            return (int)this.myfont.MeasureString(new string(ch, offset, length)).X;
        }

        public int stringWidth(string str)
        {
            return (int)this.myfont.MeasureString(str).X;
        }

        public int substringWidth(string str, int offset, int len)
        {
            // offset and len follow String.Substring, which throws when the range runs past the
            // string.
            return (int)this.myfont.MeasureString(str.Substring(offset, len)).X;
        }

        /// <summary>
        /// Returns the content name of the sprite font for the given size;
        /// face and style are ignored.
        /// </summary>
        private static String getFontFileName(int face, int style, int size)
        {
            int style_size = size;
            // Any size other than the three constants, such as 12, falls back to "small".
            switch (style_size)
            {
                case SIZE_SMALL: return "small";
                case SIZE_MEDIUM: return "medium";
                case SIZE_LARGE: return "large";

            }
            return "small";
        }

        private static int getFontKey(int face, int style, int size)
        {
            // Face and style take no part in the key, so at most one Font per distinct size value
            // is cached.
            return size;
        }

        public Font(int face, int style, int size)
        {
            this.face = face;
            this.style = style;
            this.size = size;
            // Needs Core.m_game to be set. Calling this constructor directly bypasses the fonts
            // cache, though ContentManager.Load returns the asset it already holds for that name.
            myfont = Core.m_game.Content.Load<SpriteFont>(getFontFileName(face, style, size));
        }

        /// <summary>
        /// Exposes the loaded SpriteFont to code in the same assembly.
        /// </summary>
        internal SpriteFont font
        {
            get { return this.myfont; }
        }
    }
}
