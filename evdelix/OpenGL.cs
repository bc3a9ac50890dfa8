/*
 * Emulates the fixed-function OpenGL ES 1.x calls used by the ported code on top of one XNA
 * BasicEffect. State calls only record values in static fields. These fields hold one current
 * matrix and one push stack per matrix mode, a set of enabled capability and client-array ids, the
 * client arrays, the colour, blend, cull and texture-environment settings, and a map from
 * generated texture names to loaded Texture2D objects. The drawing state reaches the device only
 * in glDrawArrays, which reads all of it, builds a vertex array and sets the blend, depth,
 * rasterizer and sampler states before drawing. init must run first, because every device call
 * goes through the fields it sets.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace evdelix
{
    /// <summary>
    /// The part of OpenGL ES 1.x (fixed function) that the ported iPhone code calls, drawn with XNA.
    /// Draws land in the bound render target and keep the scissor rectangle that Graphics sets.
    /// </summary>
    public static class OpenGL
    {
        public const int GL_ONE = 1;
        public const int GL_TRIANGLES = 4;
        public const int GL_TRIANGLE_STRIP = 5;
        public const int GL_SRC_ALPHA = 0x302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x303;
        public const int GL_BACK = 0x405;
        public const int GL_CULL_FACE = 0xB44;
        public const int GL_DEPTH_TEST = 0xB71;
        public const int GL_BLEND = 0xBE2;
        public const int GL_TEXTURE_2D = 0xDE1;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_TEXTURE = 0x1702;
        public const int GL_REPLACE = 0x1E01;
        public const int GL_MODULATE = 0x2100;
        public const int GL_TEXTURE_ENV_MODE = 0x2200;
        public const int GL_TEXTURE_ENV = 0x2300;
        public const int GL_LINEAR = 0x2601;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_VERTEX_ARRAY = 0x8074;
        public const int GL_COLOR_ARRAY = 0x8076;
        public const int GL_TEXTURE_COORD_ARRAY = 0x8078;

        /// <summary>
        /// GL's default front-face winding; glDrawArrays compares m_frontFace against it to choose
        /// the cull state.
        /// </summary>
        private const int GL_CCW = 0x901;

        // GL depth runs from -1 to 1 after the projection, XNA's from 0 to 1.
        private static readonly Matrix m_depthRange = Matrix.CreateScale(1, 1, 0.5f) * Matrix.CreateTranslation(0, 0, 0.5f);

        // made by init: a state is bound to the first device that uses it
        private static RasterizerState m_noCull, m_cullCW, m_cullCCW;

        private static Microsoft.Xna.Framework.Game m_game;
        private static GraphicsDevice m_device;
        private static BasicEffect m_effect;

        // MODELVIEW, PROJECTION, TEXTURE: the top of each stack and the saved ones under it.
        private static int m_matrixMode;
        /// <summary>
        /// glDrawArrays reads entries 0, 1 and 2 directly as the world, projection and
        /// texture-coordinate matrices.
        /// </summary>
        private static Matrix[] m_matrix = { Matrix.Identity, Matrix.Identity, Matrix.Identity };
        /// <summary>
        /// glPopMatrix on an empty stack throws InvalidOperationException, as Stack.Pop does.
        /// </summary>
        private static Stack<Matrix>[] m_stack = { new Stack<Matrix>(), new Stack<Matrix>(), new Stack<Matrix>() };

        // enabled capabilities and client arrays
        private static HashSet<int> m_enabled = new HashSet<int>();
        /// <summary>
        /// Set by glColor4f; used for every vertex when no colour array is enabled, and as the
        /// clear colour.
        /// </summary>
        private static Vector4 m_color = Vector4.One;
        /// <summary>
        /// Held by reference, so changes a caller makes to its array after the pointer call show up
        /// in the next draw.
        /// </summary>
        private static float[] m_vertices, m_texCoords, m_colors;
        /// <summary>
        /// Floats per vertex position, used as the stride into m_vertices; only a size of 3
        /// supplies z, and other sizes get z = 0.
        /// </summary>
        private static int m_vertexSize;
        // callers pair GL_ONE_MINUS_SRC_ALPHA with either GL_SRC_ALPHA or GL_ONE
        private static int m_blendSource = GL_ONE;
        /// <summary>
        /// These defaults match GL's: counter-clockwise front faces, back faces culled, and
        /// modulate texture environment.
        /// </summary>
        private static int m_frontFace = GL_CCW;
        private static int m_cullFace = GL_BACK;
        private static int m_texEnvMode = GL_MODULATE;

        /// <summary>
        /// A generated name has no entry until mppglTexImage2D loads an image while that name is
        /// bound.
        /// </summary>
        private static Dictionary<int, Texture2D> m_textures = new Dictionary<int, Texture2D>();
        /// <summary>
        /// Names start at 1 and only increase; a deleted name is not handed out again.
        /// </summary>
        private static int m_nextTexture = 1;
        private static int m_boundTexture;

        public static void init(Microsoft.Xna.Framework.Game game, GraphicsDevice device)
        {
            m_game = game;
            m_device = device;
            // One effect serves every draw; glDrawArrays resets its matrices and texture on each
            // call.
            m_effect = new BasicEffect(device);
            m_effect.VertexColorEnabled = true;
            // Every state keeps the scissor test on, so draws stay clipped to the rectangle
            // Graphics sets.
            m_noCull = new RasterizerState { CullMode = CullMode.None, ScissorTestEnable = true };
            m_cullCW = new RasterizerState { CullMode = CullMode.CullClockwiseFace, ScissorTestEnable = true };
            m_cullCCW = new RasterizerState { CullMode = CullMode.CullCounterClockwiseFace, ScissorTestEnable = true };
        }

        public static void glMatrixMode(int mode)
        {
            // Maps GL_MODELVIEW, GL_PROJECTION and GL_TEXTURE to 0, 1 and 2; these are the only
            // values that index the matrix arrays.
            m_matrixMode = mode - GL_MODELVIEW;
        }

        public static void glLoadIdentity()
        {
            m_matrix[m_matrixMode] = Matrix.Identity;
        }

        public static void glLoadMatrix(float[] m)
        {
            m_matrix[m_matrixMode] = toMatrix(m);
        }

        // A GL float[16] is column-major: in memory it is the XNA matrix of the same transform.
        // GL multiplies on the right (M = M * N), which is N * M in XNA's row-vector order.
        public static void glMultMatrix(float[] m)
        {
            m_matrix[m_matrixMode] = toMatrix(m) * m_matrix[m_matrixMode];
        }

        public static void glPushMatrix()
        {
            m_stack[m_matrixMode].Push(m_matrix[m_matrixMode]);
        }

        public static void glPopMatrix()
        {
            m_matrix[m_matrixMode] = m_stack[m_matrixMode].Pop();
        }

        public static void glTranslatef(float x, float y, float z)
        {
            // As in glMultMatrix, the new transform goes on the left in XNA order, so it acts on
            // vertices before the current matrix does. Example: glTranslatef(10, 0, 0) then
            // glScalef(2, 2, 2) sends (1, 0, 0) to (2, 0, 0) and then to (12, 0, 0).
            m_matrix[m_matrixMode] = Matrix.CreateTranslation(x, y, z) * m_matrix[m_matrixMode];
        }

        public static void glRotatef(float angle, float x, float y, float z)
        {
            // The angle is in degrees, as in GL, and is converted to radians; the axis is
            // normalized, so only its direction counts.
            m_matrix[m_matrixMode] = Matrix.CreateFromAxisAngle(Vector3.Normalize(new Vector3(x, y, z)), MathHelper.ToRadians(angle)) * m_matrix[m_matrixMode];
        }

        public static void glScalef(float x, float y, float z)
        {
            m_matrix[m_matrixMode] = Matrix.CreateScale(x, y, z) * m_matrix[m_matrixMode];
        }

        public static void glOrtho(float left, float right, float bottom, float top, float near, float far)
        {
            // GL's orthographic matrix in XNA's row-vector layout, so the translation terms sit in
            // the last row. Example: glOrtho(0, 480, 320, 0, -1, 1) sends x from 0 to 480 onto -1
            // to 1, and y from 320 to 0 onto -1 to 1.
            Matrix ortho = new Matrix(2 / (right - left), 0, 0, 0,
                                      0, 2 / (top - bottom), 0, 0,
                                      0, 0, -2 / (far - near), 0,
                                      -(right + left) / (right - left), -(top + bottom) / (top - bottom), -(far + near) / (far - near), 1);
            m_matrix[m_matrixMode] = ortho * m_matrix[m_matrixMode];
        }

        // The callers' viewport is the whole 480x320 target; binding a target resets the viewport to it.
        public static void glViewport(int x, int y, int width, int height)
        {
            m_device.Viewport = new Viewport(x, y, width, height);
        }

        public static void glEnable(int cap)
        {
            // Capabilities and client arrays share one set; the GL values defined here do not
            // overlap, so one set can hold both.
            m_enabled.Add(cap);
        }

        public static void glDisable(int cap)
        {
            m_enabled.Remove(cap);
        }

        public static void glEnableClientState(int array)
        {
            m_enabled.Add(array);
        }

        public static void glDisableClientState(int array)
        {
            m_enabled.Remove(array);
        }

        public static void glHint(int target, int mode)
        {
        }

        /// <summary>
        /// stride is ignored, so the arrays must be tightly packed.
        /// </summary>
        public static void glVertexPointer(int size, int stride, float[] pointer)
        {
            m_vertexSize = size;
            m_vertices = pointer;
        }

        public static void glTexCoordPointer(int size, int stride, float[] pointer)
        {
            // Texture coordinates are read two floats per vertex whatever size is passed; stride
            // is ignored.
            m_texCoords = pointer;
        }

        public static void glColorPointer(int size, int stride, float[] pointer)
        {
            // Colours are read four floats per vertex whatever size is passed.
            m_colors = pointer;
        }

        public static void glColor4f(float red, float green, float blue, float alpha)
        {
            m_color = new Vector4(red, green, blue, alpha);
        }

        public static void glBlendFunc(int source, int destination)
        {
            // Only the source factor is kept, and the destination is taken to be
            // GL_ONE_MINUS_SRC_ALPHA. glDrawArrays picks AlphaBlend for GL_ONE (premultiplied
            // alpha) and NonPremultiplied for anything else.
            m_blendSource = source;
        }

        public static void glCullFace(int mode)
        {
            m_cullFace = mode;
        }

        public static void glFrontFace(int mode)
        {
            m_frontFace = mode;
        }

        // 0x4000 colour buffer (cleared to the current colour), 0x100 depth buffer
        public static void glClear(int mask)
        {
            // Mask bits other than these two are dropped. The depth buffer is cleared to 1 and
            // stencil to 0.
            ClearOptions options = 0;
            if ((mask & 0x4000) != 0) options |= ClearOptions.Target;
            if ((mask & 0x100) != 0) options |= ClearOptions.DepthBuffer;
            m_device.Clear(options, m_color, 1, 0);
        }

        public static void glGenTextures(int[] textures)
        {
            // Only the first element is filled, so each call yields one name whatever the array
            // length.
            textures[0] = m_nextTexture++;
        }

        public static void glDeleteTextures(int[] textures)
        {
            Texture2D texture;
            // Deleting a name with no loaded texture does nothing.
            if (m_textures.TryGetValue(textures[0], out texture))
            {
                texture.Dispose();
                m_textures.Remove(textures[0]);
            }
        }

        public static void glBindTexture(int target, int texture)
        {
            // Only records the name; target is not checked, and a name with no loaded texture
            // makes later draws untextured.
            m_boundTexture = texture;
        }

        // the callers only ask for linear filtering, which every draw uses
        public static void glTexParameteri(int target, int name, int param)
        {
        }

        public static void glTexEnvi(int target, int name, int param)
        {
            // Only the mode is kept, whatever the target and name; GL_REPLACE makes textured draws
            // ignore vertex colour.
            m_texEnvMode = param;
        }

        /// <summary>
        /// Loads a PNG from the content folder ("res/img0.png", "res//123.png") into the bound texture.
        /// </summary>
        public static void mppglTexImage2D(string fileName, out int width, out int height)
        {
            Texture2D texture;
            // Double slashes are collapsed before the path is joined to the content root:
            // "res//123.png" opens Content/res/123.png.
            using (Stream stream = TitleContainer.OpenStream(Path.Combine(m_game.Content.RootDirectory, fileName.Replace("//", "/"))))
            {
                texture = Texture2D.FromStream(m_device, stream);
            }
            // The image is stored under whatever name is bound at load time, so glBindTexture must
            // come first.
            m_textures[m_boundTexture] = texture;
            width = texture.Width;
            height = texture.Height;
        }

        public static void glDrawArrays(int mode, int first, int count)
        {
            Texture2D texture = null;
            // A draw is textured only when GL_TEXTURE_2D is enabled and the bound name has a
            // loaded texture; otherwise texture stays null.
            bool textured = m_enabled.Contains(GL_TEXTURE_2D) && m_textures.TryGetValue(m_boundTexture, out texture);
            bool texCoords = m_enabled.Contains(GL_TEXTURE_COORD_ARRAY);
            bool colors = m_enabled.Contains(GL_COLOR_ARRAY);
            Matrix textureMatrix = m_matrix[2];

            VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[count];
            for (int i = 0; i < count; i++)
            {
                // k indexes the client arrays starting at first, while i indexes the output.
                // Example: first = 4 with a vertex size of 2 reads the first position from
                // m_vertices[8].
                int k = first + i;
                int v = k * m_vertexSize;
                vertices[i].Position = new Vector3(m_vertices[v], m_vertices[v + 1], m_vertexSize == 3 ? m_vertices[v + 2] : 0);
                Vector4 color = colors ? new Vector4(m_colors[k * 4], m_colors[k * 4 + 1], m_colors[k * 4 + 2], m_colors[k * 4 + 3]) : m_color;
                // BasicEffect multiplies texture colour by vertex colour, so white gives
                // GL_REPLACE's plain texture colour; in other cases the colour modulates the
                // texture.
                vertices[i].Color = textured && m_texEnvMode == GL_REPLACE ? Color.White : new Color(color);
                // Without a texture coordinate array, coordinates keep the struct default of (0,
                // 0).
                if (texCoords)
                {
                    vertices[i].TextureCoordinate = Vector2.Transform(new Vector2(m_texCoords[k * 2], m_texCoords[k * 2 + 1]), textureMatrix);
                }
            }

            bool cull = m_enabled.Contains(GL_CULL_FACE);
            // With blending off the state is Opaque. With a GL_ONE source (premultiplied alpha) it
            // is AlphaBlend, and with GL_SRC_ALPHA it is NonPremultiplied.
            m_device.BlendState = !m_enabled.Contains(GL_BLEND) ? BlendState.Opaque : m_blendSource == GL_ONE ? BlendState.AlphaBlend : BlendState.NonPremultiplied;
            // DepthStencilState.Default both tests and writes depth; None turns both off.
            m_device.DepthStencilState = m_enabled.Contains(GL_DEPTH_TEST) ? DepthStencilState.Default : DepthStencilState.None;
            // GL chooses which faces to drop by front face and cull mode, while XNA chooses by
            // winding. Example: a clockwise front face with GL_BACK culled compares false with
            // true, so counter-clockwise faces are culled.
            m_device.RasterizerState = !cull ? m_noCull : (m_frontFace == GL_CCW) == (m_cullFace == GL_BACK) ? m_cullCW : m_cullCCW;
            // Every draw uses clamped texture addressing and linear filtering.
            m_device.SamplerStates[0] = SamplerState.LinearClamp;

            m_effect.World = m_matrix[0];
            // The depth mapping is applied after the caller's projection. Example: a depth of -1
            // becomes 0 and a depth of 1 stays 1.
            m_effect.Projection = m_matrix[1] * m_depthRange;
            m_effect.TextureEnabled = textured;
            m_effect.Texture = texture;
            // Apply pushes the effect's parameters to the device, so it must come after they are
            // set and before the draw.
            m_effect.CurrentTechnique.Passes[0].Apply();
            // Any mode other than GL_TRIANGLES is drawn as a strip. Example: 6 vertices make 6 / 3
            // = 2 triangles as a list but 6 - 2 = 4 as a strip; a list drops leftover vertices.
            if (mode == GL_TRIANGLES)
            {
                m_device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, count / 3);
            }
            else
            {
                m_device.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, count - 2);
            }
        }

        private static Matrix toMatrix(float[] m)
        {
            // The 16 floats fill M11 through M44 in order, which is why a column-major GL array
            // needs no transpose.
            return new Matrix(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]);
        }
    }
}
