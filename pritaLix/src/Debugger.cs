/*
 * Collects short debug messages in a five-slot ring buffer and paints them over the game screen
 * each frame, along with a moving heartbeat bar and optional profiler text. The public logging
 * calls (verbose, verbosePP, exceptionCaught, doAssert, stopTimer) all funnel through addToBuffer,
 * which overwrites the oldest slot and restarts a ten-second clear countdown. doDraw, called once
 * per frame, lowers that countdown by the wall-clock time since the previous frame and wipes the
 * buffer when it runs out. Output is gated by the static flags at the top, so with DEBUG false the
 * verbose, exception and assert calls add nothing.
 */
using System;

using evdelix;
using evdelix.javax.microedition.lcdui;

/// <summary>
/// Summary description for Debugger.
/// </summary>
public class Debugger
{
	
/// <summary>
/// Master switch: the verbose, exception and assert flags copy it, so turning it on enables all
/// three at once.
/// </summary>
public static readonly bool DEBUG						= false;
public static readonly bool VERBOSE_ON					= DEBUG;
public static readonly bool EXCEPTION_ON				= DEBUG;
public static readonly bool ASSERT_ON					= DEBUG;
public static readonly bool PROFILER_ON					= false;
public static readonly bool USE_RMS						= false;
public static readonly bool PP_VERBOSE_ON				= false;
public static readonly bool DEBUG_TOOLKIT				= false;

/// <summary>
/// Milliseconds without a new message before doDraw wipes the buffer; each new message restarts the
/// count.
/// </summary>
private const int CLEAR_TIME				= 10000;
private const int BUFFER_SIZE				= 5;
/// <summary>
/// White
/// </summary>
private const int DEBUGGER_TEXT_COLOR			=  0xFFFFFF;
private const int DEBUGGER_TEXT_BACKGROUND_COLOR	=   0x000000;

private static String[] sm_buffer					= new String[BUFFER_SIZE];
/// <summary>
/// Slot the next message is written to. It wraps modulo BUFFER_SIZE after each write, so it also
/// marks the oldest entry.
/// </summary>
private static int sm_bufferIndex					= 0;

private static long sm_timer							= 0;
private static String sm_timerString					= "";

private static String sm_heapUsage					= "";

/// <summary>
/// Set before the persisted "debug" record is read, so that record is loaded into the buffer at
/// most once per run.
/// </summary>
private static bool sm_read							= false;

/// <summary>
/// Time of the previous doDraw call. Zero means no frame has been drawn yet, so the first frame
/// does not subtract anything from the clear timer.
/// </summary>
private static long sm_prevTime						= 0;
private static long sm_clearTimer						= CLEAR_TIME;

private static Font sm_font							= null;

/// <summary>
/// Heartbeat position, cycling 0 to 7 through the eight screen-width segments that doDraw paints.
/// </summary>
private static int sm_heartBeat						= 0;

public static void verbose(String a_string)
{
	if (VERBOSE_ON)
	{
		addToBuffer(a_string);	
	}
}

public static void verbosePP(String a_string)
{
	if (PP_VERBOSE_ON)
	{
		addToBuffer(a_string);
	}
}

public static void exceptionCaught(Exception a_caught, String a_string)
{
	if (EXCEPTION_ON)
	{
		SupportClass.WriteStackTrace(a_caught, Console.Error);
		addToBuffer("Exception: " + a_string + ":" + a_caught.ToString());
	}
}

public static void doAssert(bool a_condition, String a_string)
{
	if (ASSERT_ON && !a_condition)
	{
		addToBuffer("Assertion failed: " + a_string);
	}
}

public static void doDraw(Graphics a_graphics)
{
	// Converts DateTime ticks (100 ns each) to milliseconds since the Unix epoch by subtracting
	// the epoch's tick count and dividing by 10000.
	long currentTime = ((System.DateTime.Now.Ticks - 621355968000000000L) / 10000);
	Font prevFont = a_graphics.getFont();
	// The first font seen is kept for every later frame; the caller's own font is restored at the
	// end of the method.
	if (sm_font == null)
	{
		sm_font = prevFont;
	}
	a_graphics.setFont(sm_font);
	int lineHeight = sm_font.getHeight() + 3;

	// Adjust draw timer:
	if (sm_prevTime != 0)
	{
		// Example: with frames 16 ms apart and no new message, the 10000 ms countdown reaches zero
		// after 625 frames.
		sm_clearTimer -= (currentTime - sm_prevTime);
	}
	sm_prevTime = currentTime;

	// Check if anything needs to be cleared:
	if (sm_clearTimer <= 0)
	{
		clear();
		sm_clearTimer = CLEAR_TIME;
	}

	// Read buffer from memory, if set.
	if (USE_RMS && !sm_read)
	{
		sm_read = true;
		sbyte[] b = Toolkit.readRecord("debug");
		if (b != null)
		{
			addToBuffer("RMS:" + new string(SupportClass.ToCharArray(SupportClass.ToByteArray(b))));
		}
	}
	
	int buffer_height = 0;
	int buffset_div_8 = Toolkit.ScreenWidth >> 3;

	// Set heartbeat
	a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
	// The screen width is split into eight segments. Each frame blanks the current segment and
	// lights the next one in the top two pixel rows. Example: with width 240 each segment is 30
	// wide, so heartbeat 3 blanks x=90 and lights x=120.
	a_graphics.fillRect((sm_heartBeat & 0x07) * buffset_div_8, 0, buffset_div_8, 2);
	a_graphics.setColor(DEBUGGER_TEXT_COLOR);
	a_graphics.fillRect(((sm_heartBeat + 1) & 0x07) * buffset_div_8, 0, buffset_div_8, 2);
	sm_heartBeat = (sm_heartBeat + 1) & 0x07;

	// draw PROFILER:
	if (PROFILER_ON)
	{
		a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
		// Four copies offset by one pixel are drawn in the background color, then the text in the
		// foreground color at the center, which gives a one-pixel outline around the text.
		a_graphics.drawString(sm_timerString, 1, buffer_height - 1, (Graphics.TOP | Graphics.LEFT));
		a_graphics.drawString(sm_timerString, 1, buffer_height + 1, (Graphics.TOP | Graphics.LEFT));
		a_graphics.drawString(sm_timerString, 0, buffer_height    , (Graphics.TOP | Graphics.LEFT));
		a_graphics.drawString(sm_timerString, 2, buffer_height    , (Graphics.TOP | Graphics.LEFT)); 
		a_graphics.setColor(DEBUGGER_TEXT_COLOR);
		a_graphics.drawString(sm_timerString, 1, buffer_height    , (Graphics.TOP | Graphics.LEFT)); 
		buffer_height += lineHeight;

		a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
		a_graphics.drawString(sm_heapUsage, 1, buffer_height - 1, (Graphics.TOP | Graphics.LEFT));
		a_graphics.drawString(sm_heapUsage, 1, buffer_height + 1, (Graphics.TOP | Graphics.LEFT));
		a_graphics.drawString(sm_heapUsage, 0, buffer_height    , (Graphics.TOP | Graphics.LEFT));
		a_graphics.drawString(sm_heapUsage, 2, buffer_height    , (Graphics.TOP | Graphics.LEFT)); 
		a_graphics.setColor(DEBUGGER_TEXT_COLOR);
		a_graphics.drawString(sm_heapUsage, 1, buffer_height    , (Graphics.TOP | Graphics.LEFT)); 
		buffer_height += lineHeight;
	}

	// draw buffer itself:
	// draw first element
	int bufferIndex = sm_bufferIndex - 1;
	if (bufferIndex < 0)
	{
		bufferIndex = BUFFER_SIZE - 1;
	}
	do
	{
		if (sm_buffer[bufferIndex] != null)
		{
			// Long messages are wrapped to the screen width, and each wrapped piece gets its own
			// line.
			String[] lines = splitString (sm_buffer[bufferIndex], sm_font, Toolkit.ScreenWidth);
			for (int i = 0; i < lines.Length; i++)
			{
				// draw string with border
				a_graphics.setColor(DEBUGGER_TEXT_BACKGROUND_COLOR);
				a_graphics.drawString(lines[i], 1, buffer_height - 1, (Graphics.TOP | Graphics.LEFT));
				a_graphics.drawString(lines[i], 1, buffer_height + 1, (Graphics.TOP | Graphics.LEFT));
				a_graphics.drawString(lines[i], 0, buffer_height    , (Graphics.TOP | Graphics.LEFT));
				a_graphics.drawString(lines[i], 2, buffer_height    , (Graphics.TOP | Graphics.LEFT)); 
				a_graphics.setColor(DEBUGGER_TEXT_COLOR);
				a_graphics.drawString(lines[i], 1, buffer_height    , (Graphics.TOP | Graphics.LEFT)); 
				buffer_height += lineHeight;
			}
		}

		bufferIndex--;
		if (bufferIndex < 0)
		{
			bufferIndex = BUFFER_SIZE - 1;
		}
	}
	while (bufferIndex != sm_bufferIndex);
	
	a_graphics.setFont(prevFont);
}

private static void addToBuffer(String a_string)
{
	// Writing first and then advancing keeps sm_bufferIndex on the oldest slot, which the next
	// call overwrites.
	sm_buffer[sm_bufferIndex] = a_string;
	sm_bufferIndex++;
	sm_bufferIndex %= BUFFER_SIZE;

	if(USE_RMS)
	{
		if (!sm_read)
		{
			// Set before the recursive call so the nested addToBuffer does not read the record
			// again.
			sm_read = true;
			sbyte[] b = Toolkit.readRecord("debug");
			if (b != null)
			{
				addToBuffer("RMS:" + new string(SupportClass.ToCharArray(SupportClass.ToByteArray(b))));
			}
		}
		// The current message is then stored under the same record name.
		Toolkit.writeRecord("debug", SupportClass.ToSByteArray(SupportClass.ToByteArray(a_string)), 1);
	}

	// Reset clear timer:
	sm_clearTimer = CLEAR_TIME;
}

public static void clear()
{
	for (int i = 0; i < sm_buffer.Length; i++)
	{
		sm_buffer[i] = null;
	}
	sm_timerString = "";
	sm_heapUsage = "";
}

public static void startTimer()
{
	if (PROFILER_ON)
	{
		// Start timer:
		sm_timer = ((System.DateTime.Now.Ticks - 621355968000000000L) / 10000);
	}
}

public static void stopTimer()
{
	if (PROFILER_ON)
	{
		// Stop timer:
		sm_timer = ((System.DateTime.Now.Ticks - 621355968000000000L) / 10000) - sm_timer;
		sm_timerString = "Time: " + sm_timer;
		addToBuffer(sm_timerString);
	}
}

private static String[] splitString(String text, Font font, int maxWidth)
{
	// The separator is the two-character sequence of a backslash and the letter n, not a newline
	// character. Its length of two is skipped after each finished segment that is not at the end
	// of the text.
	string lineSplitter = "\\n";
	int prevPos = 0;
	int pos;
	int endPos = 0;
	int endPosLen = text.Length;
	evdelix.java.util.Vector lines = new evdelix.java.util.Vector();
	while (endPos < endPosLen)
	{
		// Each outer pass handles one separator-delimited segment; when no separator remains, the
		// segment runs to the end of the text. Empty text never enters the loop and yields an
		// empty array.
		endPos = text.IndexOf(lineSplitter, prevPos);
		if (endPos == -1)
		{
			endPos = endPosLen;
		}

		bool endOfLine = false;
		while (!endOfLine)
		{
			pos = prevPos;
			int lineWidth = 0;
			int lastWordIndex = -1;
			// Measures character by character until the width reaches maxWidth or the segment
			// ends, remembering the position just after the last space.
			while (lineWidth < maxWidth && pos < endPos)
			{
				char c = text[pos];
				lineWidth += font.stringWidth(string.Concat(c));
				pos++;

				if (c == (char)' ')
				{
					lastWordIndex = pos;
				}
			}
			// Example with maxWidth 50 and every glyph 10 wide, text "ab cdefg": measuring stops
			// at width 50 after "ab cd", so the line breaks after the space and takes "ab ". The
			// next pass fits "cdefg" exactly and ends the segment.
			if (pos == endPos && lineWidth <= maxWidth)
			{
				endOfLine = true;
			} 
			else if (lastWordIndex != -1) 
			{
				pos = lastWordIndex;
			} 
			else 
			{
				// With no space to break at, the last measured character is dropped. At least one
				// character is always taken, so the loop still advances when a single glyph is
				// wider than maxWidth.
				pos--;
				if (pos <= prevPos)
					pos = prevPos + 1;
			}		
			
			//substring extracts
			lines.addElement( text.Substring( prevPos, (pos - prevPos) ) );
			if (endOfLine && pos < endPosLen)
			{
				//if no more text, no need to skip line splitter
				pos += lineSplitter.Length;
			}
			prevPos = pos;
		}
	}

	string[] result = new string[lines.size()];
	for (int i=0; i<result.Length; i++)
	{
		//trims out extra whitespace
		result[i] = ((string) lines.elementAt(i)).Trim();
	}

	return result;
}

} // End of class Debugger
