/*
 * Holds a texture's integer ID together with its width and height as floats.
 */
using evdelix;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using iPhoneUtil.util;

public class TextureInfo
{
    public int texId;
    public float width;
    public float height;
}
