/*
 * Mutable four-component float vector whose methods change the receiver in place instead of
 * returning new vectors; set_Renamed, sub and cross overwrite it from other vectors, and the
 * constructors copy values in.
 */
namespace Engine3D
{

	public class CYLENIXVec4f
	{
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		internal CYLENIXVec4f()
		{
		}

		internal CYLENIXVec4f(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal CYLENIXVec4f(CYLENIXVec4f other)
		{
			x = other.x;
			y = other.y;
			z = other.z;
			w = other.w;
		}

		internal void set_Renamed(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal void set_Renamed(CYLENIXVec4f other)
		{
			x = other.x;
			y = other.y;
			z = other.z;
			w = other.w;
		}

		/// <summary>
		/// Length of the xyz part only; w is left out, unlike dot and normalize, which include it.
		/// </summary>
		internal float length()
		{
			return (float)System.Math.Sqrt(x * x + y * y + z * z);
		}

		internal void mul(float scale)
		{
			x *= scale;
			y *= scale;
			z *= scale;
			w *= scale;
		}

		internal void add(CYLENIXVec4f other)
		{
			x += other.x;
			y += other.y;
			z += other.z;
			w += other.w;
		}

		internal void sub(CYLENIXVec4f other)
		{
			x -= other.x;
			y -= other.y;
			z -= other.z;
			w -= other.w;
		}

		internal void sub(CYLENIXVec4f v0, CYLENIXVec4f v1)
		{
			x = v0.x - v1.x;
			y = v0.y - v1.y;
			z = v0.z - v1.z;
			w = v0.w - v1.w;
		}

		internal float dot(CYLENIXVec4f other)
		{
			return x * other.x + y * other.y + z * other.z + w * other.w;
		}

		/// <summary>
		/// Stores left × right in the receiver with w zeroed; x is written before y and z read
		/// left.x or right.x, so the receiver must not be either argument.
		/// </summary>
		internal void cross(CYLENIXVec4f left, CYLENIXVec4f right)
		{
			x = left.y * right.z - left.z * right.y;
			y = left.z * right.x - left.x * right.z;
			z = left.x * right.y - left.y * right.x;
			w = 0.0f;
		}

		/// <summary>
		/// Scales all four components to unit length and returns true, e.g. (3,4,0,0) becomes
		/// (0.6,0.8,0,0); if the squared length is below EPSILON it returns false and leaves the
		/// vector unchanged.
		/// </summary>
		internal bool normalize()
		{
			float lengthSquared = x * x + y * y + z * z + w * w;
			if (lengthSquared < CYLENIXDefs.EPSILON) {
				return false;
			}
			float invLength = 1.0f / (float)System.Math.Sqrt(lengthSquared);
			x *= invLength;
			y *= invLength;
			z *= invLength;
			w *= invLength;
			return true;
		}

		internal void debugPrint()
		{
			System.Console.Out.Write("(" + x + ", " + y + ", " + z + ", " + w + ")");
		}
	}
}
