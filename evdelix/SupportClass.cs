/*
 * Static helpers that the converted Java code calls for behaviour C# lacks or names differently.
 * They cover the unsigned shift, resources opened from the Content folder, raw byte/sbyte array
 * copies, UTF-8 conversions, stack-trace printing, copying texture pixels and a small thread
 * wrapper.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using evdelix.java.io;

/// <summary>
/// Helpers the J2ME-to-C# conversion relies on: Java operators, resource streams and array conversions.
/// </summary>
public class SupportClass
{
    /// <summary>
    /// Java's unsigned right shift (>>>).
    /// </summary>
    public static int URShift(int number, int bits)
    {
        // Casting to uint makes the shift fill with zeros. Example: URShift(-8, 1) turns
        // 0xFFFFFFF8 into 0x7FFFFFFC. As in Java, only the low five bits of the shift count are
        // used.
        return (int)((uint)number >> bits);
    }

    /// <summary>
    /// Opens a resource of the content folder; null when it does not exist.
    /// </summary>
    public static InputStream getResourceAsStream(string name)
    {
        // Any exception while opening becomes null, not only a missing file, matching Java's null
        // result.
        try
        {
            // Leading slashes are removed, so "/a/b.png" opens Content/a/b.png.
            return new FStream(TitleContainer.OpenStream("Content/" + name.TrimStart('/')));
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The content name of a resource: "/123.png" becomes "123".
    /// </summary>
    public static string getResourceName(string name)
    {
        name = name.TrimStart('/');
        int dot = name.LastIndexOf('.');
        // The extension is cut only when the last dot comes after the last slash: "a.b/c" is kept
        // whole and "/x/y.png" gives "x/y".
        return dot > name.LastIndexOf('/') ? name.Substring(0, dot) : name;
    }

    public static byte[] convertSByteToByte(sbyte[] data)
    {
        byte[] result = new byte[data.Length];
        // BlockCopy copies raw bits, so values are reinterpreted: sbyte -1 becomes byte 255.
        Buffer.BlockCopy(data, 0, result, 0, data.Length);
        return result;
    }

    public static sbyte[] convertByteToSByte(byte[] data)
    {
        sbyte[] result = new sbyte[data.Length];
        Buffer.BlockCopy(data, 0, result, 0, data.Length);
        return result;
    }

    public static void convertByteToSByte(byte[] source, sbyte[] target)
    {
        // Copies only as many bytes as the shorter array holds; the rest of target is left as it
        // was.
        Buffer.BlockCopy(source, 0, target, 0, Math.Min(source.Length, target.Length));
    }

    public static void copyTexture(Texture2D source, RenderTarget2D target)
    {
        Color[] data = new Color[source.Width * source.Height];
        source.GetData<Color>(data);
        // The data covers the whole source texture, Width * Height pixels, and is written from the
        // target's start.
        target.SetData<Color>(data);
    }

    public static byte[] ToByteArray(sbyte[] data)
    {
        return convertSByteToByte(data);
    }

    public static byte[] ToByteArray(string data)
    {
        return System.Text.Encoding.UTF8.GetBytes(data);
    }

    public static sbyte[] ToSByteArray(byte[] data)
    {
        return convertByteToSByte(data);
    }

    public static char[] ToCharArray(byte[] data)
    {
        return System.Text.Encoding.UTF8.GetChars(data);
    }

    public static void WriteStackTrace(Exception exception, TextWriter writer)
    {
        writer.WriteLine(exception.ToString());
        writer.Flush();
    }

    public class ThreadClass
    {
        private System.Threading.Thread thread;

        public ThreadClass(System.Threading.ThreadStart start)
        {
            thread = new System.Threading.Thread(start);
        }

        public void Join()
        {
            thread.Join();
        }
    }
}
