/*
 * Loads animation resources into flat short arrays, keeps a cache of images indexed by resource
 * slot with reference counts, fills ellipses and polygons row by row, and builds uncompressed PNG
 * files from raw pixels. loadAnimation turns a byte resource into a header, a table of pointer,
 * delay and alpha for each frame, and the frame data blocks. modImgRefCounter walks that same
 * layout to change smImageReferences, and releaseUnreferencedImages then drops cached images whose
 * count is zero. Entries in smImageHandles are loaded one per loadNext call, and the list is
 * cleared after the last one. createPng writes stored deflate blocks inside a zlib stream and uses
 * the adler32 and crc32 helpers for its checksums.
 */
using evdelix.javax.microedition.lcdui;
using System;
public class VelronoUtilities
{
    /// <summary>
    /// Number of fractional bits in the 16.16 fixed-point scale values, so 1 &lt;&lt; 16 means
    /// unscaled; getImage and adler32 also use it simply as a 16-bit shift.
    /// </summary>
    public const int SCALE_ACCURACY = 16;
    /// <summary>
    /// Each image entry in smImageHandles takes five ints, read by loadNext in this order: slot,
    /// resource id, palette index, transformation, scale.
    /// </summary>
    private const int IMAGE_HANDLE_SIZE = 5;
    public const int PIXELS_24BIT = 254;
    /// <summary>
    /// 255 has three jobs here: it masks a signed byte to its unsigned value, it marks a frame
    /// pointer byte as "this frame has its own data", and it is the frame alpha that does not count
    /// as using alpha.
    /// </summary>
    public const int PIXELS_32BIT = 255;
    public const int PIXELS_INDEXED = -1;
    public const int TRANSFORMATION_BIT = 13;
    private const int SCALING_BIT = 11;
    /// <summary>
    /// Bit 15 of a stored frame pointer; when set, the frame reuses another frame's data, and
    /// FRAME_POINTER_MASK recovers the offset.
    /// </summary>
    private const int FRAME_POINTER_REFERENCE_BIT = 32768;
    public const int COLLISION_BOX_LEN = 5;
    public const int TRANSFORMATION_NONE = 0;
    public const int TRANSFORMATION_FLIP_HORIZONTAL = 1;
    public const int TRANSFORMATION_FLIP_VERTICAL = 2;
    public const int RENDERABLE_TYPE_IMAGE = 1;
    public const int RENDERABLE_TYPE_FILLEDRECT = 2;
    public const int RENDERABLE_TYPE_RECT = 3;
    public const int RENDERABLE_TYPE_LINE = 4;
    public const int RENDERABLE_TYPE_FILLEDCIRCLE = 5;
    public const int RENDERABLE_TYPE_FILLEDPOLYGON = 6;
    /// <summary>
    /// Indices into an animation array: bounds at 0 to 3, frame count at 4, then the per-frame
    /// table from index 5.
    /// </summary>
    public const int X = 0;
    public const int Y = 1;
    public const int WIDTH = 2;
    public const int HEIGHT = 3;
    public const int FRAMECOUNT = 4;
    public const int FRAME_POINTER_START = 5;
    /// <summary>
    /// Each frame takes three consecutive shorts in the table: pointer, delay, alpha.
    /// </summary>
    public const int FRAME_PARAM_COUNT = 3;
    public const bool USE_ALPHA_FRAMES = true;
    public const bool ENABLE_FILLED_POLYGONS = true;
    public const bool ENABLE_FILLED_CIRCLES = true;
    /// <summary>
    /// 65536, which is 1.0 in 16.16 fixed point; createPng skips the per-pixel source coordinate
    /// scaling when given this value.
    /// </summary>
    public static readonly int NO_SCALING;
    private static readonly int INITIAL_SIZE;
    /// <summary>
    /// Pending image loads, IMAGE_HANDLE_SIZE ints per entry; smCurrentLoadingStep is the next
    /// entry and smImageHandlesSize the entry count.
    /// </summary>
    private static int[] smImageHandles;
    private static int smImageHandlesSize;
    private static int smCurrentLoadingStep;
    /// <summary>
    /// smImages, smImageReferences and smImageIDs are indexed by the same slot number and are sized
    /// from the resource count in the static constructor.
    /// </summary>
    public static evdelix.java.util.Vector smImages;
    private static short[] smImageReferences;
    private static int[] smImageIDs;
    public static readonly bool USE_NOKIAUI_TRANSFORMATIONS;
    public static readonly bool USE_MIDP2_TRANSFORMATIONS;
    public static readonly bool USE_REALTIME_TRANSFORMATIONS;
    public static readonly bool USE_REALTIME_TRANSFORMATIONS_FOR_ALPHA_IMAGES;
    /// <summary>
    /// Keeps the low 11 bits of an image record's id field, which modImgRefCounter uses as the
    /// index into smImageReferences.
    /// </summary>
    public static readonly int PALETTE_ID_MASK;
    public static readonly int FRAME_POINTER_MASK;
    /// <summary>
    /// Set in the static constructor to 5, 6 and 7: the pointer, delay and alpha slots of frame 0;
    /// frame i adds i * 3.
    /// </summary>
    public static readonly int FRAME_POINTER;
    public static readonly int FRAME_DELAY;
    public static readonly int FRAME_ALPHA;
    /// <summary>
    /// Returned by both loadAnimation overloads for an invalid id or null bytes; it is one shared
    /// array instance, so callers must not modify it.
    /// </summary>
    private static readonly short[] EMPTY_ANIMATION;
    /// <summary>
    /// Number of entries in the pending load list, reset to 0 when the list is cleared.
    /// </summary>
    public static int AdditionalLoadingCount { get { return smImageHandlesSize; } }
    /// <summary>
    /// Off-screen image, its Graphics and an int pixel buffer, sized by checkAlphaBufferSize to fit
    /// the largest animation that uses a frame alpha other than 255.
    /// </summary>
    public static Image smBufferImage;
    public static Graphics smBufferGraphics;
    public static int[] smBuffer;
    public static void initialize()
    {
        ResourceManager.readAllAnimations();
    }
    /// <summary>
    /// Parses one animation resource into a short array. Header bytes: two big-endian bytes for the
    /// array length, one flag byte, one frame count byte. Then come the bounds, the frame pointer
    /// bytes, the delays, the alphas, and finally the data of each frame that has its own. When
    /// loadImages is false, the pending image load step is reset to 0.
    /// </summary>
    public static short[] loadAnimation(int resourceID, bool loadImages)
    {
        // Flag bits of header byte 2: bit 0 set means coordinates are two bytes, bit 1 set means
        // frame delays are two bytes.
        int MASK_MIXED_BLIT_MODES = 1;
        int MASK_PACKED_FRAME_STRUCTURE = 2;
        if (resourceID == ResourceIDs_Fields.RID_INVALID)
        {
            return EMPTY_ANIMATION;
        }
        if (!loadImages)
        {
            smCurrentLoadingStep = 0;
        }
        bool usesAlpha = false;
        sbyte[] b = Toolkit.getResourceBytes(resourceID);
        int l = b.Length;
        // The resource states the final array length up front; it must cover every short written
        // below, or an index past the end throws.
        short[] anim = new short[((b[0] & PIXELS_32BIT) << 8) | (b[1] & PIXELS_32BIT)];
        bool intCoords = (b[2] & MASK_MIXED_BLIT_MODES) == 0;
        bool shortDelay = (b[2] & MASK_PACKED_FRAME_STRUCTURE) == 0;
        int frameCount = b[3] & PIXELS_32BIT;
        int pos = 4;
        // One-byte bounds keep x and y signed (-128 to 127) and width and height unsigned (0 to
        // 255); two-byte values are big-endian with a signed high byte.
        if (intCoords)
        {
            anim[0] = b[pos++];
            anim[1] = b[pos++];
            anim[2] = (short)(b[pos++] & PIXELS_32BIT);
            anim[3] = (short)(b[pos++] & PIXELS_32BIT);
        }
        else
        {
            anim[0] = (short)((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT));
            anim[1] = (short)((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT));
            anim[2] = (short)((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT));
            anim[3] = (short)((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT));
        }
        if (frameCount != 0)
        {
            for (int i = 0; i < frameCount; ++i)
            {
                // A pointer byte of 255 means the frame carries its own data; any other value is
                // the index of the frame whose data it reuses.
                anim[FRAME_POINTER + i * FRAME_PARAM_COUNT] = (short)(b[pos++] & PIXELS_32BIT);
            }
            for (int i = 0; i < frameCount; ++i)
            {
                if (shortDelay)
                {
                    anim[FRAME_DELAY + i * FRAME_PARAM_COUNT] = (short)(b[pos++] & PIXELS_32BIT);
                }
                else
                {
                    anim[FRAME_DELAY + i * FRAME_PARAM_COUNT] = (short)(((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT)));
                }
            }
            for (int i = 0; i < frameCount; ++i)
            {
                // Any alpha other than 255 sets usesAlpha, which later makes checkAlphaBufferSize
                // grow the off-screen buffer to this animation's bounds.
                int alpha = b[pos++] & PIXELS_32BIT;
                anim[FRAME_ALPHA + i * FRAME_PARAM_COUNT] = (short)alpha;
                usesAlpha |= (alpha != PIXELS_32BIT);
            }
        }
        else
        {
            // A resource with zero frames still yields one frame with its own data, the maximum
            // short delay of 32767, and alpha 255.
            frameCount = 1;
            anim[FRAME_POINTER] = PIXELS_32BIT;
            anim[FRAME_DELAY] = 32767;
            anim[FRAME_ALPHA] = PIXELS_32BIT;
        }
        anim[FRAMECOUNT] = (short)frameCount;
        // Frame data starts right after the frame table; with 3 frames that is 5 + 3 * 3 = 14.
        int tmpSize = FRAME_POINTER_START + frameCount * FRAME_PARAM_COUNT;
        for (int i = 0; i < frameCount; ++i)
        {
            int frameStart = tmpSize;
            int ptr = anim[FRAME_POINTER + i * FRAME_PARAM_COUNT];
            // The first short of a frame's data is the count of the five-short entries that
            // follow; its slot is reserved now and filled once the zero terminator is reached.
            if (ptr == PIXELS_32BIT)
            {
                int blockCount = 0;
                int blockCountIndex = tmpSize;
                tmpSize++;
                int flags = b[pos++] & PIXELS_32BIT;
                while (flags != 0)
                {
                    // Each entry starts with its flag byte minus one, since a flag byte of 0 ends
                    // the list; flag 1 is stored as 0.
                    anim[tmpSize++] = (short)(flags - 1);
                    if (intCoords)
                    {
                        anim[tmpSize++] = b[pos++];
                        anim[tmpSize++] = b[pos++];
                        anim[tmpSize++] = (short)(b[pos++] & PIXELS_32BIT);
                        anim[tmpSize++] = (short)(b[pos++] & PIXELS_32BIT);
                    }
                    else
                    {
                        anim[tmpSize++] = (short)(((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT)));
                        anim[tmpSize++] = (short)(((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT)));
                        anim[tmpSize++] = (short)(((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT)));
                        anim[tmpSize++] = (short)(((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT)));
                    }
                    flags = (b[pos++] & PIXELS_32BIT);
                    blockCount++;
                }
                anim[blockCountIndex] = (short)blockCount;
                // Next comes a second list of drawing records with its own count slot; it is read
                // only while resource bytes remain.
                int collisionBoxCount = 0;
                blockCountIndex = tmpSize;
                if (pos < l)
                {
                    tmpSize++;
                    // Record types are read as signed bytes and 0 ends the list; the type values
                    // are the RENDERABLE_TYPE constants.
                    int id = b[pos++];
                    while (id != 0)
                    {
                        anim[tmpSize++] = (short)id;
                        // An image record is four shorts: type, x, y and one id slot. Here the
                        // five following bytes, plus one more when PIXEL_FORMAT is set, are
                        // skipped, and the id slot is reserved but left at 0.
                        if (id == RENDERABLE_TYPE_IMAGE)
                        {
                            if (intCoords)
                            {
                                anim[tmpSize++] = b[pos++];
                                anim[tmpSize++] = b[pos++];
                            }
                            else
                            {
                                anim[tmpSize++] = (short)((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT));
                                anim[tmpSize++] = (short)((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT));
                            }
                            pos += COLLISION_BOX_LEN;
                            if ((ResourceIDs_Fields.PIXEL_FORMAT))
                            {
                                ++pos;
                            }
                            ++tmpSize;
                        }
                        else
                        {
                            // The signed byte is masked to 16 bits and cast back to short, so byte
                            // -3 becomes 0xFFFD and is stored as -3; the next value is a
                            // big-endian 16-bit number.
                            anim[tmpSize++] = (short)(b[pos++] & 0xFFFF);
                            anim[tmpSize++] = (short)(((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT)));
                            if (intCoords)
                            {
                                // With one-byte coordinates a polygon stores its point count and
                                // then count * 2 signed bytes; a line stores two signed x,y pairs,
                                // and the other shapes store a signed x,y and an unsigned width
                                // and height.
                                if (id == RENDERABLE_TYPE_FILLEDPOLYGON)
                                {
                                    int count = (b[pos++] & PIXELS_32BIT);
                                    anim[tmpSize++] = (short)count;
                                    count <<= 1;
                                    while (--count >= 0)
                                    {
                                        anim[tmpSize++] = b[pos++];
                                    }
                                }
                                else
                                {
                                    anim[tmpSize++] = b[pos++];
                                    anim[tmpSize++] = b[pos++];
                                    if (id == RENDERABLE_TYPE_LINE)
                                    {
                                        anim[tmpSize++] = b[pos++];
                                        anim[tmpSize++] = b[pos++];
                                    }
                                    else
                                    {
                                        anim[tmpSize++] = (short)(b[pos++] & PIXELS_32BIT);
                                        anim[tmpSize++] = (short)(b[pos++] & PIXELS_32BIT);
                                    }
                                }
                            }
                            else
                            {
                                // With two-byte coordinates every non-polygon shape stores four
                                // shorts, so each non-image, non-polygon record is seven shorts,
                                // which is what modImgRefCounter skips.
                                int count = 4;
                                if (id == RENDERABLE_TYPE_FILLEDPOLYGON)
                                {
                                    count = (b[pos++] & PIXELS_32BIT);
                                    anim[tmpSize++] = (short)count;
                                    count <<= 1;
                                }
                                while (--count >= 0)
                                {
                                    anim[tmpSize++] = (short)(((b[pos++] << 8) | (b[pos++] & PIXELS_32BIT)));
                                }
                            }
                        }
                        ++collisionBoxCount;
                        // The list also ends when the bytes run out, in which case no zero
                        // terminator is read.
                        if (pos == l)
                        {
                            break;
                        }
                        id = b[pos++];
                    }
                }
                anim[blockCountIndex] = (short)collisionBoxCount;
            }
            else
            {
                // The referenced frame's pointer has already been turned into an offset only if
                // its index is lower than i. Example: with two frames, frame 0 at offset 11 and
                // frame 1 pointing to 0, frame 1 stores 11 | 32768.
                frameStart = anim[FRAME_POINTER + ptr * FRAME_PARAM_COUNT] | FRAME_POINTER_REFERENCE_BIT;
            }
            anim[FRAME_POINTER + i * FRAME_PARAM_COUNT] = (short)frameStart;
        }
        if (usesAlpha)
        {
            checkAlphaBufferSize(anim[WIDTH], anim[HEIGHT]);
        }
        return anim;
    }
    /// <summary>
    /// Grows the shared off-screen image and pixel buffer so they cover width by height; an
    /// existing buffer that is large enough is kept as is.
    /// </summary>
    public static void checkAlphaBufferSize(int width, int height)
    {
        if (smBufferImage == null || width > smBufferImage.getWidth() || height > smBufferImage.getHeight())
        {
            // The new size gets 20% headroom and never shrinks below the current one: a 100x50
            // request on no buffer gives 120x60, and a later 130x40 request gives 156x60.
            int scale = 120;
            int newWidth = (width * scale / 100);
            int newHeight = (height * scale / 100);
            if (smBufferImage != null)
            {
                newWidth = Math.Max(newWidth, smBufferImage.getWidth());
                newHeight = Math.Max(newHeight, smBufferImage.getHeight());
            }
            smBufferImage = Image.createImage(newWidth, newHeight);
            smBufferGraphics = smBufferImage.getGraphics();
            smBuffer = new int[newWidth * newHeight];
        }
    }
    public static short[] loadAnimation(int resourceID)
    {
        return loadAnimation(resourceID, false);
    }
    /// <summary>
    /// Loads each id in order with the same loadImages flag; an empty id array gives an empty
    /// result.
    /// </summary>
    public static short[][] loadAnimations(int[] resourceIDs, bool loadImages)
    {
        short[][] anims = new short[resourceIDs.Length][];
        for (int i = 0; i < resourceIDs.Length; ++i)
        {
            anims[i] = loadAnimation(resourceIDs[i], loadImages);
        }
        return anims;
    }
    public static short[][] loadAnimations(int[] resourceIDs)
    {
        return loadAnimations(resourceIDs, false);
    }
    /// <summary>
    /// Reads a six-byte image header: the high nibble of byte 0 plus one as the palette type, bytes
    /// 1 to 4 as a big-endian pixel data id, and byte 5 as the palette index. The last two are used
    /// only when PIXEL_FORMAT is set and are PIXELS_INDEXED otherwise. An invalid id returns null.
    /// </summary>
    public static Image getImage(int resourceId, int transformation, int scale)
    {
        Image img = null;
        if (resourceId != ResourceIDs_Fields.RID_INVALID)
        {
            sbyte[] data = Toolkit.getResourceBytes(resourceId);
            int paletteType = (ResourceIDs_Fields.PIXEL_FORMAT) ? ((data[0] >> 4) + 1) : PIXELS_INDEXED;
            int pixelDataId = (data[1] << 24) | ((data[2] & PIXELS_32BIT) << SCALE_ACCURACY) | ((data[3] & PIXELS_32BIT) << 8) | (data[4] & PIXELS_32BIT);
            int paletteIndex = (ResourceIDs_Fields.PIXEL_FORMAT) ? (data[5] & PIXELS_32BIT) : PIXELS_INDEXED;
            // The private overload called here uses only the pixel data id; the palette,
            // transformation and scale arguments do not change the result.
            img = getImage(pixelDataId, paletteIndex, transformation, scale * paletteType);
        }
        return img;
    }
    /// <summary>
    /// Empties the image cache, replaces the id and reference arrays with new zeroed arrays of the
    /// initial size, and drops any pending load list.
    /// </summary>
    public static void freeImageResources()
    {
        smImages.removeAllElements();
        smImageIDs = new int[INITIAL_SIZE];
        smImageReferences = new short[INITIAL_SIZE];
        clearImageLoadingList();
    }
    /// <summary>
    /// Loads one pending image per call so loading can be spread over several frames. The handle
    /// list must hold at least smCurrentLoadingStep + 1 entries. The scale is shifted into 16.16
    /// form, and the four-argument call goes to the private getImage, so the resource id is passed
    /// directly as the pixel data id.
    /// </summary>
    public static void loadNext()
    {
        int i = smCurrentLoadingStep * IMAGE_HANDLE_SIZE;
        int imageSlot = smImageHandles[i++];
        int resourceId = smImageHandles[i++];
        int paletteIndex = smImageHandles[i++];
        int transformation = smImageHandles[i++];
        int scale = smImageHandles[i];
        // A slot that already holds an image is not reloaded, but the step still advances.
        if (smImages.elementAt(imageSlot) == null)
        {
            smImages.setElementAt(getImage(resourceId, paletteIndex, transformation, scale << SCALE_ACCURACY), imageSlot);
        }
        ++smCurrentLoadingStep;
        // After the last entry the list is cleared, so AdditionalLoadingCount drops to 0.
        if (smCurrentLoadingStep == smImageHandlesSize)
        {
            clearImageLoadingList();
        }
    }
    private static void clearImageLoadingList()
    {
        smImageHandles = null;
        smCurrentLoadingStep = 0;
        smImageHandlesSize = 0;
    }
    /// <summary>
    /// Swaps blockSize consecutive ints starting at index1 with those starting at index2; a
    /// blockSize of zero or less does nothing.
    /// </summary>
    public static void swap(int[] array, int index1, int index2, int blockSize)
    {
        while (--blockSize >= 0)
        {
            int tmp = array[index1];
            array[index1] = array[index2];
            array[index2] = tmp;
            ++index1;
            ++index2;
        }
    }
    private static Image getImage(int pixelDataId, int paletteIndex, int transformation, int scale)
    {
        return Toolkit.getImage(pixelDataId);
    }
    /// <summary>
    /// Adds inc to the reference count of every image used by frames that carry their own data;
    /// frames marked with FRAME_POINTER_REFERENCE_BIT are skipped, so shared data is counted once.
    /// Counts are clamped at 0, and a null animation is ignored.
    /// </summary>
    public static void modImgRefCounter(short[] animation, int inc)
    {
        if (animation != null)
        {
            int framecount = animation[FRAMECOUNT];
            while (--framecount >= 0)
            {
                int fp = animation[FRAME_POINTER + framecount * FRAME_PARAM_COUNT];
                if ((fp & FRAME_POINTER_REFERENCE_BIT) == 0)
                {
                    // Skips the count and the five-short entries of the first list (3 entries skip
                    // 16 shorts) to reach the drawing record count.
                    fp += animation[fp] * 5 + 1;
                    int r = animation[fp++];
                    while (--r >= 0)
                    {
                        int type = animation[fp];
                        if (type == RENDERABLE_TYPE_IMAGE)
                        {
                            // Steps from the type over x and y to the id slot, and leaves fp at
                            // the next record after reading it.
                            fp += 3;
                            int id = animation[fp++] & PALETTE_ID_MASK;
                            int counter = smImageReferences[id] + inc;
                            if (counter < 0)
                            {
                                counter = 0;
                            }
                            smImageReferences[id] = (short)counter;
                        }
                        else if (type == RENDERABLE_TYPE_FILLEDPOLYGON)
                        {
                            // A polygon record is type, two values, point count, then count * 2
                            // coordinates.
                            fp += 3;
                            int count = animation[fp++];
                            fp += (count << 1);
                        }
                        else
                        {
                            // Every other shape record is seven shorts long, as written by
                            // loadAnimation.
                            fp += 7;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets up the derived constants and sizes the image cache arrays to the resource count.
    /// </summary>
    static VelronoUtilities()
    {
        {
            NO_SCALING = 1 << SCALE_ACCURACY;
            INITIAL_SIZE = ResourceIDs_Fields.NUMBER_OF_RESOURCES;
            smImages = new evdelix.java.util.Vector(INITIAL_SIZE, INITIAL_SIZE);
            smImageReferences = new short[INITIAL_SIZE];
            smImageIDs = new int[INITIAL_SIZE];
            // (1 << 11) - 1 = 2047.
            PALETTE_ID_MASK = (1 << SCALING_BIT) - 1;
            FRAME_POINTER_MASK = FRAME_POINTER_REFERENCE_BIT - 1;
            FRAME_POINTER = FRAME_POINTER_START;
            FRAME_DELAY = FRAME_POINTER + 1;
            FRAME_ALPHA = FRAME_DELAY + 1;
            // Frame 0 points to index 7, so its alpha slot, 0, doubles as a zero entry count, and
            // index 8 gives a zero record count; modImgRefCounter goes from 7 to 8 and finds
            // nothing to count.
            EMPTY_ANIMATION = new short[] { 0, 0, 0, 0, 1, 7, 32767, 0, 0 };
            USE_NOKIAUI_TRANSFORMATIONS = false;
            USE_MIDP2_TRANSFORMATIONS = true;
            USE_REALTIME_TRANSFORMATIONS = USE_MIDP2_TRANSFORMATIONS || USE_NOKIAUI_TRANSFORMATIONS;
            USE_REALTIME_TRANSFORMATIONS_FOR_ALPHA_IMAGES = true;
        }
    }
    /// <summary>
    /// Scratch arrays for fillPolygon, shared by every call and replaced by larger ones when a
    /// polygon has more than their length of points.
    /// </summary>
    private static int[] smPolygonEdge = new int[32];
    private static int[] smEdgeStartY = new int[32];
    private static int[] smEdgeEndY = new int[32];
    private static int[] smEdgeStartX = new int[32];
    private static int[] smEdgeDeltaX = new int[32];
    private static int[] smStopPoint = new int[32];
    /// <summary>
    /// Fills an ellipse one row at a time, working from the top row down to the center row and
    /// mirroring each span below the center. radiusX must not be 0 because it is a divisor.
    /// </summary>
    public static void fillEllipse(Graphics g, int centerX, int centerY, int radiusX, int radiusY)
    {
        int accuracyShift = 8;
        int radiusYPow2 = radiusY * radiusY;
        // The squared ratio (ry/rx)² is kept with 16 fractional bits, so x² times it, shifted
        // right by 16, is compared against ry² - y² to decide whether x lies inside the row.
        int xYRatio = ((radiusY << accuracyShift) / radiusX);
        xYRatio *= xYRatio;
        // xPow2xYRatio holds x² built up from odd numbers (0, 1, 4, 9 as oldXPow2xYRatio goes -1,
        // 1, 3, 5), and x is kept across rows because the span only widens toward the center.
        int x = 0, xPow2xYRatio = 0, oldXPow2xYRatio = -1;
        for (int y = -radiusY; y <= 0; ++y)
        {
            int radiusYPow2MinusYPow2 = radiusYPow2 - y * y;
            for (; x <= radiusX; ++x)
            {
                // Picks the largest x that is inside while x + 1 is outside or x is the radius.
                // With rx = ry = 2 the spans come out 1, 3, 5 pixels wide for y = -2, -1, 0.
                if (((xPow2xYRatio * xYRatio >> (accuracyShift << 1)) <= radiusYPow2MinusYPow2) && (x == radiusX || ((xPow2xYRatio + oldXPow2xYRatio + 2) * xYRatio >> (accuracyShift << 1)) > radiusYPow2MinusYPow2))
                {
                    // The span starts at centerX - x - 1 and is 2x + 1 wide; the center row y = 0
                    // is drawn only once.
                    g.fillRect(centerX - x - 1, centerY + y, (x << 1) + 1, 1);
                    if (y == 0)
                    {
                        break;
                    }
                    g.fillRect(centerX - x - 1, centerY - y, (x << 1) + 1, 1);
                    break;
                }
                oldXPow2xYRatio += 2;
                xPow2xYRatio += oldXPow2xYRatio;
            }
        }
    }
    /// <summary>
    /// Scanline fill of a polygon whose pointCount x,y pairs start at pointData[offset] and are
    /// relative to the pivot. Edges are kept top to bottom, with x in 16.16 fixed point advanced by
    /// a per-row delta. The distinct vertex y values split the fill into bands in which the set of
    /// crossing edges stays the same.
    /// </summary>
    public static void fillPolygon(Graphics g, int pivotX, int pivotY, short[] pointData, int offset, int pointCount)
    {
        int acc = SCALE_ACCURACY;
        /*Dynamical reallocation of memory if needed*/
        if (pointCount > smPolygonEdge.Length)
        {
            smPolygonEdge = new int[pointCount];
            smEdgeStartY = new int[pointCount];
            smEdgeEndY = new int[pointCount];
            smEdgeStartX = new int[pointCount];
            smEdgeDeltaX = new int[pointCount];
            smStopPoint = new int[pointCount];
        }
        /*Initialization of start y and x coordinates*/
        int counter = offset;
        for (int i = 0; i < pointCount; i++)
        {
            // Start x is shifted into 16.16 fixed point, while y stays in whole pixels.
            smEdgeStartX[i] = (pointData[counter++] + pivotX) << acc;
            smEdgeStartY[i] = pointData[counter++] + pivotY;
        }
        /*Initialization of end y coords and delta x*/
        for (int i = 0; i < pointCount; i++)
        {
            int next = i + 1;
            if (next == pointCount)
            {
                next = 0;
            }
            smEdgeEndY[i] = smEdgeStartY[next];
            // smEdgeDeltaX holds the end x for now; it becomes the per-row step once the edge
            // direction is known.
            smEdgeDeltaX[i] = smEdgeStartX[next];
        }
        /*Creation of end points' array*/
        int stopPointPtr = 0;
        for (int i = 0; i < pointCount; i++)
        {
            /*Calculation of delta x*/
            int dy = smEdgeEndY[i] - smEdgeStartY[i];
            // Upward edges are flipped so the start is on top, then the x difference is divided by
            // the height; a horizontal edge keeps its end x but is never selected, since its start
            // y equals its end y.
            if (dy != 0)
            {
                if (dy < 0)
                {
                    int swap = smEdgeStartY[i];
                    smEdgeStartY[i] = smEdgeEndY[i];
                    smEdgeEndY[i] = swap;
                    swap = smEdgeStartX[i];
                    smEdgeStartX[i] = smEdgeDeltaX[i];
                    smEdgeDeltaX[i] = swap;
                    dy = -dy;
                }
                smEdgeDeltaX[i] -= smEdgeStartX[i];
                smEdgeDeltaX[i] /= dy;
            }
            int startPoint = smEdgeStartY[i];
            int endPoint = smEdgeEndY[i];
            bool addStart = false;
            bool addEnd = false;
            // Collects each vertex y once, unless start and end y are the same and new, into
            // smStopPoint, which is then sorted ascending to give the band limits.
            int index = stopPointPtr;
            while (--index >= 0)
            {
                if (smStopPoint[index] == startPoint)
                {
                    addStart = true;
                }
                if (smStopPoint[index] == endPoint)
                {
                    addEnd = true;
                }
            }
            if (!addStart)
            {
                smStopPoint[stopPointPtr++] = startPoint;
            }
            if (!addEnd)
            {
                smStopPoint[stopPointPtr++] = endPoint;
            }
        }
        /*Sorting of end points' array*/
        for (int i = 0; i < stopPointPtr; i++)
        {
            for (int j = i + 1; j < stopPointPtr; j++)
            {
                if (smStopPoint[i] > smStopPoint[j])
                {
                    int swap = smStopPoint[i];
                    smStopPoint[i] = smStopPoint[j];
                    smStopPoint[j] = swap;
                }
            }
        }
        // Filling starts at the topmost vertex y, and dacc, 0xFFFF, masks the fractional part of a
        // 16.16 value.
        int polyY = smStopPoint[0];
        int pointIndex = 1;
        int dacc = (1 << acc) - 1;
        do
        {
            int polyEdgePtr = 0;
            int index = pointCount;
            while (--index >= 0)
            {
                // Edges crossing the band's first row are chosen once per band; no vertex lies
                // strictly inside a band, so the choice holds for every row of it.
                if (smEdgeStartY[index] <= polyY && smEdgeEndY[index] > polyY)
                {
                    smPolygonEdge[polyEdgePtr++] = index;
                }
            }
            /*Sorting edges by start points*/
            for (int i = 0; i < polyEdgePtr; i++)
            {
                for (int j = i + 1; j < polyEdgePtr; j++)
                {
                    int k = smPolygonEdge[i];
                    int xk = smEdgeStartX[k];
                    int l = smPolygonEdge[j];
                    int xl = smEdgeStartX[l];
                    // Sorted by current x, and on equal x by step, so the edge heading further
                    // left comes first.
                    if (xk > xl || (xk == xl && smEdgeDeltaX[k] > smEdgeDeltaX[l]))
                    {
                        smPolygonEdge[j] = k;
                        smPolygonEdge[i] = l;
                    }
                }
            }
            // Each band ends at the next stop y; the final band is extended by one so the bottom
            // vertex row is drawn too.
            int polyLimit = smStopPoint[pointIndex++];
            if (pointIndex == stopPointPtr)
            {
                polyLimit++;
            }
            // The two-edge case skips the span pairing loop below; each row fills from the left
            // edge to the right edge and then steps both edges.
            if (polyEdgePtr == 2)
            {
                int index1 = smPolygonEdge[0];
                int index2 = smPolygonEdge[1];
                while (polyY < polyLimit)
                {
                    int x1 = smEdgeStartX[index1];
                    // Rounds 16.16 to the nearest pixel: 0x18000 (1.5) gives 1 + 1 = 2; the right
                    // end adds 1 so its pixel is included.
                    x1 = (x1 >> acc) + ((x1 & dacc) >> (acc - 1));
                    int x2 = smEdgeStartX[index2];
                    x2 = (x2 >> acc) + ((x2 & dacc) >> (acc - 1)) + 1;
                    g.fillRect(x1, polyY, x2 - x1, 1);
                    smEdgeStartX[index1] += smEdgeDeltaX[index1];
                    smEdgeStartX[index2] += smEdgeDeltaX[index2];
                    polyY++;
                }
            }
            else
            {
                while (polyY < polyLimit)
                {
                    // Edges are taken in pairs as span starts and ends, and poly holds the
                    // previous span's right end so the next span never starts left of it.
                    int poly = int.MinValue;
                    int poly2 = 0;
                    while (poly2 < polyEdgePtr)
                    {
                        int index1 = smPolygonEdge[poly2++];
                        int x1 = smEdgeStartX[index1];
                        x1 = (x1 >> acc) + ((x1 & dacc) >> (acc - 1));
                        if (x1 < poly)
                        {
                            x1 = poly;
                        }
                        int index2 = smPolygonEdge[poly2++];
                        int x2 = smEdgeStartX[index2];
                        x2 = (x2 >> acc) + ((x2 & dacc) >> (acc - 1)) + 1;
                        poly = x2;
                        g.fillRect(x1, polyY, x2 - x1, 1);
                        smEdgeStartX[index1] += smEdgeDeltaX[index1];
                        smEdgeStartX[index2] += smEdgeDeltaX[index2];
                    }
                    polyY++;
                }
            }
        } while (pointIndex < stopPointPtr);
    }
    /// <summary>
    /// Same layout as the resource id overload, read from bytes already in memory. It returns
    /// EMPTY_ANIMATION for null and does not touch the pending image load step. Image records here
    /// store an id value instead of leaving the slot at 0.
    /// </summary>
    public static short[] loadAnimation(sbyte[] resourceBytes)
    {
        int MASK_MIXED_BLIT_MODES = 1;
        int MASK_PACKED_FRAME_STRUCTURE = 2;
        if (resourceBytes == null)
        {
            return EMPTY_ANIMATION;
        }
        bool usesAlpha = false;
        int l = resourceBytes.Length;
        short[] anim = new short[((resourceBytes[0] & PIXELS_32BIT) << 8) | (resourceBytes[1] & PIXELS_32BIT)];
        bool intCoords = (resourceBytes[2] & MASK_MIXED_BLIT_MODES) == 0;
        bool shortDelay = (resourceBytes[2] & MASK_PACKED_FRAME_STRUCTURE) == 0;
        int frameCount = resourceBytes[3] & PIXELS_32BIT;
        int pos = 4;
        if (intCoords)
        {
            anim[0] = resourceBytes[pos++];
            anim[1] = resourceBytes[pos++];
            anim[2] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
            anim[3] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
        }
        else
        {
            anim[0] = (short)((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT));
            anim[1] = (short)((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT));
            anim[2] = (short)((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT));
            anim[3] = (short)((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT));
        }
        if (frameCount != 0)
        {
            for (int i = 0; i < frameCount; ++i)
            {
                anim[FRAME_POINTER + i * FRAME_PARAM_COUNT] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
            }
            for (int i = 0; i < frameCount; ++i)
            {
                if (shortDelay)
                {
                    anim[FRAME_DELAY + i * FRAME_PARAM_COUNT] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
                }
                else
                {
                    anim[FRAME_DELAY + i * FRAME_PARAM_COUNT] = (short)(((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT)));
                }
            }
            for (int i = 0; i < frameCount; ++i)
            {
                int alpha = resourceBytes[pos++] & PIXELS_32BIT;
                anim[FRAME_ALPHA + i * FRAME_PARAM_COUNT] = (short)alpha;
                usesAlpha |= (alpha != PIXELS_32BIT);
            }
        }
        else
        {
            frameCount = 1;
            anim[FRAME_POINTER] = PIXELS_32BIT;
            anim[FRAME_DELAY] = 32767;
            anim[FRAME_ALPHA] = PIXELS_32BIT;
        }
        anim[FRAMECOUNT] = (short)frameCount;
        int tmpSize = FRAME_POINTER_START + frameCount * FRAME_PARAM_COUNT;
        for (int i = 0; i < frameCount; ++i)
        {
            int frameStart = tmpSize;
            int ptr = anim[FRAME_POINTER + i * FRAME_PARAM_COUNT];
            if (ptr == PIXELS_32BIT)
            {
                int blockCount = 0;
                int blockCountIndex = tmpSize;
                tmpSize++;
                int flags = resourceBytes[pos++] & PIXELS_32BIT;
                while (flags != 0)
                {
                    anim[tmpSize++] = (short)(flags - 1);
                    if (intCoords)
                    {
                        anim[tmpSize++] = resourceBytes[pos++];
                        anim[tmpSize++] = resourceBytes[pos++];
                        anim[tmpSize++] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
                        anim[tmpSize++] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
                    }
                    else
                    {
                        anim[tmpSize++] = (short)(((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT)));
                        anim[tmpSize++] = (short)(((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT)));
                        anim[tmpSize++] = (short)(((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT)));
                        anim[tmpSize++] = (short)(((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT)));
                    }
                    flags = (resourceBytes[pos++] & PIXELS_32BIT);
                    blockCount++;
                }
                anim[blockCountIndex] = (short)blockCount;
                int collisionBoxCount = 0;
                blockCountIndex = tmpSize;
                if (pos < l)
                {
                    tmpSize++;
                    int id = resourceBytes[pos++];
                    while (id != 0)
                    {
                        anim[tmpSize++] = (short)id;
                        if (id == RENDERABLE_TYPE_IMAGE)
                        {
                            if (intCoords)
                            {
                                anim[tmpSize++] = resourceBytes[pos++];
                                anim[tmpSize++] = resourceBytes[pos++];
                            }
                            else
                            {
                                anim[tmpSize++] = (short)((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT));
                                anim[tmpSize++] = (short)((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT));
                            }
                            // After x and y, one byte is skipped and a four-byte big-endian id is
                            // read; only its low 16 bits fit in the short slot. One more byte is
                            // skipped when PIXEL_FORMAT is set, so both overloads consume the same
                            // number of bytes.
                            ++pos;
                            int id2 = (resourceBytes[pos++] << 24) | ((resourceBytes[pos++] & PIXELS_32BIT) << 16) | ((resourceBytes[pos++] & PIXELS_32BIT) << 8) | (resourceBytes[pos++] & PIXELS_32BIT);
                            if ((ResourceIDs_Fields.PIXEL_FORMAT))
                            {
                                ++pos;
                            }
                            anim[tmpSize++] = (short)id2;
                        }
                        else
                        {
                            anim[tmpSize++] = (short)(resourceBytes[pos++] & 0xFFFF);
                            anim[tmpSize++] = (short)(((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT)));
                            if (intCoords)
                            {
                                if (id == RENDERABLE_TYPE_FILLEDPOLYGON)
                                {
                                    int count = (resourceBytes[pos++] & PIXELS_32BIT);
                                    anim[tmpSize++] = (short)count;
                                    count <<= 1;
                                    while (--count >= 0)
                                    {
                                        anim[tmpSize++] = resourceBytes[pos++];
                                    }
                                }
                                else
                                {
                                    anim[tmpSize++] = resourceBytes[pos++];
                                    anim[tmpSize++] = resourceBytes[pos++];
                                    if (id == RENDERABLE_TYPE_LINE)
                                    {
                                        anim[tmpSize++] = resourceBytes[pos++];
                                        anim[tmpSize++] = resourceBytes[pos++];
                                    }
                                    else
                                    {
                                        anim[tmpSize++] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
                                        anim[tmpSize++] = (short)(resourceBytes[pos++] & PIXELS_32BIT);
                                    }
                                }
                            }
                            else
                            {
                                int count = 4;
                                if (id == RENDERABLE_TYPE_FILLEDPOLYGON)
                                {
                                    count = (resourceBytes[pos++] & PIXELS_32BIT);
                                    anim[tmpSize++] = (short)count;
                                    count <<= 1;
                                }
                                while (--count >= 0)
                                {
                                    anim[tmpSize++] = (short)(((resourceBytes[pos++] << 8) | (resourceBytes[pos++] & PIXELS_32BIT)));
                                }
                            }
                        }
                        ++collisionBoxCount;
                        if (pos == l)
                        {
                            break;
                        }
                        id = resourceBytes[pos++];
                    }
                }
                anim[blockCountIndex] = (short)collisionBoxCount;
            }
            else
            {
                frameStart = anim[FRAME_POINTER + ptr * FRAME_PARAM_COUNT] | FRAME_POINTER_REFERENCE_BIT;
            }
            anim[FRAME_POINTER + i * FRAME_PARAM_COUNT] = (short)frameStart;
        }
        if (usesAlpha)
        {
            checkAlphaBufferSize(anim[WIDTH], anim[HEIGHT]);
        }
        return anim;
    }
    public static void swap(short[] array, int index1, int index2)
    {
        short tmp = array[index1];
        array[index1] = array[index2];
        array[index2] = tmp;
    }
    /// <summary>
    /// Clears cached images whose reference count is 0 and marks their id as -1; slots that are
    /// already empty are left alone. smImageReferences must be at least as long as the cache
    /// vector.
    /// </summary>
    public static void releaseUnreferencedImages()
    {
        int size = smImages.size();
        while (--size >= 0)
        {
            if ((smImageReferences[size] == 0) && smImages.elementAt(size) != null)
            {
                smImages.setElementAt(null, size);
                smImageIDs[size] = -1;
            }
        }
    }
    /// <summary>
    /// Lazily built CRC-32 lookup table; freeCRCTable drops it, and the next crc32 call builds it
    /// again.
    /// </summary>
    private static int[] smCrcTable = null;
    /// <summary>
    /// Adler-32 as used by zlib, continuing from a previous value: the low half sums the bytes and
    /// the high half sums those sums, both modulo 65521. Start with 1 for a new stream.
    /// </summary>
    private static int adler32(sbyte[] buf, int start, int len, int adler)
    {
        int s1 = SupportClass.URShift(adler, SCALE_ACCURACY), s2 = (adler & 0xffff);
        len += start;
        while (start < len)
        {
            s2 = ((s2 + (buf[start++] & PIXELS_32BIT)) % 65521);
            s1 = ((s1 + s2) % 65521);
        }
        return ((s1 << SCALE_ACCURACY) + s2);
    }
    /// <summary>
    /// The standard CRC-32 used for PNG chunks, computed over len bytes from off with an initial
    /// value of all ones and a final inversion.
    /// </summary>
    private static int crc32(sbyte[] buf, int off, int len)
    {
        int crc;
        if (smCrcTable == null)
        {
            smCrcTable = new int[256];
            // Each table entry is its index run through eight reflected shift-and-xor steps with
            // the CRC-32 polynomial.
            for (int n = 0; n < 256; ++n)
            {
                crc = n;
                for (int k = 0; k < 8; ++k)
                {
                    if ((crc & 1) != 0)
                        crc = unchecked((int)(0xedb88320)) ^ SupportClass.URShift(crc, 1);
                    else
                        crc = SupportClass.URShift(crc, 1);
                    smCrcTable[n] = crc;
                }
            }
        }
        crc = unchecked((int)(0xffffffffL));
        len += off;
        while (off < len)
        {
            // The xor with a signed byte sign-extends it, but the mask keeps only the low 8 bits
            // as the table index.
            crc = smCrcTable[(crc ^ buf[off++]) & PIXELS_32BIT] ^ SupportClass.URShift(crc, 8);
        }
        return ~crc;
    }
    /// <summary>
    /// Builds a complete PNG in memory: signature, IHDR, for indexed pixels a PLTE and a one-byte
    /// tRNS chunk, a single IDAT holding a zlib stream of stored deflate blocks, and IEND. Scale is
    /// 16.16 fixed point and picks the nearest lower source pixel; the flip bits mirror rows or
    /// columns. Width and height are written in two bytes each, so they must stay below 65536.
    /// </summary>
    public static sbyte[] createPng(int[] palette, sbyte[] pixels, int w, int h, int paletteType, int pixelStartOffset, int transformation, int scale)
    {
        bool horFlip = (transformation & TRANSFORMATION_FLIP_HORIZONTAL) > 0;
        bool verFlip = (transformation & TRANSFORMATION_FLIP_VERTICAL) > 0;
        // For unscaled, unflipped indexed pixels with a nonzero start offset, the Adler-32 and CRC
        // are not computed; eight bytes are copied from pixels[2] to pixels[9] instead.
        bool useAlpha = (paletteType == PIXELS_INDEXED) && pixelStartOffset != 0;
        // IHDR carries 13 data bytes, which is the value of TRANSFORMATION_BIT; IHDR_LEN adds
        // length, type and CRC for 25 bytes.
        int IHDR_BASE_LEN = TRANSFORMATION_BIT;
        int CHUNK_BASE_LEN = 4;
        int CRC_LEN = 4;
        int SIGNATURE_LEN = 8;
        int CHUNK_TYPE_LEN = 4;
        int CHUNK_LEN_LEN = 4;
        int IHDR_LEN = IHDR_BASE_LEN + CHUNK_BASE_LEN + CHUNK_TYPE_LEN + CHUNK_LEN_LEN;
        int IDAT_DATA_HEADER_LEN = 2;
        int PLTE_BASE_HEADER_LEN = 1;
        // Largest stored block payload used here; it is then rounded down to whole scanlines
        // (width * bytes per pixel + 1 filter byte) so no row is split across blocks.
        int IDAT_DATA_MAX_SIZE = 65531;
        int colorType = 3;
        int bitDepth = 8;
        int LIMIT = IDAT_DATA_MAX_SIZE;
        int bytesPerPixel = 4;
        int pixelSize = 4;
        if (paletteType == PIXELS_INDEXED)
        {
            bytesPerPixel = 1;
            pixelSize = 1;
        }
        else if (paletteType == PIXELS_24BIT)
        {
            pixelSize = 3;
        }
        int pixelScanlineLength = w;
        int PLTE_LEN = 0;
        if (paletteType == PIXELS_INDEXED)
        {
            PLTE_LEN =
                CHUNK_LEN_LEN + // Body length
                CHUNK_TYPE_LEN + // Name
                3 * palette.Length + // Data
                CRC_LEN + // CRC
                CHUNK_LEN_LEN + CHUNK_TYPE_LEN + PLTE_BASE_HEADER_LEN + CRC_LEN; // Transparency chunk
        }
        // Scale the output size and clamp to at least 1: width 10 at scale 32768 (0.5) gives 5,
        // and width 1 gives 0, which becomes 1.
        w = (w * scale) >> SCALE_ACCURACY;
        w = (w > 0 ? w : 1);
        h = (h * scale) >> SCALE_ACCURACY;
        h = (h > 0 ? h : 1);
        LIMIT -= (LIMIT % ((w) * bytesPerPixel + 1));
        // Raw zlib payload is one filter byte plus the pixel bytes per row. Example: 10 by 100
        // indexed gives 1100 bytes in a single block, since LIMIT is 65527.
        int IDAT_DATA_LEN =
            w * h * bytesPerPixel + h;
        int IDAT_CHUNK_COUNT = (IDAT_DATA_LEN - 1) / (LIMIT) + 1;
        // Each stored block adds a 5-byte header; the zlib stream adds 2 header bytes and a 4-byte
        // Adler-32 (counted through CRC_LEN).
        int IDAT_CHUNK_LEN =
            IDAT_CHUNK_COUNT * 5 +
            IDAT_DATA_LEN + CRC_LEN + IDAT_DATA_HEADER_LEN;
        // Total size: 8-byte signature, 25-byte IHDR, optional palette and transparency chunks,
        // the IDAT with its length, type and CRC, and a 12-byte IEND. Bytes not written below keep
        // the array's zero default.
        sbyte[] buf = new sbyte[
             SIGNATURE_LEN +
             IHDR_LEN +
             PLTE_LEN +
             CHUNK_LEN_LEN + CHUNK_TYPE_LEN + IDAT_CHUNK_LEN + CRC_LEN +
             CHUNK_LEN_LEN + CHUNK_TYPE_LEN + CRC_LEN /*IEND Chunk*/];
        buf[0] = unchecked((sbyte)0x89);
        buf[1] = (sbyte)'P';
        buf[2] = (sbyte)'N';
        buf[3] = (sbyte)'G';
        buf[4] = (sbyte)'\r';
        buf[5] = (sbyte)'\n';
        buf[6] = (sbyte)0x1a;
        buf[7] = (sbyte)'\n';
        // Chunk lengths are big-endian, so only the low byte needs writing; IHDR width and height
        // go to bytes 16 to 23, with compression, filter and interlace bytes left at 0.
        buf[11] = (sbyte)IHDR_BASE_LEN;
        buf[12] = (sbyte)'I';
        buf[13] = (sbyte)'H';
        buf[14] = (sbyte)'D';
        buf[15] = (sbyte)'R';
        buf[18] = (sbyte)(w >> 8);
        buf[19] = (sbyte)(w);
        buf[22] = (sbyte)(h >> 8);
        buf[23] = (sbyte)(h);
        buf[24] = (sbyte)bitDepth;
        // Color type 3 is palette-indexed; color type 6 is RGBA, the output for both 24-bit and
        // 32-bit input.
        buf[25] = (sbyte)(paletteType == PIXELS_INDEXED ? colorType : 6);
        // The IHDR CRC covers its type and data, bytes 12 to 28.
        int crc = crc32(buf, 29 - IHDR_BASE_LEN - CRC_LEN, IHDR_BASE_LEN + CRC_LEN);
        buf[29] = (sbyte)(crc >> 24);
        buf[30] = (sbyte)(crc >> 16);
        buf[31] = (sbyte)(crc >> 8);
        buf[32] = (sbyte)(crc);
        int pos = 33;
        if (paletteType == PIXELS_INDEXED)
        {
            int palLen = palette.Length * 3;
            buf[35] = (sbyte)(palLen >> 8);
            buf[36] = (sbyte)(palLen);
            buf[37] = (sbyte)'P';
            buf[38] = (sbyte)'L';
            buf[39] = (sbyte)'T';
            buf[40] = (sbyte)'E';
            pos = 41;
            for (int n = 0; n < (palette.Length); n++)
            {
                // Each palette int supplies red, green and blue from its top three bytes; the
                // lowest byte is not used.
                buf[pos++] = (sbyte)(palette[n] >> 24);
                buf[pos++] = (sbyte)(palette[n] >> 16);
                buf[pos++] = (sbyte)(palette[n] >> 8);
            }
            crc = crc32(buf, pos - palLen - CRC_LEN, palLen + CRC_LEN);
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 24));
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 16));
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 8));
            buf[pos++] = (sbyte)(crc);
            // The tRNS chunk has a single data byte left at 0, which gives palette entry 0 an
            // alpha of 0 and leaves the other entries opaque.
            pos += 3;/*Skip high bytes of transparency chunk length*/
            buf[pos++] = (sbyte)1;
            buf[pos++] = (sbyte)'t';
            buf[pos++] = (sbyte)'R';
            buf[pos++] = (sbyte)'N';
            buf[pos++] = (sbyte)'S';
            ++pos;
            crc = crc32(buf, pos - CHUNK_TYPE_LEN - 1, CHUNK_TYPE_LEN + 1);
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 24));
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 16));
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 8));
            buf[pos++] = (sbyte)(crc);
        }
        //IDAT_CHUNK_LEN set before
        buf[pos++] = (sbyte)(IDAT_CHUNK_LEN >> 24);
        buf[pos++] = (sbyte)(IDAT_CHUNK_LEN >> 16);
        buf[pos++] = (sbyte)(IDAT_CHUNK_LEN >> 8);
        buf[pos++] = (sbyte)(IDAT_CHUNK_LEN);
        int IDATCrcStart = pos;
        buf[pos++] = (sbyte)'I';
        buf[pos++] = (sbyte)'D';
        buf[pos++] = (sbyte)'A';
        buf[pos++] = (sbyte)'T';
        buf[pos++] = (sbyte)(unchecked((int)(0x78))); // first byte: delate window size = 32k (max LZ window size)
        // 0x78 followed by 0x01 forms the value 30721, which is 31 * 991, as the zlib header check
        // requires.
        buf[pos++] = (sbyte)(unchecked((int)(0x01)));
        // Adler-32 starts at 1, and each block's payload is folded in after the block is written.
        int adlerEnd = 1;//sum1 and //sum2
        int chunkLen = LIMIT;
        int scanLinesDone = 0;
        if (scale != VelronoUtilities.NO_SCALING || transformation != VelronoUtilities.TRANSFORMATION_NONE)
        {
            useAlpha = false;
        }
        bytesPerPixel *= w;
        for (int i = 0; i < IDAT_CHUNK_COUNT; ++i)
        {
            // Every block header byte is left at 0 (stored, not final) except the last, which gets
            // 1 to mark the final block; the last block's length is the remainder, between 1 and
            // LIMIT.
            if (i == IDAT_CHUNK_COUNT - 1)
            {
                /*Last block*/
                buf[pos] = (sbyte)0x01;
                /*Calculate end block length*/
                chunkLen = (IDAT_DATA_LEN - 1) % LIMIT + 1;
            }
            ++pos;
            // Stored block length is little-endian, followed by its ones' complement; a length of
            // 1100 gives 0x044C and 0xFBB3.
            buf[pos++] = (sbyte)(chunkLen);
            buf[pos++] = (sbyte)(chunkLen >> 8);
            int chunkIANLen = chunkLen ^ 0xffff;
            buf[pos++] = (sbyte)(chunkIANLen);
            buf[pos++] = (sbyte)(chunkIANLen >> 8);
            // Rows are written until the block's byte budget is used; j counts the filter byte
            // plus w * bytes per pixel per row, which fills the block exactly because LIMIT is a
            // multiple of the row size.
            for (int j = 0; scanLinesDone < h && j < chunkLen; ++scanLinesDone)
            {
                ++j;
                /*Add Filter Type*/
                ++pos;
                // Flipping picks the mirrored output row, and scaling then maps it back to a
                // source row; at scale 0.5 output row 3 reads source row 6.
                int nextLine = verFlip ? h - scanLinesDone - 1 : scanLinesDone;
                if (scale != VelronoUtilities.NO_SCALING)
                {
                    nextLine = (nextLine << SCALE_ACCURACY) / scale;
                }
                nextLine *= pixelScanlineLength;
                for (int m = 0; m < w; ++m)
                {
                    int nextPoint = horFlip ? w - m - 1 : m;
                    if (scale != VelronoUtilities.NO_SCALING)
                    {
                        nextPoint = (nextPoint << SCALE_ACCURACY) / scale;
                    }
                    // Source offsets use the unscaled width and the input pixel size, 1, 3 or 4
                    // bytes.
                    int temp = pixelStartOffset + (nextLine + nextPoint) * pixelSize;
                    buf[pos++] = pixels[temp];
                    if (paletteType != PIXELS_INDEXED)
                    {
                        buf[pos++] = pixels[++temp];
                        buf[pos++] = pixels[++temp];
                        // 24-bit input gets a fixed 0xFF alpha byte, so every RGB(A) output pixel
                        // is four bytes.
                        buf[pos++] = (paletteType == PIXELS_32BIT) ? pixels[++temp] : unchecked((sbyte)0xff);
                    }
                }
                j += bytesPerPixel;
            }
            if (!useAlpha)
            {
                // The checksum runs over the block's pixel bytes only, not its 5-byte header.
                adlerEnd = adler32(buf, pos - chunkLen, chunkLen, adlerEnd);
            }
        }
        if (useAlpha)
        {
            // The eight bytes fill the slots that the other branch uses for the Adler-32 and the
            // IDAT CRC.
            buf[pos++] = pixels[2];
            buf[pos++] = pixels[3];
            buf[pos++] = pixels[4];
            buf[pos++] = pixels[5];
            buf[pos++] = pixels[6];
            buf[pos++] = pixels[7];
            buf[pos++] = pixels[8];
            buf[pos] = pixels[9];
        }
        else
        {
            buf[pos++] = (sbyte)(SupportClass.URShift(adlerEnd, 24));
            buf[pos++] = (sbyte)(SupportClass.URShift(adlerEnd, 16));
            buf[pos++] = (sbyte)(SupportClass.URShift(adlerEnd, 8));
            buf[pos++] = (sbyte)(adlerEnd);
            // The IDAT CRC runs from its type bytes through the Adler-32.
            crc = crc32(buf, IDATCrcStart, pos - IDATCrcStart);
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 24));
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 16));
            buf[pos++] = (sbyte)(SupportClass.URShift(crc, 8));
            buf[pos] = (sbyte)(crc);
        }
        // Moves past the last CRC byte and the four zero bytes of the IEND length.
        pos += 5;
        buf[pos++] = (sbyte)'I';
        buf[pos++] = (sbyte)'E';
        buf[pos++] = (sbyte)'N';
        buf[pos++] = (sbyte)'D';
        // The fixed CRC of an IEND chunk, which has no data.
        buf[pos++] = unchecked((sbyte)0xae);
        buf[pos++] = (sbyte)'B';
        buf[pos++] = (sbyte)0x60;
        buf[pos] = unchecked((sbyte)0x82);
        return buf;
    }
    /// <summary>
    /// Releases the CRC table; it is rebuilt on the next crc32 call, so calling this between PNG
    /// builds is allowed.
    /// </summary>
    public static void freeCRCTable()
    {
        smCrcTable = null;
    }
}
