/*
 * Holds an OpenGL texture id together with a position and a size, and creates and deletes GL
 * textures through the evdelix OpenGL binding. loadTexture looks the file up under the res/
 * folder. It generates one texture name, binds it, uploads the image and sets linear filtering for
 * minification and magnification. It returns the new id, which is later passed to unloadTexture.
 * readResourceBytes reads a whole resource stream into a signed byte array and returns null if
 * anything throws.
 */
using System;
using evdelix;
using Engine3D;

namespace Engine3D
{
    public class CYLENIXTexture
    {
        int mPosX, mPosY;
        internal int mWidth, mHeight, mTextureId;
        public virtual  int PosX
        {
            get
            {
                return this.mPosX;
            }
        }
        public virtual  int PosY
        {
            get
            {
                return this.mPosY;
            }
        }
        public virtual  int Width
        {
            get
            {
                return this.mWidth;
            }
        }
        public virtual  int Height
        {
            get
            {
                return this.mHeight;
            }
        }
        public virtual  int TextureId
        {
            get
            {
                return this.mTextureId;
            }
        }
        /// <summary>
        /// Sets the id and the rectangle together. PosX and PosY have no other setter in this
        /// class.
        /// </summary>
        public virtual  void set_Renamed(int a_textureId, int a_posX, int a_posY, int a_width, int a_height)
        {
            mPosX = a_posX;
            mPosY = a_posY;
            mWidth = a_width;
            mHeight = a_height;
            mTextureId = a_textureId;
        }
        /// <summary>
        /// The toolkit argument is not used. The call goes straight to the one-argument overload.
        /// </summary>
        public static int loadTexture(string fileName, object toolkit)
        {
            return CYLENIXTexture.loadTexture(fileName);
        }
        public static int loadTexture(string fileName)
        {
            // Names are relative to the res/ folder, so callers pass a bare file name.
            fileName = "res/" + fileName;
            int[] textures = new int[1];
            evdelix.OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
            // glGenTextures fills the one-element array with a single new texture name.
            evdelix.OpenGL.glGenTextures(textures);
            int textureId = textures[0];
            evdelix.OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, textureId);
            int w, h;
            // The image is uploaded into the texture bound just above. Its pixel width and height
            // come back through w and h.
            evdelix.OpenGL.mppglTexImage2D(fileName, out w, out h);
            // Filter parameters apply to the currently bound texture, so they must follow
            // glBindTexture.
            evdelix.OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR);
            evdelix.OpenGL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);

            return textureId;
        }
        public static void unloadTexture(int texId)
        {
            // glDeleteTextures takes an array, so the single id is wrapped in a one-element array.
            int[] texs = new int[1];
            texs[0] = texId;
            evdelix.OpenGL.glDeleteTextures(texs);
        }
        private static sbyte[] readResourceBytes(string name, object toolkit)
        {
            sbyte[] temp = null;
            evdelix.java.io.InputStream input = SupportClass.getResourceAsStream(name);

            try
            {
                // The buffer is sized from available(), which is the number of bytes the stream
                // reports as readable at that moment.
                temp = new sbyte[input.available()];
                int totread = input.read(temp, 0, temp.Length);

                // A single read may return fewer bytes than requested, so reads repeat until the
                // buffer is full.
                while (totread < temp.Length)
                {
                    totread += input.read(temp, totread, temp.Length - totread);
                }
                input.close();
            }
            catch (Exception)
            {
                // Any failure, including a failed lookup or read, yields null. Callers must check
                // for it.
                temp = null;
            }
            System.GC.Collect();

            return temp;
        }
    }
}
