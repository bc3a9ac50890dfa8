/*
 * Keeps a fixed pool of scene nodes and renders them through OpenGL with the camera's matrices.
 * The pool is split into a free list and a used list, chained through each node's Next index, so
 * adding and removing nodes never allocates. init must run before anything else, because it
 * allocates the pool and clearGraph builds the lists from it. renderGraph draws the used nodes of
 * one drawing order in batches of matching render state, and projectPoints2D maps points to the
 * 480 by 320 screen that enter2DMode sets up.
 */
namespace Engine3D
{
    using evdelix;

    public class CYLENIXSceneManager
    {
        private const int NULL_NODE = -1;
        private const bool CHECK_BOUNDS = false;
        private CYLENIXSceneNode[] mNodes;
        private int mMaxNodes;
        /// <summary>
        /// Index of the first free node, or -1 when no free node is left; the free and used lists
        /// both link through the nodes' Next field, so each pooled node sits in one of them.
        /// </summary>
        private int mFreeListStart;
        /// <summary>
        /// Index of the first used node, or -1 when the graph is empty.
        /// </summary>
        private int mUsedListStart;
        private CYLENIXCamera mCamera = new CYLENIXCamera();
        /// <summary>
        /// Scratch transform that projectPoints2D applies to the points before the camera and
        /// projection matrices.
        /// </summary>
        private CYLENIXTransform sm_m3gTransformTmp = new CYLENIXTransform();

        public virtual CYLENIXCamera Camera
        {
            get
            {
                return this.mCamera;
            }
        }

        /// <summary>
        /// maxNodes must be at least 1, because clearGraph writes to index mMaxNodes - 1. mMaxNodes
        /// is set before clearGraph runs, since clearGraph loops over it.
        /// </summary>
        public virtual void init(int maxNodes)
        {
            OpenGL.glHint(3152, 4354);
            OpenGL.glHint(3154, 4354);
            OpenGL.glHint(3155, 4354);
            this.mNodes = new CYLENIXSceneNode[maxNodes];
            for (int i = 0; i < maxNodes; i++)
            {
                this.mNodes[i] = new CYLENIXSceneNode();
            }
            this.mMaxNodes = maxNodes;
            this.clearGraph();
        }

        /// <summary>
        /// After this call the manager needs init again before any other node or graph call.
        /// </summary>
        public virtual void free()
        {
            this.mNodes = null;
        }

        /// <summary>
        /// Pops the head of the free list and pushes that node onto the head of the used list. The
        /// free list must not be empty, or index -1 is read. Example: right after clearGraph, the
        /// first call returns node 0, the free head moves to 1 and the used head becomes 0.
        /// </summary>
        public virtual CYLENIXSceneNode addNode()
        {
            CYLENIXSceneNode cyleNixSceneNode = this.mNodes[this.mFreeListStart];
            int mFreeListStart = this.mFreeListStart;
            cyleNixSceneNode.reset();
            this.mFreeListStart = cyleNixSceneNode.Next;
            cyleNixSceneNode.Next = this.mUsedListStart;
            this.mUsedListStart = mFreeListStart;
            return cyleNixSceneNode;
        }

        /// <summary>
        /// Finds the node's pool slot by reference, then walks the used list to find its
        /// predecessor so the node can be unlinked. Returns false when the node is not in the pool,
        /// or is already on the free list.
        /// </summary>
        public virtual bool removeNode(CYLENIXSceneNode node)
        {
            for (int i = 0; i < this.mMaxNodes; i++)
            {
                if ((object)this.mNodes[i] == (object)node)
                {
                    for (int j = this.mUsedListStart, previous = -1; j != -1; previous = j, j = this.mNodes[j].Next)
                    {
                        if (j == i)
                        {
                            if (previous == -1)
                            {
                                this.mUsedListStart = node.Next;
                            }
                            else
                            {
                                this.mNodes[previous].Next = node.Next;
                            }
                            node.Next = this.mFreeListStart;
                            this.mFreeListStart = i;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Chains every node into the free list in index order and empties the used list. Example
        /// with three nodes: 0 links to 1, 1 to 2, and 2 to -1.
        /// </summary>
        public virtual void clearGraph()
        {
            for (int i = 0; i < this.mMaxNodes - 1; i++)
            {
                this.mNodes[i].Next = i + 1;
            }
            this.mNodes[this.mMaxNodes - 1].Next = -1;
            this.mFreeListStart = 0;
            this.mUsedListStart = -1;
        }

        public virtual void renderGraph()
        {
            this.renderGraph(0);
        }

        public virtual void clearDepthBuffer()
        {
            OpenGL.glClear(256);
        }

        /// <summary>
        /// Each pass of the outer loop takes its render state (texture, texture id, color flag,
        /// effect) from the first unrendered node of this order. It draws every unrendered node of
        /// the same order that matches that state, marks them rendered and flushes the batch. The
        /// node that set the state always matches it, so each pass draws at least one node. The
        /// loop stops after a pass that finds no unrendered node of this order.
        /// </summary>
        public virtual void renderGraph(int order)
        {
            this.applyProjection();
            this.applyCamera();
            bool flag = false;
            while (true)
            {
                int i = this.mUsedListStart;
                bool flag2 = false;
                bool flag3 = false;
                int num = 0;
                int num2 = -1;
                flag = false;
                while (i != -1)
                {
                    CYLENIXSceneNode cyleNixSceneNode = this.mNodes[i];
                    if (cyleNixSceneNode.DrawingOrder == order && !cyleNixSceneNode.mRendered)
                    {
                        CYLENIXTexture mTexture = cyleNixSceneNode.Mesh.mTexture;
                        if (!flag)
                        {
                            flag2 = (mTexture != null);
                            flag3 = cyleNixSceneNode.ColorEnabled;
                            if (flag2)
                            {
                                num2 = mTexture.TextureId;
                            }
                            num = cyleNixSceneNode.Effect;
                            flag = true;
                        }
                        bool flag4 = mTexture != null;
                        int num3 = flag4 ? mTexture.TextureId : -1;
                        int effect = cyleNixSceneNode.Effect;
                        if (flag4 == flag2 && cyleNixSceneNode.ColorEnabled == flag3 && num3 == num2 && effect == num)
                        {
                            cyleNixSceneNode.render(flag3, flag2, num2, num);
                            cyleNixSceneNode.mRendered = true;
                        }
                    }
                    i = cyleNixSceneNode.Next;
                }
                // Flushes once per pass, including the last pass that drew nothing.
                CYLENIXSceneNode.flushBuffer(flag3, flag2, num2, num);
                if (!flag)
                {
                    break;
                }
            }
        }

        public virtual void applyProjection()
        {
            OpenGL.glMatrixMode(5889);
            // Loads the camera's projection matrix, then switches to the matrix mode that
            // applyCamera loads.
            float[] projectionTransform = this.Camera.ProjectionTransform;
            OpenGL.glLoadMatrix(projectionTransform);
            OpenGL.glMatrixMode(5888);
        }

        public virtual void applyCamera()
        {
            OpenGL.glMatrixMode(5888);
            float[] cameraTransform = this.Camera.CameraTransform;
            OpenGL.glLoadMatrix(cameraTransform);
        }
        /// <summary>
        /// Sets an orthographic projection and viewport of 480 by 320 with the origin at the bottom
        /// left. It resets two further matrices to identity and ends on the matrix mode that
        /// applyCamera uses.
        /// </summary>
        public static void enter2DMode()
        {
            OpenGL.glMatrixMode(5889);
            OpenGL.glLoadIdentity();
            OpenGL.glOrtho(0f, 480f, 0f, 320f, -1f, 1f);
            OpenGL.glViewport(0, 0, 480, 320);
            OpenGL.glDisable(2929);
            OpenGL.glMatrixMode(5890);
            OpenGL.glLoadIdentity();
            OpenGL.glMatrixMode(5888);
            OpenGL.glLoadIdentity();
            OpenGL.glFrontFace(2305);
            OpenGL.glDisable(3553);
            OpenGL.glDisable(2929);
            OpenGL.glEnable(2884);
            OpenGL.glTexEnvi(8960, 8704, 7681);
            OpenGL.glEnable(3042);
        }

        /// <summary>
        /// a_pnts holds numberOfPoints points of four floats each, x, y, z and w, which are
        /// transformed in place.
        /// </summary>
        public virtual void projectPoints2D(float[] a_pnts, int numberOfPoints)
        {
            this.sm_m3gTransformTmp.transform(a_pnts, 4 * numberOfPoints);
            for (int p = 0; p < 4 * numberOfPoints; p += 4)
            {
                float[] cameraTransform = this.Camera.CameraTransform;
                float num = a_pnts[p];
                float num2 = a_pnts[p + 1];
                float num3 = a_pnts[p + 2];
                float num4 = a_pnts[p + 3];
                // The matrices are read column-major: the output x is m0*x + m4*y + m8*z + m12*w,
                // so elements 12 to 14 act as the translation.
                a_pnts[p] = cameraTransform[0] * num + cameraTransform[4] * num2 + cameraTransform[8] * num3 + cameraTransform[12] * num4;
                a_pnts[p + 1] = cameraTransform[1] * num + cameraTransform[5] * num2 + cameraTransform[9] * num3 + cameraTransform[13] * num4;
                a_pnts[p + 2] = cameraTransform[2] * num + cameraTransform[6] * num2 + cameraTransform[10] * num3 + cameraTransform[14] * num4;
                a_pnts[p + 3] = cameraTransform[3] * num + cameraTransform[7] * num2 + cameraTransform[11] * num3 + cameraTransform[15] * num4;
                cameraTransform = this.Camera.ProjectionTransform;
                num = a_pnts[p];
                num2 = a_pnts[p + 1];
                num3 = a_pnts[p + 2];
                num4 = a_pnts[p + 3];
                a_pnts[p] = cameraTransform[0] * num + cameraTransform[4] * num2 + cameraTransform[8] * num3 + cameraTransform[12] * num4;
                a_pnts[p + 1] = cameraTransform[1] * num + cameraTransform[5] * num2 + cameraTransform[9] * num3 + cameraTransform[13] * num4;
                a_pnts[p + 2] = cameraTransform[2] * num + cameraTransform[6] * num2 + cameraTransform[10] * num3 + cameraTransform[14] * num4;
                a_pnts[p + 3] = cameraTransform[3] * num + cameraTransform[7] * num2 + cameraTransform[11] * num3 + cameraTransform[15] * num4;
                float num5 = 480f;
                float num6 = 320f;
                // Divides by z rather than w and maps to pixels, with y flipped so that up is
                // toward row 0. Example: x/z = 0 gives 240, and y/z = 1 gives -160 + 160 = 0.
                a_pnts[p] = 0.5f * num5 * a_pnts[p] / a_pnts[p + 2] + num5 * 0.5f;
                a_pnts[p + 1] = -0.5f * num6 * a_pnts[p + 1] / a_pnts[p + 2] + num6 * 0.5f;
            }
        }
    }
}
