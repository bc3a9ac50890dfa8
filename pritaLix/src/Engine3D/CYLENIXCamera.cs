/*
 * Holds a camera's view and projection as two 16-float matrices in column-major order, with
 * translation in entries 12 to 14. The projection setters fill mProjectionTransform as either an
 * orthographic or a perspective matrix. The two look methods build an orthonormal basis of side,
 * up and view direction, and write it with the eye position into mCameraTransform. The properties
 * expose both arrays for reading and copy 16 values in when assigned.
 */
using System;

namespace Engine3D
{
	public class CYLENIXCamera
	{
		/// <summary>
		/// The getter returns the internal array itself, so writes through it change the camera.
		/// The setter copies exactly 16 values and needs an array at least that long.
		/// </summary>
		public virtual float[] ProjectionTransform
		{
			get
			{
				return mProjectionTransform;
			}
			
			set
			{
				Array.Copy(value, 0, mProjectionTransform, 0, 16);
			}
			
		}
		public virtual float[] CameraTransform
		{
			get
			{
				return mCameraTransform;
			}
			
			set
			{
				Array.Copy(value, 0, mCameraTransform, 0, 16);
			}
			
		}
		private float[] mCameraTransform = new float[16];
		private float[] mProjectionTransform = new float[16];
		
		/// <summary>
		/// Orthographic mapping of a box height units tall and aspectRatio*height wide, centred on
		/// the view axis, with depth near..far mapped to -1..1. Equal near and far values divide by
		/// zero.
		/// </summary>
		public virtual void  setParallelProjection(float height, float aspectRatio, float near, float far)
		{
			mProjectionTransform[0] = 2.0f / (aspectRatio * height);
			mProjectionTransform[1] = 0;
			mProjectionTransform[2] = 0;
			mProjectionTransform[3] = 0;
			mProjectionTransform[4] = 0;
			mProjectionTransform[5] = 2.0f / height;
			mProjectionTransform[6] = 0;
			mProjectionTransform[7] = 0;
			mProjectionTransform[8] = 0;
			mProjectionTransform[9] = 0;
			mProjectionTransform[10] = -2.0f / (far - near);
			mProjectionTransform[11] = 0;
			mProjectionTransform[12] = 0;
			mProjectionTransform[13] = 0;
			mProjectionTransform[14] = -(far + near) / (far - near);
			mProjectionTransform[15] = 1;
		}
		
		public virtual void  setPerspectiveProjection(float fovy, float aspectRatio, float near, float far)
		{
			// 0.008726646 is π/360, so a fovy in degrees becomes half the angle in radians. For
			// example, fovy 90 gives f = 1, so entry 5 equals 1.
			float f = (float) System.Math.Tan(0.008726646f * fovy);
			mProjectionTransform[0] = 1.0f / (aspectRatio * f);
			mProjectionTransform[1] = 0;
			mProjectionTransform[2] = 0;
			mProjectionTransform[3] = 0;
			mProjectionTransform[4] = 0;
			mProjectionTransform[5] = 1.0f / f;
			mProjectionTransform[6] = 0;
			mProjectionTransform[7] = 0;
			mProjectionTransform[8] = 0;
			mProjectionTransform[9] = 0;
			mProjectionTransform[10] = -(far + near) / (far - near);
			// The -1 in entry 11 copies the negated eye-space z into w, which produces the
			// perspective divide.
			mProjectionTransform[11] = -1.0f;
			mProjectionTransform[12] = 0;
			mProjectionTransform[13] = 0;
			mProjectionTransform[14] = -2 * far * near / (far - near);
			mProjectionTransform[15] = 0;
		}

		/// <summary>
		/// Normalizes the look direction, takes side = look × up and normalizes it, then rebuilds
		/// up as side × look so the three axes are perpendicular even when the given up is not. A
		/// zero look vector, or an up parallel to look, gives zero magnitude and NaN or infinite
		/// entries.
		/// </summary>
		public virtual void  setCameraLookAt(float a_posX, float a_posY, float a_posZ, float a_lookX, float a_lookY, float a_lookZ, float a_upX, float a_upY, float a_upZ)
		{
			float mag = (float) (1.0f / System.Math.Sqrt(a_lookX * a_lookX + a_lookY * a_lookY + a_lookZ * a_lookZ));
			a_lookX *= mag;
			a_lookY *= mag;
			a_lookZ *= mag;

			float lrX = a_lookY * a_upZ - a_lookZ * a_upY;
			float lrY = a_lookZ * a_upX - a_lookX * a_upZ;
			float lrZ = a_lookX * a_upY - a_lookY * a_upX;

			mag = (float) (1.0f / System.Math.Sqrt(lrX * lrX + lrY * lrY + lrZ * lrZ));

			lrX *= mag;
			lrY *= mag;
			lrZ *= mag;

			a_upX = lrY * a_lookZ - lrZ * a_lookY;
			a_upY = lrZ * a_lookX - lrX * a_lookZ;
			a_upZ = lrX * a_lookY - lrY * a_lookX;

			// The basis vectors are written as matrix rows (side, up, -look), so the matrix turns
			// world directions into camera space.
			mCameraTransform[0] = lrX;
			mCameraTransform[1] = a_upX;
			mCameraTransform[2] = -a_lookX;
			mCameraTransform[3] = 0;

			mCameraTransform[4] = lrY;
			mCameraTransform[5] = a_upY;
			mCameraTransform[6] = -a_lookY;
			mCameraTransform[7] = 0;

			mCameraTransform[8] = lrZ;
			mCameraTransform[9] = a_upZ;
			mCameraTransform[10] = -a_lookZ;
			mCameraTransform[11] = 0;

			// Translation is the eye position projected onto each axis and negated. Entry 14 has
			// no minus because the third row already holds -look.
			mCameraTransform[12] = -(a_posX * lrX + a_posY * lrY + a_posZ * lrZ);
			mCameraTransform[13] = -(a_posX * a_upX + a_posY * a_upY + a_posZ * a_upZ);
			mCameraTransform[14] = a_posX * a_lookX + a_posY * a_lookY + a_posZ * a_lookZ;
			mCameraTransform[15] = 1;
		}

		/// <summary>
		/// Uses target minus eye as the look direction. Negating up first flips both the side
		/// vector and the rebuilt up vector, and the extra minus signs when storing undo that. The
		/// result matches setCameraLookAt called with that direction.
		/// </summary>
		public virtual void  setCameraLookTarget(float a_posX, float a_posY, float a_posZ, float a_tX, float a_tY, float a_tZ, float a_upX, float a_upY, float a_upZ)
		{
			// normalize(1.0f / mod(a_target - a_pos))       
			float a_lookX = a_tX - a_posX;
			float a_lookY = a_tY - a_posY;
			float a_lookZ = a_tZ - a_posZ;

			float mag = (float) (1.0f / System.Math.Sqrt(a_lookX * a_lookX + a_lookY * a_lookY + a_lookZ * a_lookZ));

			a_lookX *= mag;
			a_lookY *= mag;
			a_lookZ *= mag;

			a_upX = -a_upX;
			a_upY = -a_upY;
			a_upZ = -a_upZ;

			float lrX = a_lookY * a_upZ - a_lookZ * a_upY;
			float lrY = a_lookZ * a_upX - a_lookX * a_upZ;
			float lrZ = a_lookX * a_upY - a_lookY * a_upX;

			mag = (float) (1.0f / System.Math.Sqrt(lrX * lrX + lrY * lrY + lrZ * lrZ));

			lrX *= mag;
			lrY *= mag;
			lrZ *= mag;

			a_upX = lrY * a_lookZ - lrZ * a_lookY;
			a_upY = lrZ * a_lookX - lrX * a_lookZ;
			a_upZ = lrX * a_lookY - lrY * a_lookX;

			mCameraTransform[0] = -lrX;
			mCameraTransform[1] = -a_upX;
			mCameraTransform[2] = -a_lookX;
			mCameraTransform[3] = 0;

			mCameraTransform[4] = -lrY;
			mCameraTransform[5] = -a_upY;
			mCameraTransform[6] = -a_lookY;
			mCameraTransform[7] = 0;

			mCameraTransform[8] = -lrZ;
			mCameraTransform[9] = -a_upZ;
			mCameraTransform[10] = -a_lookZ;
			mCameraTransform[11] = 0;

			mCameraTransform[12] = a_posX * lrX + a_posY * lrY + a_posZ * lrZ;
			mCameraTransform[13] = a_posX * a_upX + a_posY * a_upY + a_posZ * a_upZ;
			mCameraTransform[14] = a_posX * a_lookX + a_posY * a_lookY + a_posZ * a_lookZ;  
			
			mCameraTransform[15] = 1;       
		}
	}
}
