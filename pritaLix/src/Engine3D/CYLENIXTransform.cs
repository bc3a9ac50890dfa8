using Microsoft.Xna.Framework;
using XnaMatrix = Microsoft.Xna.Framework.Matrix;

namespace Engine3D
{
	/**
	 * A 4x4 transform kept as an OpenGL column-major float[16] (translation in [12], [13], [14]).
	 * The post* methods multiply on the right, M = M * T, as OpenGL's matrix calls do.
	 * Angles are in whole turns (1.0 = 360 degrees).
	 */
	public class CYLENIXTransform
	{
		private float[] mMatrix = new float[16];

		public CYLENIXTransform()
		{
			setIdentity();
		}

		public virtual float[] Matrix
		{
			get
			{
				return mMatrix;
			}
		}

		public virtual void setIdentity()
		{
			set(XnaMatrix.Identity);
		}

		// Adds to the translation only: the callers use it first, on an identity transform.
		public virtual void postTranslateFast(float x, float y, float z)
		{
			// This matches postTranslate only while the upper 3x3 is identity. Otherwise the
			// offset is not rotated or scaled.
			mMatrix[12] += x;
			mMatrix[13] += y;
			mMatrix[14] += z;
		}

		public virtual void postTranslate(float x, float y, float z)
		{
			post(XnaMatrix.CreateTranslation(x, y, z));
		}

		public virtual void postScale(float sx, float sy, float sz)
		{
			post(XnaMatrix.CreateScale(sx, sy, sz));
		}

		public virtual void postRotate(float angle, float ax, float ay, float az)
		{
			// The angle is in turns times 2 pi, so 0.25 becomes pi / 2. A zero axis normalizes to
			// NaN.
			post(XnaMatrix.CreateFromAxisAngle(Vector3.Normalize(new Vector3(ax, ay, az)), angle * MathHelper.TwoPi));
		}

		public virtual void postRotateQuat(float qx, float qy, float qz, float qw)
		{
			post(XnaMatrix.CreateFromQuaternion(new Quaternion(qx, qy, qz, qw)));
		}

		// Billboard: the rotation becomes the inverse (transpose) of the camera's, the translation stays.
		public virtual void rotateToCamera(CYLENIXCamera camera)
		{
			float[] c = camera.CameraTransform;
			// Any scale already in the matrix is replaced. Entries [3], [7], [11] and [12..15]
			// keep their values.
			mMatrix[0] = c[0];
			mMatrix[1] = c[4];
			mMatrix[2] = c[8];
			mMatrix[4] = c[1];
			mMatrix[5] = c[5];
			mMatrix[6] = c[9];
			mMatrix[8] = c[2];
			mMatrix[9] = c[6];
			mMatrix[10] = c[10];
		}

		// Transforms the (x, y, z, w) vectors in v[0 .. floatCount) in place.
		public virtual void transform(float[] v, int floatCount)
		{
			XnaMatrix m = get();
			for (int i = 0; i < floatCount; i += 4)
			{
				// XNA's row vector times M is the same as column-major M times column vector.
				// floatCount must be a multiple of 4.
				Vector4 p = Vector4.Transform(new Vector4(v[i], v[i + 1], v[i + 2], v[i + 3]), m);
				v[i] = p.X;
				v[i + 1] = p.Y;
				v[i + 2] = p.Z;
				v[i + 3] = p.W;
			}
		}

		// The column-major float[16] is, in memory, the XNA matrix of the same transform;
		// M * T in OpenGL's column-vector order is T * M in XNA's row-vector order.
		private void post(XnaMatrix t)
		{
			set(t * get());
		}

		private XnaMatrix get()
		{
			float[] m = mMatrix;
			return new XnaMatrix(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]);
		}

		private void set(XnaMatrix m)
		{
			// ToFloatArray returns M11..M44, the same order get passes to the constructor, so the
			// round trip keeps the layout.
			System.Array.Copy(XnaMatrix.ToFloatArray(m), mMatrix, 16);
		}
	}
}
