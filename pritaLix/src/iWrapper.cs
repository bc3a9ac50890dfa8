/*
 * Static bridge that routes the game's 2D and 3D drawing, resource, sound, storage and touch calls
 * to OpenGL and Toolkit. initialize must run first: it loads the "im" image table (9 bytes per
 * image: an atlas index, then big-endian x, y, width and height within the atlas) and the "tex"
 * table, and resets scale and alpha to 1. initializeGraphics then loads the atlas PNGs that
 * drawImage binds. Rotation, scale, pivot and the global alpha are shared state that the setters
 * write and later draws apply. The Graphics context must be assigned before setClip or the clip
 * members are used.
 */
using System;
using evdelix;
using evdelix.java.io;
using evdelix.java.util;
using evdelix.javax.microedition.lcdui;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


public class iWrapper
{
    private const int MAX_TEXTURES = 32;
    private const int MAX_TEXTURE_SIZE = 1024;
    private const String TEXTURE_PREFIX = "img";
    private const String IMAGE_INFO_FILE_NAME = "im";
    private const String TEXTURE_INFO_FILE_NAME = "tex";
    
    /// <summary>
    /// Size of one record in both the image and the texture tables: one byte followed by four
    /// 16-bit values.
    /// </summary>
    private const int BYTES_PER_IMAGE = 9;
    
    private static sbyte[] imageInfo;
    private static sbyte[] textureInfo;
    
    private static evdelix.javax.microedition.lcdui.Graphics graphicsContext;
    /// <summary>
    /// This property and setGraphicsContext write the same field, which setClip and the clip
    /// properties read.
    /// </summary>
    public static evdelix.javax.microedition.lcdui.Graphics GraphicsContext
    {
    	set
    	{
    		graphicsContext = value;
    	}
    }

    public static void setGraphicsContext(evdelix.javax.microedition.lcdui.Graphics value)
    {
    	graphicsContext = value;
    }
    
    /// <summary>
    /// One slot per atlas, indexed by the atlas byte of each image record. A texId of zero marks a
    /// slot that is unloaded or freed.
    /// </summary>
    private static TextureInfo[] imageTextures = new TextureInfo[MAX_TEXTURES];
    
    private static float mRotation;
    private static float mScaleX;
    private static float mScaleY;
    private static int mPivotX;
    private static int mPivotY;
    
    /// <summary>
    /// Global opacity multiplier, applied on top of each draw's own alpha in drawImage,
    /// drawImageOnRect and fillRect.
    /// </summary>
    private static float mAlpha;

    /** current state of touch */
    private static bool smPointerDown;
    /// <summary>
    /// Last touch position. A release clears smPointerDown but keeps these coordinates.
    /// </summary>
    private static int smPointerX;
    private static int smPointerY;

    public static int ClipX 
    {
        get
        {
            return graphicsContext.ClipX;
        }

    }
    public static int ClipY 
    {
        get
        {
            return graphicsContext.ClipY;
        }
    }
    public static int ClipW 
    {
        get
        {
            return graphicsContext.getClipWidth();
        }
    }
    public static int ClipH 
    {
        get
        {
            return graphicsContext.getClipHeight();
        }
    }
    
    public static float Rotation 
    {
        set
        {
            mRotation = value;
        }
    }
    public static float ScaleX 
    {
        get
        {
            return mScaleX;
        }
    }
    public static float ScaleY 
    {
        get
        {
            return mScaleY;
        }
    }
    
    public static float Alpha 
    {
        get
        {
            return mAlpha;
        }
        set
        {
            mAlpha = value;
        }
    }
    
    public static String VersionNumber 
    {
        get
        {
            return "PLACEHOLDER";
        }
    }
    public static int DefaultLanguage 
    {
        get
        {
            return 0;
        }
    }

    public static void initialize()
    {
        imageInfo = readResourceBytes(IMAGE_INFO_FILE_NAME);
        textureInfo = readResourceBytes(TEXTURE_INFO_FILE_NAME);
        
        mScaleX = 1;
        mScaleY = 1;
        mAlpha = 1;
    }

    public static void initializeGraphics()
    {
        loadPackedImage(0);
        loadPackedImage(1);
        loadPackedImage(2);

        // A fourth atlas is loaded only when the Statics flag is set.
        if(Statics.FREE_IPHONE_VERSION)
        {
            loadPackedImage(3);
        }
    }

    public static void deinitialize()
    {
    }

    public static void setClip(int x, int y, int w, int h)
    {
        graphicsContext.setClip(x, y, w, h);
        graphicsContext.fillRect(0, 0, 0, 0);			//resetClip
    }

    public static void drawImage(int imageIndex, int x, int y)
    {
        drawImage(imageIndex, x, y, 0xFF);
    }
    
    public static void drawImage(int imageIndex, int x, int y, int alpha)
    {
        // Record layout read below: byte 0 picks the atlas, and bytes 1 to 8 hold the image's
        // source rectangle within that atlas.
        int i = imageIndex * BYTES_PER_IMAGE;

        int texIndex = imageInfo[i++];

        float ix = readShort(imageInfo, i);                  i += 2;
        float iy = readShort(imageInfo, i);                  i += 2;
        float w = readShort(imageInfo, i);                   i += 2;
        float h = readShort(imageInfo, i);                   i += 2;
        
        if (imageTextures[texIndex].texId == 0)
        {
            Console.Out.WriteLine("Empty resource " + imageIndex + "  " + texIndex);
            return;
        }

        // Mirrors y against a height of 320, so a y measured downward to the image top becomes the
        // y of its bottom edge measured upward. Example: y 0 with h 20 gives 300.
        y = 320 - y - (int) h;
        
        // Example: alpha 255 with mAlpha 0.5 becomes 127, which takes the translucent path below.
        alpha = (int) (alpha * mAlpha);
        
        // The transformed path is used only when the rotation, or either scale's distance from 1,
        // is at least 0.001.
        bool useMatrix = (Math.Abs(mRotation) >= 0.001f) || (Math.Abs(mScaleX - 1.0f) >= 0.001f) || (Math.Abs(mScaleY - 1.0f) >= 0.001f);
        
        float tx1, ty1, tx2, ty2, tw, th;
        tw = imageTextures[texIndex].width;
        th = imageTextures[texIndex].height;
        tx1 = ix / tw;
        // The bottom vertices take the atlas row at iy + h, which flips the rectangle vertically
        // to match the upward y above. Example: in a 512-wide atlas, ix 64 and w 32 give s running
        // from 0.125 to 0.1875.
        ty1 = (iy + h) / th;
        tx2 = (ix + w) / tw;
        ty2 = (iy) / th;
        
        float[] texturePosition = {         
            tx1, ty1,	//bottomleft vertex
            tx2, ty1,	//bottomright vertex
            tx1, ty2,	//topleft vertex
            tx2, ty2,	//topright vertex
            
        };
        
        OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
        OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, imageTextures[texIndex].texId);
        OpenGL.glTexCoordPointer(2, 0, texturePosition);
        OpenGL.glEnableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
        OpenGL.glEnable(OpenGL.GL_BLEND);
        if (alpha >= 0xFF)
        {
            OpenGL.glBlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
            OpenGL.glColor4f(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            // Modulate multiplies each texel's alpha by the color alpha, alpha/256. Both the mode
            // and the white color are put back after drawing.
            OpenGL.glTexEnvi(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_MODULATE);
            OpenGL.glBlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
            OpenGL.glColor4f(1, 1, 1, 1 * alpha / 256.0f);
        }
        
        if (useMatrix)
        {
            // The quad is built at the origin so that the matrix stack below alone decides its
            // position.
            float[] vertexData = 
            {
                /******** BL   BR    TL   TR *********/
                   0,  0,   w+0,  0,   0,  0+h, w+0,  0+h
            };
            // set the vertex array pointer to the vertex array
            OpenGL.glVertexPointer(2, 0, vertexData);
            OpenGL.glEnableClientState(OpenGL.GL_VERTEX_ARRAY);

            // multiply scale and rotate about the **PIVOT**
            int xx = x - mPivotX;
            int yy = y - mPivotY;

            OpenGL.glPushMatrix();
            // x - xx equals mPivotX, so the matrix moves to the pivot, rotates and scales there,
            // then adds the image's offset from the pivot. Each vertex v therefore ends at pivot +
            // RotateScale(v + (x, y) - pivot).
            OpenGL.glTranslatef(x - xx, y - yy, 0);
            if (Math.Abs(mRotation) >= 0.001f)
            {
                // The rotation value is multiplied by a fixed factor before being passed as the
                // angle about the z axis.
                OpenGL.glRotatef((mRotation * 1.5707964f), 0, 0, 1);
            }
            OpenGL.glScalef(mScaleX, mScaleY, 1);
            OpenGL.glTranslatef(xx, yy, 0);

            OpenGL.glDrawArrays(OpenGL.GL_TRIANGLE_STRIP, 0, 4);

            OpenGL.glPopMatrix();
        }
        else
        {
            float[] vertices = 
            {	
                x,  	y,  				
                x+w,   y,  
                x,    	y+h,	
                x+w,	y+h,
            };
            
            OpenGL.glVertexPointer(2, 0, vertices);
            OpenGL.glEnableClientState(OpenGL.GL_VERTEX_ARRAY);
            OpenGL.glDrawArrays(OpenGL.GL_TRIANGLE_STRIP, 0, 4);
        }
        
        OpenGL.glDisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
        OpenGL.glDisableClientState(OpenGL.GL_VERTEX_ARRAY);
        
        if (alpha < 0xFF)
        {
        	OpenGL.glTexEnvi(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_REPLACE);
            OpenGL.glColor4f(1, 1, 1, 1);
        }
        
        OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);
    }

    /// <summary>
    /// Draws an atlas image on a quad lying in the x-z plane at y 0, spanning x1 to x2 and z y1 to
    /// y2, placed in 3D by the transform's matrix.
    /// </summary>
    public static void drawImageOnRect(int imageIndex, Engine3D.CYLENIXTransform transform, float x1, float y1, float x2, float y2, int alpha)
    {
        //update alpha scalar
        alpha = (int) (alpha * mAlpha);
        
        int i = imageIndex * BYTES_PER_IMAGE;

        int texIndex = imageInfo[i++];

        float ix = readShort(imageInfo, i);                  i += 2;
        float iy = readShort(imageInfo, i);                  i += 2;
        float w = readShort(imageInfo, i);                   i += 2;
        float h = readShort(imageInfo, i);                   i += 2;

        if (imageTextures[texIndex].texId == 0)
        {
            Console.Out.WriteLine("Empty resource " + imageIndex + "  " + texIndex);
            return;
        }

        float tx1, ty1, tx2, ty2, tw, th;
        tw = imageTextures[texIndex].width;
        th = imageTextures[texIndex].height;
        tx1 = ix / tw;
        // Unlike drawImage, the rows are not flipped: texture s follows x and texture t follows z
        // across the four vertices.
        ty1 = iy / th;
        tx2 = (ix + w) / tw;
        ty2 = (iy + h) / th;

        float[] texturePosition = {         
            tx1, ty1,	//bottomleft vertex
            tx1, ty2,	//bottomright vertex
            tx2, ty1,	//topleft vertex
            tx2, ty2,	//topright vertex
        };

        OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
        OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, imageTextures[texIndex].texId);
        OpenGL.glTexCoordPointer(2, 0, texturePosition);
        OpenGL.glEnableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
        OpenGL.glEnable(OpenGL.GL_BLEND);
        if (alpha >= 0xFF)
        {
        	// At full alpha, blending uses source factor one, treating texels as already
        	// multiplied by their alpha, and the current color is left unchanged.
        	OpenGL.glBlendFunc(OpenGL.GL_ONE, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
        }
        else
        {
        	OpenGL.glBlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
            OpenGL.glColor4f(1, 1, 1, 1 * alpha / 256.0f);
        }

        float[] vertices = {
            /******* BL     BR    TL    TR (in Z format) *********/
            x1,	0,	y1,	x1,	0,	y2,	x2,	0,	y1,	x2,	0,	y2
        };

        float[] matrix = transform.Matrix;

        OpenGL.glPushMatrix();
        OpenGL.glMultMatrix(matrix);

        
        OpenGL.glVertexPointer(3, 0, vertices);
        OpenGL.glEnableClientState(OpenGL.GL_VERTEX_ARRAY);
        OpenGL.glDrawArrays(OpenGL.GL_TRIANGLE_STRIP, 0, 4);
        OpenGL.glDisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
        OpenGL.glDisableClientState(OpenGL.GL_VERTEX_ARRAY);

        if (alpha < 0xFF)
        {
            OpenGL.glColor4f(1, 1, 1, 1);
        }
        OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);

        // The matrix pushed before the transform is popped last, so callers get their modelview
        // matrix back.
        OpenGL.glPopMatrix();
    }
    
    /// <summary>
    /// Fills the same x-z quad as drawImageOnRect with an opaque 0xRRGGBB color, then resets the
    /// current color to white.
    /// </summary>
    public static void fillRectOnRect(Engine3D.CYLENIXTransform transform, float x1, float y1, float x2, float y2, int color)
    {
        float[] vertices = 
        {
            /******* BL     BR    TL    TR (in Z format) *********/
            x1,	0,	y1,	x1,	0,	y2,	x2,	0,	y1,	x2,	0,	y2
        };

        // Each channel is scaled by 1/256, so 0xFF maps to about 0.996 rather than 1.
        float s = 1.0f / 256.0f;
        OpenGL.glColor4f(((color >> 16) & 0xFF) * s, ((color >> 8) & 0xFF) * s, ((color) & 0xFF) * s, 1);

        float[] matrix = transform.Matrix;

        OpenGL.glPushMatrix();
        OpenGL.glMultMatrix(matrix);

        OpenGL.glVertexPointer(3, 0, vertices);
        OpenGL.glEnableClientState(OpenGL.GL_VERTEX_ARRAY);

        OpenGL.glDrawArrays(OpenGL.GL_TRIANGLE_STRIP, 0, 4);
        OpenGL.glDisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
        OpenGL.glDisableClientState(OpenGL.GL_VERTEX_ARRAY);

        OpenGL.glColor4f(1, 1, 1, 1);
        OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);

        OpenGL.glPopMatrix();
    }
    
    public static int getImageWidth(int imageIndex)
    {
        // Offset 5 skips the atlas byte and the x and y shorts; getImageHeight uses 7 to skip the
        // width as well.
        int i = imageIndex * BYTES_PER_IMAGE + 5;

        float w = readShort(imageInfo, i);

        return (int) w;
    }

    public static int getImageHeight(int imageIndex)
    {
        int i = imageIndex * BYTES_PER_IMAGE + 7;

        float h = readShort(imageInfo, i);

        return (int) h;
    }
    
    public static void setScale(float scaleX, float scaleY)
    {
        mScaleX = scaleX;
        mScaleY = scaleY;
    }

    public static void setPivotPoint(int pivotX, int pivotY)
    {
        mPivotX = pivotX;
        mPivotY = pivotY;
    }
    
    public static void fillRect(int x, int y, int w, int h, int color)
    {
        float s = 1f / 256f;
        fillRect(x, y, w, h, ((color >> 16) & 255) * s, ((color >> 8) & 255) * s, ((color) & 255) * s, 1);
    }

    public static void fillRect(int x, int y, int w, int h, float red, float green, float blue, float alpha)
    {
        // Same y mirroring as drawImage: y 10 with h 20 becomes 290.
        y = 320 - y - h;
        alpha *= mAlpha;

        float[] vertexData = {	x,    	y, 	
                                x+w,  	y,  
                                x,    	y+h,
        						x+w,  	y+h 
        };
        // Every vertex gets the same color, so the per-vertex color array produces one flat fill.
        float[] colorData = {
                                red,    green,  blue,   alpha,	
                                red,    green,  blue,   alpha,	
                                red,    green,  blue,   alpha,
        						red,    green,  blue,   alpha};
        
        // set the vertex array pointer to the vertex array
        OpenGL.glVertexPointer(2, 0, vertexData);
        OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);
        OpenGL.glColorPointer(4, 0, colorData);
        OpenGL.glEnableClientState(OpenGL.GL_VERTEX_ARRAY);
        OpenGL.glEnableClientState(OpenGL.GL_COLOR_ARRAY);
        OpenGL.glEnable(OpenGL.GL_BLEND);
        OpenGL.glBlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
        OpenGL.glDrawArrays(OpenGL.GL_TRIANGLE_STRIP, 0, 4);
        OpenGL.glDisableClientState(OpenGL.GL_COLOR_ARRAY);
        OpenGL.glDisableClientState(OpenGL.GL_VERTEX_ARRAY);
    }
    
    public static void setTexture(Engine3D.CYLENIXTexture t, int texId, int packedTextureIdx)
    {
        // Reads the texture table using the image-table layout, skipping the first byte. It then
        // passes the rectangle, together with the given atlas index, to the texture object.
        int i = texId * BYTES_PER_IMAGE;

        int x = readShort(textureInfo, i + 1);
        int y = readShort(textureInfo, i + 3);
        int w = readShort(textureInfo, i + 5);
        int h = readShort(textureInfo, i + 7);

        t.set_Renamed(packedTextureIdx, x, y, w, h);
    }

    public static void loadPackedImage(int imageIndex)
    {
        String textureFileName = "res/" + TEXTURE_PREFIX + imageIndex + ".png";
        
        // An atlas that is already loaded is left alone. A freed slot (texId 0) is reloaded into a
        // new TextureInfo.
        if (imageTextures[imageIndex] != null && imageTextures[imageIndex].texId != 0) return;
        
        imageTextures[imageIndex] = new TextureInfo();
        int[] textureids = new int[1];
        OpenGL.glGenTextures(textureids);
        int texture_id = textureids[0];
        OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, texture_id);
        imageTextures[imageIndex].texId = texture_id;
        
        int w;
        int h;
        // Loads the PNG into the bound texture and reports its pixel size, which drawImage divides
        // by to get texture coordinates.
        OpenGL.mppglTexImage2D(textureFileName, out w, out h);
        imageTextures[imageIndex].width = w;
        imageTextures[imageIndex].height = h;
        OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR);
        OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);
    }

    public static void freePackedImage(int imageIndex)
    {
        if(imageTextures[imageIndex] != null)
        {
            int[] textures = new int[1];
            textures[0] = imageTextures[imageIndex].texId;
            OpenGL.glDeleteTextures(textures);
            // The TextureInfo is kept with texId 0, so drawImage logs and skips images from this
            // atlas until loadPackedImage runs again.
            imageTextures[imageIndex].texId = 0;
        }
    }

    public static void saveRecordstore(String name, sbyte[] inputBytes, int len)
    {
    	Toolkit.writeRecord(name, inputBytes);
    }

    public static sbyte[] loadRecordstoreBytes(String name)
    {
    	sbyte[] _bytes = Toolkit.readRecord(name);
        return _bytes;
    }

    public static sbyte[] readResourceBytes(String name)
    {
        sbyte[] bytes = null;
        
        InputStream inputStream = SupportClass.getResourceAsStream(name);
        try
        {
            // The buffer is sized from available() and then filled by repeated reads until every
            // byte has arrived. Any exception makes the method return null.
            bytes = new sbyte[inputStream.available()];

            int read = inputStream.read(bytes, 0, bytes.Length);
            
            while (read < bytes.Length)
            {
                read += inputStream.read(bytes, read, bytes.Length - read);
            }

            inputStream.close();
        }
        catch(Exception)
        {
            bytes = null;
        }

        GC.Collect();
        return bytes;
    }

    public static void playMusic(int rid)
    {
        int musicVolume = Toolkit.MusicVolume;
        
        // Playback is skipped when the volume setting is zero or less; playSpeech and playSoundFx
        // do the same with the sound effect volume.
        if (musicVolume > 0)
        {
            Toolkit.playMidi(rid, -1, musicVolume, 1);
        }
    }

    public static void playSpeech(int rid)
    {
        int volume = Toolkit.SoundEffectVolume;
        
        if (volume > 0)
        {
            Toolkit.playMidi(rid, 1, volume, 2);
        }
    }

    public static void stopSpeech()
    {
        Toolkit.stopCurrentSpeech();
    }
    
    public static void stopMusic()
    {
        Toolkit.stopCurrentMusic();
    }

    public static void playSoundFx(int rid)
    {
        int volume = Toolkit.SoundEffectVolume;
        
        if (volume > 0)
        {
            Toolkit.playMidi(rid, 1, volume, 0);
        }
    }

    public static void stopAllSounds()
    {
    }

    public static void launchBrowser(char[] url)
    {
        try
        {
        	// Any exception from the platform request is swallowed, so a failed launch has no
        	// visible effect.
        	WelbeTixMIDlet.Instance.platformRequest(new String(url));
        } 
        catch (Exception)
        {
        }
    }
    
    public static int readInt(sbyte[] bytes, int offset)
    {
        // Big-endian signed 32-bit value. Sign bits from the first byte's cast are shifted out
        // above bit 31, and the later bytes are masked to 0..255. Example: 00 00 01 2C gives 300.
        return (((int)bytes[offset++]) << 24) | ((bytes[offset++] & 0xFF) << 16) | ((bytes[offset++] & 0xFF) << 8) | (bytes[offset] & 0xFF);
    }

    public static short readShort(sbyte[] bytes, int offset)
    {
        // Big-endian signed 16-bit value: bytes 01 2C give 300, and FF FF give -1.
        return (short)(((bytes[offset] & 0xFF) << 8) | (bytes[offset+1] & 0xFF));
    }

    public static void pointerPressed(int x, int y, Object touch)
    {
        smPointerDown = true;
        smPointerX = x;
        smPointerY = y;
    }
    
    public static void pointerReleased(int x, int y, Object touch)
    {
        // Only the pressed flag is cleared; the last position is kept.
        smPointerDown = false;
    }

    public static void pointerDragged(int x, int y, Object touch)
    {
        smPointerDown = true;
        smPointerX = x;
        smPointerY = y;
    }
    
    public static bool isPointerPressedIn(int x, int y, int w, int h)
    {
        // Bounds are inclusive on both sides, so a hit area of width w covers w + 1 pixel columns.
        return smPointerDown && (smPointerX >= x) && (smPointerX <= x+w) && (smPointerY >= y) && (smPointerY <= y+h);
    }
    
    public static void sendFlurryEvent(int event_Renamed)
    {
        // Only writes the event number to standard output.
        Console.Out.WriteLine("Flurry Event " + event_Renamed);
    }
}
