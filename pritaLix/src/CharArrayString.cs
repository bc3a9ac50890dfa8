/*
 * A fixed-capacity text buffer. Strings, integers and single characters are appended into one char
 * array that is allocated once, and ToString copies out only the first Length characters. Callers
 * must keep the total within MaxLength, because a write past the array throws
 * IndexOutOfRangeException.
 */
using System;

public class CharArrayString
{
    /// <summary>
    /// mLength counts the valid leading characters; mMaxLength is the array size given to the
    /// constructor.
    /// </summary>
    int mLength, mMaxLength;
    char[] mChars;

    internal virtual int Length
    {
        get
        {
            return this.mLength;
        }
    }
    internal virtual int MaxLength
    {
        get
        {
            return mMaxLength;
        }
    }

    internal CharArrayString(int maxLen)
    {
        mChars = new char[maxLen];
        mLength = 0;
        mMaxLength = maxLen;
    }
    internal virtual char getCharAt(int index)
    {
        return mChars[index];
    }
    internal virtual void clear()
    {
        // Only the count is reset. Old characters stay in the array until later appends overwrite
        // them.
        mLength = 0;
    }
    internal virtual void append(string str)
    {
        char[] temp = str.ToCharArray();
        int j = mLength;

        for (int i = 0, K = str.Length; i < K; ++i)
            mChars[j++] = temp[i];

        mLength = j;
    }

    /// <summary>
    /// Writes the digits in place without a temporary buffer. It first counts the digits, then
    /// fills them from the last position backwards. Example: -42 writes '-', counts j = 2, stores
    /// '2' at pos+1 and '4' at pos, and then advances the length by 2. For int.MinValue, Math.Abs
    /// throws OverflowException.
    /// </summary>
    public virtual void append(int num)
    {
        int pos = mLength;
        if (num < 0)
        {
            mChars[pos++] = '-';
            num = Math.Abs(num);
        }
        int w = num;
        int j = 0;
        // A do-while is used so that zero still counts as one digit and is written as "0".
        do
        {
            ++j;
            w /= 10;
        } while (w > 0);
        for (int i = j - 1; i >= 0; --i)
        {
            mChars[pos + i] = (char) ('0' + num % 10);
            num /= 10;
        }

        pos += j;
        mLength = pos;
    }

    public virtual void append(char ch)
    {
        mChars[mLength++] = ch;
    }

    /// <summary>
    /// Replaces the whole contents with str[start..end), end excluded, appending one character at a
    /// time.
    /// </summary>
    public virtual void putSubstring(string str, int start, int end)
    {
        mLength = 0;
        for (int i = start; i < end; ++i)
            append(str[i]);
    }

    public override string ToString()
    {
        string substr = new string(mChars, 0, mLength);
        return substr;
    }
}
