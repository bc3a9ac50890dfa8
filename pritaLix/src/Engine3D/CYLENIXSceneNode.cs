/*
 * Represents one drawable instance, made of a mesh, a transform, an ARGB color and an effect, and
 * draws it in one of two ways. Meshes of 50 vertices or more are drawn at once through the GL
 * matrix stack. Smaller ones are transformed on the CPU and appended to static vertex, texture and
 * color buffers shared by every node, and flushBuffer draws those buffers as one triangle batch.
 * The batch is drawn only when a later render runs out of room or flushBuffer is called. The
 * caller must therefore flush after its last render, with the color, texture and effect settings
 * wanted for the whole batch.
 */
namespace Engine3D {
    public class CYLENIXSceneNode {
        
        /// <summary>
        /// Owned by the node and never replaced; callers post-multiply onto it, and reset returns
        /// it to identity.
        /// </summary>
        private CYLENIXTransform mTransform = new CYLENIXTransform();
        private CYLENIXMesh mMesh;
        private CYLENIXTexture mTexture;
        
        /// <summary>
        /// Capacity in vertices of the shared batch buffers; each vertex takes 3 position floats, 2
        /// texture floats and 4 color floats.
        /// </summary>
        private const int BUFFER_SIZE = 1000;
        /// <summary>
        /// Meshes with at least this many vertices bypass the batch.
        /// </summary>
        private const int DIRECT_RENDER_LIMIT = 50; 
        
        private static float[] smVertexBuffer = new float[BUFFER_SIZE * 3];
        private static float[] smTextureBuffer = new float[BUFFER_SIZE * 2];
        private static float[] smColorBuffer = new float[BUFFER_SIZE * 4];
        /// <summary>
        /// Number of vertices currently batched; it is shared by all nodes and only flushBuffer
        /// resets it to 0.
        /// </summary>
        private static int smBufferIndex = 0;
        
        /// <summary>
        /// Turns depth testing off while drawing; applyEffect and unapplyEffect act only on this
        /// value and do nothing for any other.
        /// </summary>
        public const int EFFECT_NO_DEPTH_TEST = 1;
        
        private int mDrawingOrder;
        private int mColor;
        private bool mColorEnabled;
        private int mEffect;
        
        /// <summary>
        /// Integer links that start at -1; reset leaves them as they are.
        /// </summary>
        private int mNextNode = -1;
        private int mPreviousNode = -1;
        
        protected internal bool mRendered;
        
        protected internal virtual int Next
        {
            get
            {
                return mNextNode;
            }
            
            set
            {
                mNextNode = value;
            }
        }
        protected internal virtual int Previous
        {
            get
            {
                return mPreviousNode;
            }
            
            set
            {
                mPreviousNode = value;
            }
        }
        
        public virtual int DrawingOrder
        {
            get
            {
                return mDrawingOrder;
            }
            
            set
            {
                mDrawingOrder = value;
            }
        }
        public virtual bool ColorEnabled
        {
            get
            {
                return mColorEnabled;
            }
            
            set
            {
                mColorEnabled = value;
            }
        }
        /// <summary>
        /// Packed ARGB: alpha in bits 24 to 31, then red, green and blue in the lower bytes. It is
        /// used only while ColorEnabled is true.
        /// </summary>
        public virtual int Color
        {
            get
            {
                return mColor;
            }
            
            set
            {
                this.mColor = value;
            }
        }
        public virtual int Effect
        {
            get
            {
                return mEffect;
            }
            
            set
            {
                mEffect = value;
            }
        }
        public virtual CYLENIXMesh Mesh
        {
            get
            {
                return mMesh;
            }
        }
        public virtual CYLENIXTransform Transform
        {
            get
            {
                return mTransform;
            }
        }
        
        /// <summary>
        /// Returns the node to its defaults: identity transform, no mesh, color 0 with color
        /// disabled, drawing order 0 and effect 0. The Next and Previous links are kept.
        /// </summary>
        public virtual void  reset()
        {
            mTransform.setIdentity();
            mMesh = null;
            mTexture = null;
            mDrawingOrder = 0;
            mColor = 0;
            mColorEnabled = false;
            mEffect = 0;
            mRendered = false;
        }
        
        public virtual void  attachMesh(CYLENIXMesh mesh)
        {
            mMesh = mesh;
        }
        
        /// <summary>
        /// enableColors, enableTexture and textureId matter only if this call triggers a flush, and
        /// then they apply to every vertex already in the batch, including other nodes' vertices. A
        /// direct render uses the node's own color and the given effect.
        /// </summary>
        public virtual void  render(bool enableColors, bool enableTexture, int textureId, int effect)
        {
            if (mMesh == null)
            {
                return;
            }
            
            int mesh_size = mMesh.NumVertices;
            
            //add it to the buffers if it's not to big for copying
            if (mesh_size >= DIRECT_RENDER_LIMIT)
            {
                renderDirect(effect);
                return ;
            }
            
            //if the buffers are full, flush them
            if (smBufferIndex + mesh_size >= BUFFER_SIZE)
            {
                // A sum that reaches 1000 triggers the flush, e.g. 960 batched plus 40 new. Since
                // batched meshes have fewer than 50 vertices, the emptied buffer always has room.
                flushBuffer(enableColors, enableTexture, textureId, effect);
            }
            
            addToBuffers();
        }
        
        /// <summary>
        /// Draws at once. It sets the node color (white when color is disabled) and multiplies the
        /// node matrix onto the current GL matrix inside a push/pop pair, so the transform does not
        /// carry over to later draws. The color is then reset to white. An attached mesh is
        /// required; render checks for one before calling.
        /// </summary>
        public virtual void  renderDirect(int effect)
        {
            if (mColorEnabled)
            {
                // Each channel is scaled by 1/256 (0.00390625), so 255 maps to about 0.996 and 128
                // to 0.5.
                evdelix.OpenGL.glColor4f((mColor >> 16 & 0xFF) * 0.00390625f, (mColor >> 8 & 0xFF) * 0.00390625f, (mColor & 0xFF) * 0.00390625f, (mColor >> 24 & 0xFF) * 0.00390625f);
            }
            else
            {
                evdelix.OpenGL.glColor4f(1, 1, 1, 1);
            }
            
            float[] matrix = mTransform.Matrix;
            evdelix.OpenGL.glPushMatrix();
            evdelix.OpenGL.glMultMatrix(matrix);
            mMesh.renderMesh(mColorEnabled, effect);
            evdelix.OpenGL.glColor4f(1, 1, 1, 1);
            evdelix.OpenGL.glPopMatrix();
        }
        
        /// <summary>
        /// Draws every batched vertex as independent triangles, taking consecutive triples, with
        /// depth test and back-face culling on. It then disables the arrays, texturing and blending
        /// and empties the batch. An empty batch returns before any GL state is touched.
        /// </summary>
        public static void  flushBuffer(bool enableColors, bool enableTexture, int textureId, int effect)
        {
            if (smBufferIndex == 0)
            {
                return ;
            }
            
            evdelix.OpenGL.glEnable((int) evdelix.OpenGL.GL_DEPTH_TEST);
            evdelix.OpenGL.glMatrixMode((int) evdelix.OpenGL.GL_MODELVIEW);
            evdelix.OpenGL.glEnable((int) evdelix.OpenGL.GL_CULL_FACE);
            evdelix.OpenGL.glCullFace((int) evdelix.OpenGL.GL_BACK);
            evdelix.OpenGL.glColor4f(1, 1, 1, 1);
            
            evdelix.OpenGL.glEnableClientState((int) evdelix.OpenGL.GL_VERTEX_ARRAY);
            evdelix.OpenGL.glVertexPointer(3, 0, smVertexBuffer);
            
            if (enableTexture)
            {
                evdelix.OpenGL.glEnable((int) evdelix.OpenGL.GL_TEXTURE_2D);
                evdelix.OpenGL.glTexEnvi((int) evdelix.OpenGL.GL_TEXTURE_ENV, (int) evdelix.OpenGL.GL_TEXTURE_ENV_MODE, (int) evdelix.OpenGL.GL_MODULATE);
                evdelix.OpenGL.glBindTexture((int) evdelix.OpenGL.GL_TEXTURE_2D, textureId);
                // Resets the texture matrix so the atlas coordinates from addToBuffers are used
                // unchanged, then switches back to the modelview matrix.
                evdelix.OpenGL.glMatrixMode((int) evdelix.OpenGL.GL_TEXTURE);
                evdelix.OpenGL.glLoadIdentity();
                evdelix.OpenGL.glMatrixMode((int) evdelix.OpenGL.GL_MODELVIEW);
                
                evdelix.OpenGL.glEnableClientState((int) evdelix.OpenGL.GL_TEXTURE_COORD_ARRAY);
                evdelix.OpenGL.glTexCoordPointer(2, 0, smTextureBuffer);
            }
            else
            {
                evdelix.OpenGL.glDisableClientState((int) evdelix.OpenGL.GL_TEXTURE_COORD_ARRAY);
                evdelix.OpenGL.glDisable((int) evdelix.OpenGL.GL_TEXTURE_2D);
            }
            
            if (enableColors)
            {
                evdelix.OpenGL.glEnable((int) evdelix.OpenGL.GL_BLEND);
                // Standard alpha blending, driven by the per-vertex alpha in the color buffer.
                evdelix.OpenGL.glBlendFunc((int) evdelix.OpenGL.GL_SRC_ALPHA, (int) evdelix.OpenGL.GL_ONE_MINUS_SRC_ALPHA);
                evdelix.OpenGL.glEnableClientState((int) evdelix.OpenGL.GL_COLOR_ARRAY);
                evdelix.OpenGL.glColorPointer(4, 0, smColorBuffer);
            }
            else
            {
                evdelix.OpenGL.glDisable((int) evdelix.OpenGL.GL_BLEND);
                evdelix.OpenGL.glDisableClientState((int) evdelix.OpenGL.GL_COLOR_ARRAY);
            }
            
            // The effect wraps only the draw call, so for EFFECT_NO_DEPTH_TEST depth testing is on
            // again afterwards.
            applyEffect(effect);
            evdelix.OpenGL.glDrawArrays((int) evdelix.OpenGL.GL_TRIANGLES, 0, smBufferIndex);
            unapplyEffect(effect);
            
            evdelix.OpenGL.glDisableClientState((int) evdelix.OpenGL.GL_VERTEX_ARRAY);
            evdelix.OpenGL.glDisableClientState((int) evdelix.OpenGL.GL_TEXTURE_COORD_ARRAY);
            evdelix.OpenGL.glDisableClientState((int) evdelix.OpenGL.GL_COLOR_ARRAY);
            evdelix.OpenGL.glDisable((int) evdelix.OpenGL.GL_TEXTURE_2D);
            evdelix.OpenGL.glDisable((int) evdelix.OpenGL.GL_BLEND);
            smBufferIndex = 0;
        }
        
        /// <summary>
        /// Copies the mesh into the batch with positions already multiplied by the node matrix, so
        /// the batch needs no per-node GL matrix. render makes sure the vertices fit before
        /// calling.
        /// </summary>
        private void  addToBuffers()
        {
            int mesh_size = mMesh.NumVertices;
            float[] vertices = mMesh.Vertices;
            float[] uvs = mMesh.TextureCoords;
            float[] matrix = mTransform.Matrix;
            
            // Atlas placement comes from the mesh's texture, not from the node.
            CYLENIXTexture texture = mMesh.mTexture;
            
            // Texture sizes and positions are in units of a 512-wide atlas and are converted to
            // the 0..1 range by this factor.
            float texIndToTex = (float) (1) / 512;
            
            for (int i = 0; i < mesh_size; i++)
            {
                float x = vertices[3 * i + 0];
                float y = vertices[3 * i + 1];
                float z = vertices[3 * i + 2];
                
                // Column-major 4x4 multiply with an implied w of 1: column 0 is matrix[0..3] and
                // the translation is matrix[12..14]. No perspective divide is done.
                smVertexBuffer[3 * smBufferIndex + 0] = matrix[0] * x + matrix[4] * y + matrix[8] * z + matrix[12];
                smVertexBuffer[3 * smBufferIndex + 1] = matrix[1] * x + matrix[5] * y + matrix[9] * z + matrix[13];
                smVertexBuffer[3 * smBufferIndex + 2] = matrix[2] * x + matrix[6] * y + matrix[10] * z + matrix[14];
                
                if (texture != null)
                {
                    float u = uvs[2 * i];
                    float v = uvs[2 * i + 1];

                    // Maps the mesh's 0..1 coordinate into the texture's atlas rectangle; e.g.
                    // Width 128 at PosX 256 turns u 0.5 into 0.5 * 0.25 + 0.5 = 0.625.
                    smTextureBuffer[2 * smBufferIndex] = u * (texture.Width * texIndToTex) + (texture.PosX * texIndToTex);
                    smTextureBuffer[2 * smBufferIndex + 1] = v * (texture.Height * texIndToTex) + (texture.PosY * texIndToTex);
                }
                else
                {
                    //In case of no texture the texture will be black (coordinate 0,1)
                    smTextureBuffer[2 * smBufferIndex] = 0f;
                    smTextureBuffer[2 * smBufferIndex + 1] = 1f;
                }
                
                if (mColorEnabled)
                {
                    // Same ARGB decode as renderDirect, stored per vertex.
                    smColorBuffer[4 * smBufferIndex + 0] = (mColor >> 16 & 0xFF) * 0.00390625f;
                    smColorBuffer[4 * smBufferIndex + 1] = (mColor >> 8 & 0xFF) * 0.00390625f;
                    smColorBuffer[4 * smBufferIndex + 2] = (mColor & 0xFF) * 0.00390625f;
                    smColorBuffer[4 * smBufferIndex + 3] = (mColor >> 24 & 0xFF) * 0.00390625f;
                }
                else
                {
                    // With color off, each vertex gets (1, 0.5, 0.5, 1); these values show only if
                    // the flush enables the color array.
                    smColorBuffer[4 * smBufferIndex + 0] = (int) (1.0f);
                    smColorBuffer[4 * smBufferIndex + 1] = 0.5f;
                    smColorBuffer[4 * smBufferIndex + 2] = 0.5f;
                    smColorBuffer[4 * smBufferIndex + 3] = (int) (1.0f);
                }
                
                smBufferIndex++;
            }
        }
        
        
        /// <summary>
        /// Must be paired with unapplyEffect for the same value so the GL state is restored.
        /// </summary>
        static protected internal void  applyEffect(int effect)
        {
            switch (effect)
            {
                
                case EFFECT_NO_DEPTH_TEST:
                    evdelix.OpenGL.glDisable((int) evdelix.OpenGL.GL_DEPTH_TEST);
                    break;
            }
        }
        
        static protected internal void  unapplyEffect(int effect)
        {
            switch (effect)
            {
                
                case EFFECT_NO_DEPTH_TEST:
                    evdelix.OpenGL.glEnable((int) evdelix.OpenGL.GL_DEPTH_TEST);
                    break;
            }
        }
    }
}
