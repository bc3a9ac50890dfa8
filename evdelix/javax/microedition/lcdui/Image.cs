/*
 * Represents MIDP images as XNA textures. Images named as content are loaded through a private
 * ContentManager and cached by name with weak references, so a live Image is shared and a
 * collected one is reloaded on demand; onOutOfMemory unloads that manager and reloads textures for
 * the images still alive. Other factories decode streams or byte ranges, build textures from ARGB
 * ints, or create blank mutable images, the only kind getGraphics accepts. Pixel ints pass between
 * Java ARGB and the texture's order through swapRedAndBlue.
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
    public class Image
    {
        /// <summary>
        /// Replaced in place by onOutOfMemory for content images, so code holding the Image sees
        /// the reloaded texture.
        /// </summary>
        public Texture2D m_texture;
        private bool m_isMutable;
        private Image source;

        /// <summary>
        /// Weak references let unused images be collected while the name still maps to an entry;
        /// onOutOfMemory prunes the dead entries.
        /// </summary>
        private static Dictionary<string, WeakReference> images = new Dictionary<string, WeakReference>();
        private string m_filename;
        private static ImageContentLoader m_content;

        /// <summary>
        /// Created lazily on first use; it shares the game ContentManager's root directory but
        /// tracks its own loads, so Unload here releases only image content.
        /// </summary>
        private static ImageContentLoader Content
        {
            get
            {
                if (m_content == null)
                    m_content = new ImageContentLoader(Core.m_game.Services);
                return m_content;
            }
        }

        /// <summary>
        /// Create an Image from a content manager
        /// </summary>
        public static Image createImageFromContent(String name)
        {
            Image image;
            WeakReference weakRef;
            // A hit needs both a dictionary entry and a target not yet collected; otherwise the
            // image is loaded again and the entry is overwritten.
            lock (images)
                if (images.TryGetValue(name, out weakRef) && // If it exists and has not been collected
                (image = weakRef.Target as Image) != null)
                    return image;
                else
                {
                    image = new Image(name, true);
                    images[name] = new WeakReference(image);
                    return image;
                }
        }

        /// <summary>
        /// Unload the content and reload all Images that are still referenced
        /// </summary>
        public static void onOutOfMemory()
        {
            // Unloading disposes every texture this manager loaded, including those of live
            // images, which is why the loop below must reload them.
            Content.Unload();
            // Keeps only entries whose target is still alive, dropping collected ones.
            images = images.Select(pair => new { pair, image = pair.Value.Target as Image })
                            .Where(a => a.image != null)
                            .Select(a => a.pair)
                            .ToDictionary(x => x.Key, x => x.Value);
            // Load them all again
            foreach (var item in images)
            {
                var a = item.Value.Target as Image;
                if (a != null)
                    a.m_texture = Content.Load<Texture2D>((SupportClass.getResourceName(item.Key)));
            }
        }

        public static Image createImage(int width, int height)
        {
            return new Image(width, height);
        }

        public static Image createImage(Image source)
        {
            // An immutable source is returned itself rather than copied; only a mutable one gets a
            // new immutable Image.
            if (!source.isMutable())
                return source;
            return new Image(source);
        }

        public static Image createImage(string name)
        {
            return Image.createImageFromContent(name);
        }

        public static Image createImage(sbyte[] imageData, int imageOffset, int imageLength)
        {
            return new Image(imageData, imageOffset, imageLength);
        }

        public static Image createImage(evdelix.java.io.InputStream stream)
        {
            return new Image(stream);
        }

        public static Image createRGBImage(int[] rgb, int width, int height, bool processAlpha)
        {
            return new Image(rgb, width, height, processAlpha);
        }

        internal Image(int width, int height)
        {
            // Create a new texture with having the desired width and height
            var txr = new Texture2D(Core.m_graphicsDevice, width, height, false, SurfaceFormat.Color);
            this.m_texture = Graphics.makeNewRenderFromTexture(txr);

            int length = width * height;
            Color[] data = new Color[length];
            // Color(r, g, b) has full alpha, so a new mutable image starts opaque white.
            Color hw = new Color(255, 255, 255);
            for (int i = 0; i < length; i++)
                data[i] = hw;
            m_texture.SetData<Color>(data);

            m_isMutable = true;
        }

        internal Image(evdelix.java.io.InputStream stream)
        {
            var txr = Texture2D.FromStream(Core.m_graphicsDevice, stream.m_Stream);
            this.m_texture = Graphics.makeNewRenderFromTexture(txr);

            this.m_isMutable = false; // Images created with this constructor are immutable
        }

        internal Image(string name, bool fromContent)
        {
            this.m_filename = name;

            if (fromContent == false)
            {
                var a = SupportClass.getResourceAsStream(name);
                Texture2D texture2D = Texture2D.FromStream(Core.m_graphicsDevice, a.m_Stream);
            }
            else
            {
                try
                {
                    m_texture = Content.Load<Texture2D>(SupportClass.getResourceName(name));
                }
                catch (OutOfMemoryException)
                {
                    // One retry after freeing and reloading all cached images; a second
                    // OutOfMemoryException propagates to the caller.
                    Image.onOutOfMemory();
                    m_texture = Content.Load<Texture2D>(SupportClass.getResourceName(name));
                }
            }
            m_isMutable = false; // Images created with this constructor are immutable
        }

        internal Image(int[] rgb, int width, int height, bool processAlpha)
        {
            var txr = new Texture2D(Core.m_graphicsDevice, width, height);

            this.m_texture = Graphics.makeNewRenderFromTexture(txr);

            this.m_isMutable = false; // Images created with this constructor are immutable

            int[] data = new int[rgb.Length];
            for (int i = 0; i < rgb.Length; i++)
            {
                int p = rgb[i];
                // Without processAlpha every pixel is forced opaque: 0x00112233 becomes
                // 0xFF112233, then 0xFF332211 after the swap.
                if (!processAlpha)
                    p |= unchecked((int)0xFF000000);
                data[i] = swapRedAndBlue(p);
            }
            this.m_texture.SetData<int>(data);
        }

        internal Image(sbyte[] imageData, int imageOffset, int imageLength)
        {

            var a = new java.io.ByteArrayInputStream(imageData, imageOffset, imageLength);

            // Texture2D.FromStream decodes an image file format such as PNG from the bytes; the
            // stream is closed once the texture exists.
            var txr = Texture2D.FromStream(Core.m_graphicsDevice, a.m_Stream);

            this.m_texture = Graphics.makeNewRenderFromTexture(txr);

            this.m_isMutable = false; // Images created with this constructor are immutable

            a.close();
            a = null;

        }

        public Image(Image source)
        {
            this.source = source;

            this.m_texture = Graphics.makeNewRenderFromTexture(source.m_texture);

            this.m_isMutable = false; // Images created with this constructor are immutable
        }

        public Graphics getGraphics()
        {
            // Only mutable images, those made by createImage(width, height), can be drawn on; all
            // others throw.
            if (this.m_isMutable == false)
            {
                throw new Exception("IllegalStateException");
            }

            // Each call creates a new SpriteBatch.
            SpriteBatch spriteBatch = new SpriteBatch(Core.m_game.GraphicsDevice);
            // The cast throws unless the texture is a RenderTarget2D.
            RenderTarget2D renderTarget = (RenderTarget2D)m_texture;

            return new Graphics(spriteBatch, renderTarget);
        }

        public int Width
        {
            get { return this.getWidth(); }
        }

        public int getWidth()
        {
            return this.m_texture.Width;
        }

        public int Height
        {
            get { return this.getHeight(); }
        }

        public int getHeight()
        {
            return this.m_texture.Height;
        }

        public bool Mutable
        {
            get { return this.isMutable(); }
        }

        public bool isMutable()
        {
            return m_isMutable;
        }

        /// <summary>
        /// Java's 0xAARRGGBB to the texture's byte order (R, G, B, A: 0xAABBGGRR as an int), and back
        /// </summary>
        private static int swapRedAndBlue(int p)
        {
            // Alpha and green stay while bytes 0 and 2 trade places: 0xFF112233 becomes
            // 0xFF332211, and applying the swap twice restores the input.
            return (p & unchecked((int)0xFF00FF00)) | ((p >> 16) & 0xFF) | ((p & 0xFF) << 16);
        }

        public void getRGB(int[] rgbData, int offset, int scanlength, int x, int y, int width, int height)
        {
            Rectangle primo = new Rectangle(x, y, width, height);
            // Primo retancolo indica la sezione da leggere della texture
            primo.X = x;
            primo.Y = y;
            primo.Width = width;
            primo.Height = height;

            int[] rgbDatas = new int[width * height];
            m_texture.GetData<int>(0, primo, rgbDatas, 0, rgbDatas.Length);

            primo = new Rectangle(x, y, width, 1);
            int startByte = offset;
            // Each pass copies one texture row into rgbData and then steps by scanlength: offset
            // 0, scanlength 10, width 4 and height 2 fill indices 0-3 and 10-13.
            for (int ii = 0; ii < height; ii++)
            {
                m_texture.GetData<int>(0, primo, rgbData, startByte, width);
                for (int i = startByte; i < startByte + width; i++)
                {
                    // Converts in place from texture order back to Java ARGB.
                    rgbData[i] = swapRedAndBlue(rgbData[i]);
                }
                primo.Y = primo.Y + 1;
                startByte += scanlength;
            }
        }

    }

    /// <summary>
    /// A ContentManager separate from the game's, so image textures can be unloaded without
    /// touching other loaded content.
    /// </summary>
    internal class ImageContentLoader : ContentManager
    {
        public ImageContentLoader(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            this.RootDirectory = Core.m_game.Content.RootDirectory;
        }

    }
}
