/*
 * Draws text either from a bitmap font sheet or from a platform Font, chosen by whether the
 * constructor receives an image. In bitmap mode the constructor reads glyph metrics from a stream
 * into parallel arrays and an open-addressing hash table from characters to glyph indices. The
 * width and draw methods look up each character through getCharIndex and paint it by clipping the
 * sheet to that glyph's cell. In system mode the calls pass through to Graphics and Font,
 * optionally adding a one-pixel outline. drawStringClipped builds a scrolling marquee on top of
 * drawString for text wider than its box.
 */
using System;
using evdelix.javax.microedition.lcdui;
using evdelix.java.io;

public class ImageFont
{
	public const int BORDER_DISABLED = -1;
	private const int CHARACTER_NOT_FOUND = -1;
	private const int SYSTEM_FONT_BORDER_WIDTH = 1;
	private const int STRING_ANIMATION_DURATION = 4000;
	private Image mFontImage;
	private Font mSystemFont;
	private int mSystemFontColor;
	private int mSystemFontBorderColor;
	private bool mEnableSystemBorders;
	private int mCharacterSpacing;
	private sbyte mFontAscent;
	private sbyte mFontDescent;
	private sbyte[] mCharacterXs;
	private short[] mCharacterYs;
	private sbyte[] mCharacterWidths;
	private sbyte[] mCharacterHeights;
	private sbyte[] mCharacterAscents;
	/// <summary>
	/// Each entry packs the character in the high 16 bits and the glyph index in the low 16 bits; 0
	/// marks an empty slot.
	/// </summary>
	private int[] mHashTableEntries;
	
	/// <summary>
	/// Extra width taken by a zero-length string: 2 only for system fonts with a border, one pixel
	/// on each side.
	/// </summary>
	public virtual int EmptyStringWidth
	{
		get
		{
			if (mFontImage != null)
			{
				return 0;
			}
			else if (!mEnableSystemBorders)
			{
				return 0;
			}
			return 2;
		}
		
	}
	public virtual int Height
	{
		get
		{
			if (mFontImage != null)
			{
				return mFontAscent + mFontDescent;
			}
			return mSystemFont.Height + ((mEnableSystemBorders)?2:0);
		}
		
	}
	
	/// <summary>
	/// The stream holds a short glyph count, then signed bytes for spacing, ascent and descent.
	/// Then come runs of one unsigned count byte and a start character, each followed by per-glyph
	/// x, y (short), width, height and ascent. The stream is not read at all when fontImage is
	/// null.
	/// </summary>
	public ImageFont(Image fontImage, DataInputStream dis, Font systemFont, int systemFontColor, int systemFontBorderColor)
	{
		
		if (fontImage != null)
		{
			mFontImage = fontImage;
			int numChars = dis.readShort();
			mCharacterSpacing = dis.readByte();
			mFontAscent = dis.readByte();
			mFontDescent = dis.readByte();
			int tableSize;
			// Finds the smallest power of two not below numChars*4/3, which lookups need because
			// they mask with Length-1. 96 glyphs give 128; 100 glyphs give 256, since 128 < 133.
			for (tableSize = 1; tableSize < numChars * 4 / 3; tableSize <<= 1)
			{
			}
			hashTableCreate(tableSize);
			mCharacterXs = new sbyte[numChars];
			mCharacterYs = new short[numChars];
			mCharacterWidths = new sbyte[numChars];
			mCharacterHeights = new sbyte[numChars];
			mCharacterAscents = new sbyte[numChars];
			while (numChars > 0)
			{
				int repeatFlags = dis.read();
				char firstCharacter = dis.readChar();
				// Each run covers consecutive characters from firstCharacter. Glyph slots are
				// filled from the end of the arrays downward, so the first run takes the highest
				// indices.
				while ((repeatFlags--) > 0)
				{
					numChars--;
					mCharacterXs[numChars] = dis.readByte();
					mCharacterYs[numChars] = dis.readShort();
					mCharacterWidths[numChars] = dis.readByte();
					mCharacterHeights[numChars] = dis.readByte();
					mCharacterAscents[numChars] = dis.readByte();
					hashTablePut((char) firstCharacter, (short) numChars);
					++firstCharacter;
				}
			}
		}
		else
		{
			mSystemFont = systemFont;
			mSystemFontColor = systemFontColor;
			mSystemFontBorderColor = systemFontBorderColor;
			mEnableSystemBorders = (systemFontBorderColor != BORDER_DISABLED);
		}
	}
	
	/// <summary>
	/// Characters missing from the font are measured and drawn as the space glyph.
	/// </summary>
	private int getCharIndex(char character)
	{
		int charIndex = hashTableGet((char) character);
		if (charIndex == CHARACTER_NOT_FOUND)
		{
			charIndex = hashTableGet((char) ' ');
		}
		return charIndex;
	}
	
	/// <summary>
	/// Adds each glyph width plus spacing. With negative spacing one spacing is added back for the
	/// last glyph: three 5-pixel glyphs at spacing -1 give 12 + 1 = 13. Positive spacing keeps its
	/// trailing gap.
	/// </summary>
	public virtual int stringWidth(string string_Renamed)
	{
		if (mFontImage != null)
		{
			int width = 0;
			for (int i = 0; i < string_Renamed.Length; ++i)
			{
				char character = string_Renamed[i];
				int charIndex = getCharIndex(character);
				width += mCharacterWidths[charIndex] + mCharacterSpacing;
			}
			if (mCharacterSpacing < 0)
			{
				width -= mCharacterSpacing;
			}
			return width;
		}
		return mSystemFont.stringWidth(string_Renamed) + ((mEnableSystemBorders)?2:0);
	}
	
	/// <summary>
	/// Same measurement for a CharArrayString in bitmap mode; system mode returns 0.
	/// </summary>
	public virtual int stringWidth(CharArrayString str)
	{
		if (mFontImage != null)
		{
			int width = 0;
			for (int i = 0; i < str.Length; ++i)
			{
				char character = str.getCharAt(i);
				int charIndex = getCharIndex(character);
				width += mCharacterWidths[charIndex] + mCharacterSpacing;
			}
			if (mCharacterSpacing < 0)
			{
				width -= mCharacterSpacing;
			}
			return width;
		}
		return 0;
	}
	
	public virtual int charWidth(char character)
	{
		if (mFontImage != null)
		{
			int charIndex = getCharIndex(character);
			return mCharacterWidths[charIndex] + mCharacterSpacing;
		}
		return mSystemFont.charWidth(character);
	}
	
	/// <summary>
	/// Horizontal anchors shift x by the measured width. y becomes a baseline by adding the font
	/// ascent for TOP or subtracting the descent for BOTTOM; with neither flag, y is already the
	/// baseline. A VCENTER anchor draws nothing.
	/// </summary>
	public virtual void  drawString(Graphics g, CharArrayString buffer, int x, int y, int anchor)
	{
		if (mFontImage != null)
		{
			if ((anchor & Graphics.HCENTER) != 0)
			{
				x -= stringWidth(buffer) >> 1;
			}
			else if ((anchor & Graphics.RIGHT) != 0)
			{
				x -= stringWidth(buffer);
			}
			if ((anchor & Graphics.TOP) != 0)
			{
				y += mFontAscent;
			}
			else if ((anchor & Graphics.BOTTOM) != 0)
			{
				y -= mFontDescent;
			}
			if ((anchor & Graphics.VCENTER) != 0)
			{
				return;
			}
			// The caller's clip is saved so that each glyph can be clipped to the overlap of it
			// and the glyph cell. It is restored after the loop.
			int clipX = g.getClipX();
			int clipY = g.getClipY();
			int clipWidth = g.getClipWidth();
			int clipHeight = g.getClipHeight();
			for (int i = 0; i < buffer.Length; ++i)
			{
				char character = buffer.getCharAt(i);
				int charIndex = getCharIndex(character);
				int characterWidth = mCharacterWidths[charIndex];
				// Spaces are not drawn but still advance x.
				if (character != ' ')
				{
					int charAscent = mCharacterAscents[charIndex];
					int charHeight = mCharacterHeights[charIndex];
					int rightBound = clipX + clipWidth;
					int bottomBound = clipY + clipHeight;
					// Intersects the saved clip with the cell spanning x..x+width and
					// y-ascent..y-ascent+height. The outer Max calls keep width and height at zero
					// rather than negative when the cell lies outside the clip.
					iWrapper.setClip(System.Math.Max(clipX, x), System.Math.Max(clipY, y - charAscent), System.Math.Max(System.Math.Max(clipX, x), System.Math.Min(rightBound, x + characterWidth)) - System.Math.Max(clipX, x), System.Math.Max(System.Math.Max(clipY, y - charAscent), System.Math.Min(bottomBound, y - charAscent + charHeight)) - System.Math.Max(clipY, y - charAscent));
					// The whole sheet is drawn shifted so that the glyph at (x byte read as
					// 0..255, y) lands on the cell, and the clip shows only that glyph.
					g.drawImage(mFontImage, x - (mCharacterXs[charIndex] & 0xFF), y - mCharacterYs[charIndex] - charAscent, Graphics.LEFT | Graphics.TOP);
				}
				x += characterWidth + mCharacterSpacing;
			}
			iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
		}
	}
	
	public virtual void  drawString(Graphics g, System.String string_Renamed, int x, int y, int anchor)
	{
		if (mFontImage != null)
		{
			if ((anchor & Graphics.HCENTER) != 0)
			{
				x -= stringWidth(string_Renamed) >> 1;
			}
			else if ((anchor & Graphics.RIGHT) != 0)
			{
				x -= stringWidth(string_Renamed);
			}
			if ((anchor & Graphics.TOP) != 0)
			{
				y += mFontAscent;
			}
			else if ((anchor & Graphics.BOTTOM) != 0)
			{
				y -= mFontDescent;
			}
			if ((anchor & Graphics.VCENTER) != 0)
			{
				return;
			}
			int clipX = g.getClipX();
			int clipY = g.getClipY();
			int clipWidth = g.getClipWidth();
			int clipHeight = g.getClipHeight();
			for (int i = 0; i < string_Renamed.Length; ++i)
			{
				char character = string_Renamed[i];
				int charIndex = getCharIndex(character);
				int characterWidth = mCharacterWidths[charIndex];
				if (character != ' ')
				{
					int charAscent = mCharacterAscents[charIndex];
					int charHeight = mCharacterHeights[charIndex];
					int rightBound = clipX + clipWidth;
					int bottomBound = clipY + clipHeight;
					iWrapper.setClip(System.Math.Max(clipX, x), System.Math.Max(clipY, y - charAscent), System.Math.Max(System.Math.Max(clipX, x), System.Math.Min(rightBound, x + characterWidth)) - System.Math.Max(clipX, x), System.Math.Max(System.Math.Max(clipY, y - charAscent), System.Math.Min(bottomBound, y - charAscent + charHeight)) - System.Math.Max(clipY, y - charAscent));
					g.drawImage(mFontImage, x - (mCharacterXs[charIndex] & 0xFF), y - mCharacterYs[charIndex] - charAscent, Graphics.LEFT | Graphics.TOP);
				}
				x += characterWidth + mCharacterSpacing;
			}
			iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
		}
		else
		{
			// Selects the system font and saves the current color, which is restored after
			// drawing.
			g.setFont(mSystemFont);
			int color = g.getColor();
			// The border is four copies offset one pixel up, left, right and down, drawn in the
			// border color. The anchor point first moves one pixel inward, so the outline stays
			// inside the +2 width and height the font reports.
			if (mEnableSystemBorders)
			{
				if ((anchor & Graphics.LEFT) != 0)
				{
					x += 1;
				}
				else if ((anchor & Graphics.RIGHT) != 0)
				{
					x -= 1;
				}
				if ((anchor & Graphics.TOP) != 0)
				{
					y += 1;
				}
				else if ((anchor & Graphics.BOTTOM) != 0)
				{
					y -= 1;
				}
				g.setColor(mSystemFontBorderColor);
				g.drawString(string_Renamed, x, y - 1, anchor);
				g.drawString(string_Renamed, x - 1, y, anchor);
				g.drawString(string_Renamed, x + 1, y, anchor);
				g.drawString(string_Renamed, x, y + 1, anchor);
			}
			g.setColor(mSystemFontColor);
			g.drawString(string_Renamed, x, y, anchor);
			g.setColor(color);
		}
	}
	
	/// <summary>
	/// Draws one glyph with the same anchoring, clipping and border rules as drawString, without
	/// advancing x.
	/// </summary>
	public virtual void  drawChar(Graphics g, char character, int x, int y, int anchor)
	{
		if (mFontImage != null)
		{
			if ((anchor & Graphics.HCENTER) != 0)
			{
				x -= charWidth(character) >> 1;
			}
			else if ((anchor & Graphics.RIGHT) != 0)
			{
				x -= charWidth(character);
			}
			if ((anchor & Graphics.TOP) != 0)
			{
				y += mFontAscent;
			}
			else if ((anchor & Graphics.BOTTOM) != 0)
			{
				y -= mFontDescent;
			}
			if ((anchor & Graphics.VCENTER) != 0)
			{
				return;
			}
			int clipX = g.getClipX();
			int clipY = g.getClipY();
			int clipWidth = g.getClipWidth();
			int clipHeight = g.getClipHeight();
			int charIndex = getCharIndex(character);
			int characterWidth = mCharacterWidths[charIndex];
			if (character != ' ')
			{
				int charAscent = mCharacterAscents[charIndex];
				int charHeight = mCharacterHeights[charIndex];
				int rightBound = clipX + clipWidth;
				int bottomBound = clipY + clipHeight;
				iWrapper.setClip(System.Math.Max(clipX, x), System.Math.Max(clipY, y - charAscent), System.Math.Max(System.Math.Max(clipX, x), System.Math.Min(rightBound, x + characterWidth)) - System.Math.Max(clipX, x), System.Math.Max(System.Math.Max(clipY, y - charAscent), System.Math.Min(bottomBound, y - charAscent + charHeight)) - System.Math.Max(clipY, y - charAscent));
				g.drawImage(mFontImage, x - (mCharacterXs[charIndex] & 0xFF), y - mCharacterYs[charIndex] - charAscent, Graphics.LEFT | Graphics.TOP);
			}
			iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
		}
		else
		{
			g.setFont(mSystemFont);
			int color = g.getColor();
			if (mEnableSystemBorders)
			{
				if ((anchor & Graphics.LEFT) != 0)
				{
					x += 1;
				}
				else if ((anchor & Graphics.RIGHT) != 0)
				{
					x -= 1;
				}
				if ((anchor & Graphics.TOP) != 0)
				{
					y += 1;
				}
				else if ((anchor & Graphics.BOTTOM) != 0)
				{
					y -= 1;
				}
				g.setColor(mSystemFontBorderColor);
				g.drawChar(character, x, y - 1, anchor);
				g.drawChar(character, x - 1, y, anchor);
				g.drawChar(character, x + 1, y, anchor);
				g.drawChar(character, x, y + 1, anchor);
			}
			g.setColor(mSystemFontColor);
			g.drawChar(character, x, y, anchor);
			g.setColor(color);
		}
	}
	
	private void  hashTableCreate(int size)
	{
		mHashTableEntries = new int[size];
	}
	
	/// <summary>
	/// Uses linear probing from the hashed slot. If every slot is full, the key is not stored.
	/// </summary>
	private void  hashTablePut(char key, short value_Renamed)
	{
		int psuedoRandomIndex = hashTableHashCode(key);
		for (int n = 0; n < mHashTableEntries.Length; n++)
		{
			int entry = mHashTableEntries[psuedoRandomIndex & (mHashTableEntries.Length - 1)];
			if (entry == 0)
			{
				mHashTableEntries[psuedoRandomIndex & (mHashTableEntries.Length - 1)] = ((int) key << 16) | ((int) value_Renamed & 0xFFFF);
				break;
			}
			++psuedoRandomIndex;
		}
	}
	
	/// <summary>
	/// Probing stops at the first empty slot or after one full pass. Keys are compared against the
	/// high 16 bits of each entry.
	/// </summary>
	private int hashTableGet(char key)
	{
		const int MISSING_KEY = 0;
		int psuedoRandomIndex = hashTableHashCode(key);
		for (int n = 0; n < mHashTableEntries.Length; n++)
		{
			int entry = mHashTableEntries[psuedoRandomIndex & (mHashTableEntries.Length - 1)];
			if (entry == MISSING_KEY)
			{
				break;
			}
			if (SupportClass.URShift(entry, 16) == key)
			{
				return entry & 0xFFFF;
			}
			++psuedoRandomIndex;
		}
		return CHARACTER_NOT_FOUND;
	}
	
	/// <summary>
	/// The product may overflow int and go negative. Masking with Length-1 still gives a valid slot
	/// because the mask is non-negative.
	/// </summary>
	private int hashTableHashCode(char key)
	{
		return ((int) key + 0x1234) * ((int) key + 0x4321);
	}
	
	/// <summary>
	/// Text that fits is drawn once, and HCENTER moves x to the middle of the box, so x acts as the
	/// box's left edge. Wider text scrolls inside a clip width pixels wide over a 4000 ms cycle:
	/// held at the start for the first second, scrolled left during the second, held at the end for
	/// the third and scrolled back during the last. For example, 150-pixel text in a 100-pixel box
	/// at timer 1500 is shifted by 25.
	/// </summary>
	public virtual void  drawStringClipped(Graphics g, System.String string_Renamed, int x, int y, int anchor, int width, int timer)
	{
		int textWidth = stringWidth(string_Renamed);
		if (textWidth <= width)
		{
			if ((anchor & Graphics.HCENTER) != 0)
			{
				x += width >> 1;
			}
			drawString(g, string_Renamed, x, y, anchor);
			return ;
		}
		int clipX = g.getClipX();
		int clipY = g.getClipY();
		int clipWidth = g.getClipWidth();
		int clipHeight = g.getClipHeight();
		// The horizontal clip limits drawing to the box, while the vertical extent of the caller's
		// clip is kept.
		iWrapper.setClip(x, clipY, width, clipHeight);
		timer %= STRING_ANIMATION_DURATION;
		int deltaWidth = textWidth - width;
		int offsetX = 0;
		if (timer > 1000 && timer <= 2000)
		{
			timer -= 1000;
			offsetX = deltaWidth * timer / 1000;
		}
		else
		{
			if (timer > 2000 && timer <= 3000)
			{
				timer -= 2000;
				offsetX = deltaWidth;
			}
			else if (timer > 3000)
			{
				timer -= 3000;
				offsetX = deltaWidth - deltaWidth * timer / 1000;
			}
		}
		// Always drawn with BOTTOM | LEFT, whatever anchor was passed, so here y is the bottom
		// line of the text.
		drawString(g, string_Renamed, x - offsetX, y, Graphics.BOTTOM | Graphics.LEFT);
		iWrapper.setClip(clipX, clipY, clipWidth, clipHeight);
	}
}
