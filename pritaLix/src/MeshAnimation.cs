/// <summary>*
/// A class holding all needed data to animate a mesh.
/// </summary>
public class MeshAnimation
{
    /// <summary>
    /// Keyframe count, at ten floats per keyframe.
    /// </summary>
    public virtual int TotalFrames
    {
        get
        {
            return mAnimation.Length / FLOATS_PER_BASE_FRAME;
        }
        
    }
    /// <summary>
    /// Layout of each keyframe: translation x, y, z at 0 to 2, a rotation quaternion at 3 to 6 that
    /// getAuxOrientation reads as w, x, y, z, and scale x, y, z at 7 to 9.
    /// </summary>
    private const int FLOATS_PER_BASE_FRAME = 10;
    private float[] mAnimation;
    
    /// <summary>
    /// Reads a little-endian 16-bit keyframe count, then ten little-endian shorts per keyframe.
    /// Translations are divided by 10 and rotation and scale by 32000, so a raw 32000 becomes 1.0
    /// and a raw translation of 250 becomes 25.0. Exceptions while reading are caught and ignored,
    /// so keyframes not yet read stay at 0.
    /// </summary>
    public virtual void  readAnimation(int rid)
    {
        mAnimation = null;
        try
        {
            evdelix.java.io.DataInputStream reader = Toolkit.getResourceStream(rid);

            int totalFrames = readLEShort(reader);
            mAnimation = new float[totalFrames * FLOATS_PER_BASE_FRAME];
            Debugger.verbose("rid " + rid + " anim len: " + totalFrames);
            for (int i = 0; i < totalFrames; i++)
            {
                float transBase = 32000.0f;
                float scaleTranslateBase = 10f;
                
                //
                //	translate load [0-2]
                //
                for (int j = 0; j < 3; j++)
                {
                    int val = readLEShort(reader);
                    mAnimation[i * FLOATS_PER_BASE_FRAME + j] = val / scaleTranslateBase;
                }
                
                
                //
                //	rotation load [3-6]
                //
                for (int j = 3; j < 7; j++)
                {
                    mAnimation[i * FLOATS_PER_BASE_FRAME + j] = (readLEShort(reader) / transBase);
                }
                
                const int SCALE_FRAME_OFFSET = 7;
                //
                //	scale load [7-9]
                //
                for (int j = SCALE_FRAME_OFFSET; j < FLOATS_PER_BASE_FRAME; j++)
                {
                    mAnimation[i * FLOATS_PER_BASE_FRAME + j] = (readLEShort(reader) / transBase);
                }
            }
            reader.close();
        }
        catch (System.Exception)
        {
        }

        fixAnimArray();
    }
    
    
    /// <summary>
    /// Assembles four bytes, lowest first, so bytes 01 02 03 04 give 0x04030201.
    /// </summary>
    public static int readLEInt(evdelix.java.io.DataInputStream a_reader)
    {
        int result = 0;
        for (int i = 0; i < 32; i += 8)
        {
            result |= ((int) (a_reader.readByte() & 0xFF)) << i;
        }
        return result;
    }
    
    /// <summary>
    /// Two bytes, lowest first; the cast to short sign-extends, so bytes 0x18 0xFC give -1000.
    /// </summary>
    public static short readLEShort(evdelix.java.io.DataInputStream a_reader)
    {
        int result = 0;
        for (int i = 0; i < 16; i += 8)
        {
            result |= ((int) (a_reader.readByte() & 0xFF)) << i;
        }
        return (short) result;
    }
    
    /// <summary>
    /// Flips the sign of every Y translation (the scale is 1, so X and Z are unchanged) and zeroes
    /// any rotation component under 0.001 in magnitude.
    /// </summary>
    private void  fixAnimArray()
    {
        int maxFrame = mAnimation.Length / FLOATS_PER_BASE_FRAME;
        
        const float kStaticEditorScale = 1f;
        float scale = kStaticEditorScale;
        for (int i = 0; i < maxFrame; i++)
        {
            mAnimation[i * FLOATS_PER_BASE_FRAME] *= scale;
            mAnimation[i * FLOATS_PER_BASE_FRAME + 1] *= -scale;
            mAnimation[i * FLOATS_PER_BASE_FRAME + 2] *= scale;
            for (int j = 0; j < 4; j++)
            {
                float val = mAnimation[i * FLOATS_PER_BASE_FRAME + 3 + j];
                if (System.Math.Abs(val) < 0.001f)
                {
                    val = 0.0f;
                }
                mAnimation[i * FLOATS_PER_BASE_FRAME + 3 + j] = val;
            }
        }
    }
	
    /// <summary>
    /// Returns 1 divided by the quaternion's length after zeroing components under 0.0001. If every
    /// component is zeroed, the float division gives positive infinity.
    /// </summary>
    private static float getQuatInvLen(float a0, float a1, float a2, float a3)
    {
        const float COLLAPSE_THRESHOLD = 0.0001f;
        if (System.Math.Abs(a0) < COLLAPSE_THRESHOLD)
        {
            a0 = 0.0f;
        }
        if (System.Math.Abs(a1) < COLLAPSE_THRESHOLD)
        {
            a1 = 0.0f;
        }
        if (System.Math.Abs(a2) < COLLAPSE_THRESHOLD)
        {
            a2 = 0.0f;
        }
        if (System.Math.Abs(a3) < COLLAPSE_THRESHOLD)
        {
            a3 = 0.0f;
        }
        float quatLength = a0 * a0 + a1 * a1 + a2 * a2 + a3 * a3;
        return 1.0f / (float) System.Math.Sqrt(quatLength);
    }

    #region frame_opt

    /// <summary>
    /// Blended pose written by getAuxOrientation and read by applyTransforms; each
    /// getAuxOrientation call must be followed by its applyTransforms before the next call
    /// overwrites these fields.
    /// </summary>
    private float m_auxQuatX, m_auxQuatY, m_auxQuatZ, m_auxQuatW;
    private float m_auxLocX, m_auxLocY, m_auxLocZ;
    private float m_auxScaleX, m_auxScaleY, m_auxScaleZ;

    /// <summary>
    /// Blends keyframes idx0 and idx1 by alpha, where 0 gives idx0 and 1 gives idx1. Location and
    /// scale are blended linearly, e.g. x values 0 and 8 at alpha 0.25 give 2. Rotation is a
    /// normalized linear blend of the two quaternions.
    /// </summary>
    public virtual void getAuxOrientation(int idx0, int idx1, float alpha)
    {
        float[] anim = mAnimation;
        float oneMinusAlpha = 1.0f - alpha;
        
        idx0 *= FLOATS_PER_BASE_FRAME;
        idx1 *= FLOATS_PER_BASE_FRAME;
        
        m_auxLocX = oneMinusAlpha * anim[idx0] + alpha * anim[idx1];
        m_auxLocY = oneMinusAlpha * anim[idx0 + 1] + alpha * anim[idx1 + 1];
        m_auxLocZ = oneMinusAlpha * anim[idx0 + 2] + alpha * anim[idx1 + 2];
        
        float q0 = anim[idx0 + 3], q0x = anim[idx0 + 4], q0y = anim[idx0 + 5], q0z = anim[idx0 + 6];
        float q1 = anim[idx1 + 3], q1x = anim[idx1 + 4], q1y = anim[idx1 + 5], q1z = anim[idx1 + 6];
        
        // A negative dot product means the quaternions lie in opposite hemispheres. Negating alpha
        // blends toward -q1, which is the same rotation, so the shorter path is taken.
        float cosa = q0x * q1x + q0y * q1y + q0z * q1z + q0 * q1;
        
        // Check for "shortest way around" slerping
        if (cosa < 0)
        {
            alpha *= -1.0f;
        }
        
        m_auxQuatW = oneMinusAlpha * q0 + alpha * q1;
        m_auxQuatX = oneMinusAlpha * q0x + alpha * q1x;
        m_auxQuatY = oneMinusAlpha * q0y + alpha * q1y;
        m_auxQuatZ = oneMinusAlpha * q0z + alpha * q1z;
        
        float quatLength = getQuatInvLen(m_auxQuatW, m_auxQuatX, m_auxQuatY, m_auxQuatZ);
        
        m_auxQuatW *= quatLength;
        m_auxQuatX *= quatLength;
        m_auxQuatY *= quatLength;
        m_auxQuatZ *= quatLength;
        
        // Restores alpha so the scale blend uses the unsigned weight.
        if (cosa < 0)
        {
            alpha *= -1.0f;
        }
        m_auxScaleX = oneMinusAlpha * anim[idx0 + 7] + alpha * anim[idx1 + 7];
        m_auxScaleY = oneMinusAlpha * anim[idx0 + 8] + alpha * anim[idx1 + 8];
        m_auxScaleZ = oneMinusAlpha * anim[idx0 + 9] + alpha * anim[idx1 + 9];
    }
    
    /// <summary>
    /// Appends translate, rotate and scale in that order, swapping the Y and Z axes of the stored
    /// data. Location becomes (x, z, y), the quaternion becomes (x, z, -y, w), and scale is
    /// multiplied by 10, so a stored 0.1 becomes 1.0.
    /// </summary>
    public virtual void applyTransforms(Engine3D.CYLENIXSceneNode node)
    {
        node.Transform.postTranslate(m_auxLocX, m_auxLocZ, m_auxLocY);
        node.Transform.postRotateQuat(m_auxQuatX, m_auxQuatZ, - m_auxQuatY, m_auxQuatW);
        node.Transform.postScale(10 * m_auxScaleX, 10 * m_auxScaleZ, 10 * m_auxScaleY);
    }
    #endregion
}
