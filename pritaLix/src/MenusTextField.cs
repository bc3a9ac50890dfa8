/*
 * Lays out and draws multi-line text in a fixed-width box using an ImageFont. It wraps at spaces,
 * else after '.' or '/', else at the last character that fits. Line breaks are written in the text
 * as a backslash followed by 'n', which is two characters, not the newline character. The same
 * draw routine also measures: with drawText false it only sums line heights into
 * mCalculatedHeight, which getHeight returns and which draw later uses to skip off-screen text.
 * All instances build their lines in one static character buffer.
 */
using evdelix.java.lang;
public class MenusTextField : MenusComponent {
    /// <summary>
    /// Holds the current line while it is drawn; it is shared by all instances and cleared for each
    /// line.
    /// </summary>
    public static CharArrayString smCharBuffer = new CharArrayString(200);
    /// <summary>
    /// Fallback break points for a line with no space; the break goes after the character.
    /// </summary>
    private static readonly char[] PREFERRED_WORD_SPLIT_CHARACTERS = new char[] { '.', '/' };
    protected internal string mText; protected internal int mAlignment; protected internal int mLineSpacing; protected internal int mIndentation; protected internal int mIndentLines; protected internal ImageFont mFont; 

    public virtual System.String Text
    {
        get
        {
            return mText;
        }

        set
        {
            mText = value;
        }
    }

    public virtual ImageFont Font
    {
        get
        {
            return mFont;
        }

        set
        {
            mFont = value;
        }
    }

    /// <summary>
    /// Height of the last layout: the sum of line height plus spacing, minus one trailing spacing;
    /// e.g. three lines of height 10 with spacing 2 give 34.
    /// </summary>
    private int mCalculatedHeight = 0;
    public virtual int Alignment
    {
        get
        {
            return mAlignment;
        }

        set
        {
            mAlignment = value;
        }
    }

    public virtual void setAlignment(int value ) {
        mAlignment = value;
    }
	
    public virtual int LineSpacing
    {
        get
        {
            return mLineSpacing;
        }

        set
        {
            mLineSpacing = value;
        }
    }

    
    public override void  draw(evdelix.javax.microedition.lcdui.Graphics g, bool isActive)
    {
        draw(g, isActive, true);
    }
    
    /// <summary>
    /// With drawText false the full layout runs with no drawing and no off-screen checks, so g may
    /// be null.
    /// </summary>
    public virtual void  draw(evdelix.javax.microedition.lcdui.Graphics g, bool isActive, bool drawText)
    {
        if (drawText)
        {
            // Skips drawing when the box lies more than 40 pixels beyond either screen edge,
            // judged with the height from the previous layout.
            if (Y > Toolkit.ScreenHeight + 40)
                return ;
            if (Y + mCalculatedHeight < - 40)
                return ;
        }

        mCalculatedHeight = 0;

        int X = this.X;
        System.Int32 y_pos = Y;
        int commandWidth = Width;
        commandWidth -= mFont.EmptyStringWidth;
        int textPointer = 0;
        int newlineCharPosition = 0;
        int textLen = mText.Length;
        int textLenUntilReachedNewline = textLen;
        int linesPassed = 0;
        if (textLen == 0)
            return ;
		
        while (newlineCharPosition < textLenUntilReachedNewline)
        {
            //find next newline = will reduce some clutter on the drawing loop
            newlineCharPosition = findNewline(textPointer, textLen);
            if (newlineCharPosition == - 1)
            {
                newlineCharPosition = textLenUntilReachedNewline;
            }
			
            bool breakCycle = false;
            while (!breakCycle)
            {
                int linePointer = textPointer;
                int lineWidth = 0;
                int preferredSplitCharPosition = - 1;
				
                int availableWidth = commandWidth;
                // The first mIndentLines lines are narrower by mIndentation.
                if (linesPassed < mIndentLines)
                    availableWidth -= mIndentation;
				
                // The width is checked before each character is added, so the loop can consume one
                // character past the limit; the cases below back off from it.
                while (lineWidth <= availableWidth && linePointer < newlineCharPosition)
                {
                    char c = mText[linePointer];
                    lineWidth += mFont.charWidth(c);
                    linePointer++;
					
                    if (c == ' ')
                        preferredSplitCharPosition = linePointer;
                }
                // The rest of the segment fit, so this is its last line. Otherwise, if a space was
                // passed, the line ends just before the last space seen, and that space is skipped
                // afterwards.
                if (linePointer == newlineCharPosition && lineWidth <= availableWidth)
                    breakCycle = true;
                else if (preferredSplitCharPosition != - 1)
                    linePointer = preferredSplitCharPosition - 1;
                else
                {
                    // No space: the character that overflowed is dropped, then the code looks back
                    // for '.' or '/' and breaks just after it. If none is found, the line ends
                    // before the overflowing character, and at least one character is always taken
                    // so the layout advances.
                    linePointer--;
                    bool done = false;
                    for (int i = linePointer; i > textPointer && !done; i--)
                    {
                        char splitChar = mText[i];
                        int j = PREFERRED_WORD_SPLIT_CHARACTERS.Length;
                        while ((j = j - 1) >= 0 && !done)
                        {
                            if (splitChar == PREFERRED_WORD_SPLIT_CHARACTERS[j])
                            {
                                linePointer = i + 1;
                                done = true;
                            }
                        }
                    }
                    if (linePointer <= textPointer)
                        linePointer = textPointer + 1;
                }
                if (drawText)
                {
                    smCharBuffer.clear();

                    for (int i = textPointer; i < linePointer; i++)
                        smCharBuffer.append(mText[i]);

                    int x_pos = X;
                    // Center and right alignment move the anchor to the middle or the right edge
                    // of the box. mAlignment is also passed to drawString, so the font aligns the
                    // string around that anchor.
                    if ((mAlignment & evdelix.javax.microedition.lcdui.Graphics.HCENTER) != 0)
                    {
                        x_pos = X + (Width >> 1);
                    }
                    else if ((mAlignment & evdelix.javax.microedition.lcdui.Graphics.RIGHT) != 0)
                    {
                        x_pos = X + Width;
                    }
                    
                    mFont.drawString(g, smCharBuffer, x_pos, y_pos, mAlignment);
                }

                linesPassed++;
                y_pos += mFont.Height + mLineSpacing;
                mCalculatedHeight += mFont.Height + mLineSpacing;
                // After a segment's last line, steps over the two-character backslash-n pair; e.g.
                // for the text ab, backslash, n, cd the break is at index 2 and the next line
                // starts at index 4.
                if (breakCycle && linePointer < textLen)
                {
                    linePointer = linePointer + 2;
                }
                else if (preferredSplitCharPosition != - 1)
                {
                    // After a space break, skips the space itself.
                    linePointer++;
                }
                textPointer = linePointer;
            }
        }
        // Removes the spacing added after the last line.
        mCalculatedHeight -= mLineSpacing;
    }
	
    /// <summary>
    /// Returns the index of the next backslash followed by 'n', or -1 if there is none. The search
    /// stops one short of the end so the look-ahead stays in range.
    /// </summary>
    private int findNewline(int startPosition, int textLen)
    {
        for (int i = startPosition, lastCharPosition = textLen - 1; i < lastCharPosition; i++)
        {
            if (mText[i] == '\\' && mText[i + 1] == 'n')
            {
                return i;
            }
        }
        return - 1;
    }
	
    /// <summary>
    /// Measures by running the layout without drawing, so the result reflects the current text,
    /// font and Width.
    /// </summary>
    public override int getHeight()
    {
        draw(null, true, false);
        return mCalculatedHeight;
    }
}
